/*
 * Shows a confirmation window with a message, a summary and an icon, and records the user's choice
 * in Continue. OK sets Continue true and Cancel sets it false, and both then close the window.
 * Pressing the left button anywhere on the window starts a drag move.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;


namespace MultiSensorPage
{
    /// <summary>
    /// Interaction logic for SenpillDialog.xaml
    /// </summary>
    public partial class SenpillDialog : Window
    {
        /// <summary>
        /// Stays false, its default, if the window is closed by anything other than OK.
        /// </summary>
        public bool Continue { get; set; }

        public SenpillDialog(string msg, string summary, Icon icon)
        {
            InitializeComponent();
            // Converts the GDI icon handle into a WPF bitmap that the image control can show.
            var iconSource = Imaging.CreateBitmapSourceFromHIcon(
                                icon.Handle,
                                Int32Rect.Empty,
                                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            AlertImg.Source = iconSource;

            MessageBlock.Text = msg;
            SummaryBlock.Text = summary;
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            Continue = false;
            this.Close();
        }
        
        private void SenpillDialog_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    this.DragMove();
                    break;
            }
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            Continue = true;
            this.Close();
        }
    }
}
