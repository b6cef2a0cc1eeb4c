/*
 * Code-behind of the DMX tab; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class DMXTab : UserControl
    {
        public DMXTab()
        {
            InitializeComponent();
        }
    }
}
