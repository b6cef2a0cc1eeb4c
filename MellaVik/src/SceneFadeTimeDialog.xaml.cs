using System.Windows;

namespace MellaVik
{
    /// <summary>
    /// Scene fade-time dialog: days, hours, minutes and seconds of a SceneFadeTimeDialogVM.
    /// </summary>
    public partial class SceneFadeTimeDialog : Window
    {
        public SceneFadeTimeDialog()
        {
            InitializeComponent();
        }
    }
}
