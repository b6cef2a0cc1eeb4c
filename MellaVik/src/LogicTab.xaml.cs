/*
 * Code-behind of the Logic tab; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class LogicTab : UserControl
    {
        public LogicTab()
        {
            InitializeComponent();
        }
    }
}
