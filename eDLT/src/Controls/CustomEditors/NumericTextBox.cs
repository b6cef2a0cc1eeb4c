using System.Windows.Forms;

namespace eDLT.Controls.CustomEditors
{
    /// <summary>
    /// Rich text box used for numeric editing
    /// </summary>
    internal class NumericTextBox : RichTextBox
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NumericTextBox()
        {
        }

        /// <summary>
        /// Passes every message to RichTextBox unchanged.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Passes preview key handling to RichTextBox unchanged.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }
    }
}
