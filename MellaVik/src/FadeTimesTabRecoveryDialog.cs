/**
 * @file FadeTimesTabRecoveryDialog.cs
 * @brief View for the Fades Recovery Dialog
 */

using System.Windows;
using System.Windows.Controls;

namespace MellaVik
{
    public partial class FadeTimesTabRecoveryDialog : Window
    {
        /// <summary>
        /// Code-behind for the Fades recovery dialog only builds its XAML-defined buttons, image
        /// and label.
        /// </summary>
        public FadeTimesTabRecoveryDialog()
        {
            InitializeComponent();
        }
    }
}
