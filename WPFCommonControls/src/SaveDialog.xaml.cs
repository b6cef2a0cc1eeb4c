/*
 * A modal save-choice dialog bound to a new SaveDialogViewModel. OK and Cancel set DialogResult
 * and close the window, and Help asks the host to show help only when the host offers the needed
 * interface.
 */
using System.Windows;
using System.Windows.Controls;
using RemObjects.Hydra.CrossPlatform;
using HydraCommon;
using WPFCommonControls.ViewModel;

namespace WPFCommonControls
{
    /// <summary>
    /// SaveDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SaveDialog : Window
    {
        /// <summary>
        /// Assigned by the caller; while it is null or lacks the help interface, the Help button
        /// does nothing.
        /// </summary>
        public IHYCrossPlatformHost Host
        { get; set; }

        public SaveDialog()
        {
            InitializeComponent();
            DataContext = new SaveDialogViewModel();
            // The warning icons next to the two save choices show when a unit type does not match.
            AlertImg.Source = AlertImg2.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle,
                Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult can be set only on a window that was opened with ShowDialog.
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
            var globalFunHost = Host as ICBusNetworkGlobalDelphiFunctions;
            if (globalFunHost != null)
            {
                globalFunHost.ShowDelphiHelp(0);
            }
        }
    }
}
