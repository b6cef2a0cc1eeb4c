/*
 * Code-behind of the DMX enable value window; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class DMXSetEnableValueDialog : Window
    {
        public DMXSetEnableValueDialog()
        {
            InitializeComponent();
        }
    }
}
