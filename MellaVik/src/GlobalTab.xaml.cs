/*
 * Code-behind of the Global tab; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class GlobalTab : UserControl
    {
        public GlobalTab()
        {
            InitializeComponent();
        }
    }
}
