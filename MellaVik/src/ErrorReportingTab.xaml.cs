/*
 * Code-behind of the Error Reporting tab; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace MellaVik
{
    public partial class ErrorReportingTab : UserControl
    {
        public ErrorReportingTab()
        {
            InitializeComponent();
        }
    }
}
