using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls
{
    /// <summary>
    /// OK/Cancel question owned by the caller's window (the shape of MultiSensorPage's SenpillDialog).
    /// </summary>
    public partial class MessageBox : Window
    {
        /// <summary>
        /// True only after OK; Cancel, Escape or closing the window leave it false.
        /// </summary>
        public bool Continue { get; set; }

        public MessageBox()
        {
            InitializeComponent();
            AlertImg.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        public bool? ShowDialog(string message, string caption)
        {
            MessageBlock.Text = message;
            Title = caption;
            return ShowDialog();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            Continue = true;
            Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            Continue = false;
            Close();
        }
    }

    /// <summary>
    /// Yes/No question owned by the host window; the caption carries the message id.
    /// </summary>
    public static class ConfirmDialog
    {
        public static MessageBoxResult Show(int msgId, string text, IntPtr ownerHwnd)
        {
            var box = new MessageBox();
            box.OKBtn.Content = "Yes";
            box.CancelBtn.Content = "No";
            new WindowInteropHelper(box) { Owner = ownerHwnd };
            box.ShowDialog(text, "Confirm - " + msgId);
            return box.Continue ? MessageBoxResult.Yes : MessageBoxResult.No;
        }
    }
}
