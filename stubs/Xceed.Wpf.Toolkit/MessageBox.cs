// Stand-in for Xceed.Wpf.Toolkit.MessageBox (the WPF toolkit's styled message box): shows the
// standard WPF message box with the same arguments.
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }
    }
}
