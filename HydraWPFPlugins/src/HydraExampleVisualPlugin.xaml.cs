/*
 * A placeholder visual plugin that the host can load through the same dialog members as a real
 * unit dialog, but with none of their work. It derives directly from VisualPlugin and not from the
 * shared base, so it makes no network connection and holds no controller or unit state. Once the
 * constructor builds the view, each member only returns a fixed value or does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using RemObjects.Hydra.WPF;

namespace HydraWPFPlugins
{
    /// <summary>
    /// Interaction logic for HydraExampleVisualPlugin.xaml
    /// </summary>
    [VisualPlugin]
    [Plugin]
    [NeedsManagedWrapper(typeof(WrappersExample))]
    public partial class HydraExampleVisualPlugin : VisualPlugin
    {
        public HydraExampleVisualPlugin()
        {
            InitializeComponent();
        }

        #region Interface methods  
        /// <summary>
        /// Minimal plugin: every dialog member is a no-op. This method always succeeds without
        /// connecting or loading a unit.
        /// </summary>
        public bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd, bool isReadOnly, string parameters)
        {
            return true;
        }

        public bool OnCloseUnitDialog()
        {
            return true;
        }

        public bool AbleOpenInCSharpWizard(bool showWarning)
        {
            return true;
        }

        public bool HideDelphiTitleBar()
        {
            return false;
        }

        /// <summary>
        /// The Set*BtnEnable calls from the host are accepted and dropped, so the host can call
        /// them in any order without effect.
        /// </summary>
        public void SetOkBtnEnable(bool enable)
        {
        }

        public void SetApplyBtnEnable(bool enable)
        {
        }

        public void SetResetBtnEnable(bool enable)
        {
        }

        public void SetTemplateBtnEnable(bool enable)
        {
        }
        #endregion
    }
}
