/*
 * Code-behind of the DMX channel options window; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class DMXChannelOptionsDialog : Window
    {
        public DMXChannelOptionsDialog()
        {
            InitializeComponent();
        }
    }
}
