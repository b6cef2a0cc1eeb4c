/*
 * Exposes an ArcDimVisualPlugin to the Hydra host through IVisualControl under its own GUID. Each
 * interface method forwards its arguments unchanged to the same-named method of the hosted plugin
 * and returns that plugin's result. The wrapper keeps no state, so the plugin decides what every
 * call means.
 */
using System;
using RemObjects.Hydra.WPF;
using RemObjects.Hydra.WPF.Internal;
using System.Runtime.InteropServices;


namespace HydraWPFPlugins
{
    [GuidAttribute("82C6F286-BE1C-419A-A0A2-29EC5AB208A0")]
    public class WrappersArcDim : VisualPluginWrapper, IVisualControl
    {
        private ArcDimVisualPlugin PluginInstance
        {
            // The as cast yields null when the base wrapper hosts a different plugin type, so the
            // calls below would then fail with NullReferenceException.
            get { return base.PluginInstance as ArcDimVisualPlugin; }
        }

        public bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd, bool isReadOnly, string parameters)
        {
            IntPtr hwndDialog = (IntPtr)hwnd;
            // The plugin receives the int hwnd, not the IntPtr above.
            return PluginInstance.OnCreateUnitDialog(projectName, networkAddress, unitAddress, databaseUnit, connectionAddress, portNumber, unitCaption, hwnd, isReadOnly, parameters);
        }

        public bool OnCloseUnitDialog()
        {
            return PluginInstance.OnCloseUnitDialog();
        }

        public bool AbleOpenInCSharpWizard(bool showWarning)
        {
            return PluginInstance.AbleOpenInCSharpWizard(showWarning);
        }

        public bool HideDelphiTitleBar()
        {
            return PluginInstance.HideDelphiTitleBar();
        }

        public void SetOkBtnEnable(bool enable)
        {
            PluginInstance.SetOkBtnEnable(enable);
        }

        public void SetApplyBtnEnable(bool enable)
        {
            PluginInstance.SetApplyBtnEnable(enable);
        }

        public void SetResetBtnEnable(bool enable)
        {
            PluginInstance.SetResetBtnEnable(enable);
        }

        public void SetTemplateBtnEnable(bool enable)
        {
            PluginInstance.SetTemplateBtnEnable(enable);
        }
    }
}
