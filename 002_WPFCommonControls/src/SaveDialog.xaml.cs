using System.Windows;
using System.Windows.Controls;
using GlobalCommon;
using RemObjects.Hydra.CrossPlatform;
using HydraCommon;

namespace WPFCommonControls
{
    /// <summary>
    /// SaveDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SaveDialog : Window
    {
        public IHYCrossPlatformHost Host
        { get; set; }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult already closes a modal window, so the Close call that follows
            // makes no difference in that case.
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // Help works only when the host also implements the global functions interface.
            // Otherwise the button does nothing.
            var globalFunHost = Host as ICBusNetworkGlobalDelphiFunctions;
            if (globalFunHost != null)
            {
                globalFunHost.ShowDelphiHelp(0);
            }
        }
    }
}
