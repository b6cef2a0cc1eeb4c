/*
 * Code-behind of the Diagnostic tab; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class DiagnosticTab : UserControl
    {
        public DiagnosticTab()
        {
            InitializeComponent();
        }
    }
}
