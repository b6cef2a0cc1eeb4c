using System.ComponentModel;
using System.Windows.Forms;

namespace eDLT.Controls
{
    /// <summary>
    /// Standard button with focus disabled
    /// </summary>
    public class ButtonNoFocus : Button
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonNoFocus()
        {
            // NB: Call InitializeComponent was to prevent the selectable from being overwritten

            InitializeComponent();

            // Selectable false means clicks don't switch focus
            // but a selected button cant be clicked with a keypress
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>
        /// Disposes the container created in InitializeComponent together with the button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the empty container. The Selectable style is set after this call, in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
