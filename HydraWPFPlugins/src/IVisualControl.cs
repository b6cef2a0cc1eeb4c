/*
 * Hydra cross-platform contract, keyed by its GUID, that the wrapper classes below implement by
 * forwarding each call to their plugins. It covers opening and closing a unit dialog, checking
 * whether the C# wizard can open, hiding the Delphi title bar, and enabling or disabling the
 * dialog's OK, Apply, Reset and Template buttons.
 */
using RemObjects.Hydra.CrossPlatform;
using System.Runtime.InteropServices;


namespace HydraWPFPlugins
{
    [GuidAttribute("1E40745F-ABBA-4B23-A264-F59CE2362774")]
    public interface IVisualControl : IHYCrossPlatformInterface
    {
        /// <summary>
        /// The window handle travels as an int, not an IntPtr, and the wrappers pass that int on to
        /// the plugin unchanged.
        /// </summary>
        bool OnCreateUnitDialog(string projectName, 
                                string networkAddress, 
                                string unitAddress, 
                                bool databaseUnit, 
                                string connectionAddress, 
                                string portNumber, 
                                string unitCaption, 
                                int hwnd, 
                                bool isReadOnly, 
                                string parameters);
        bool OnCloseUnitDialog();

        //To alter the title bar by C# codes.
        bool AbleOpenInCSharpWizard(bool showWarning);
        bool HideDelphiTitleBar();

        //ui bottom button enable or not.
        void SetOkBtnEnable(bool enable);
        void SetApplyBtnEnable(bool enable);
        void SetResetBtnEnable(bool enable);
        void SetTemplateBtnEnable(bool enable);
    }
}
