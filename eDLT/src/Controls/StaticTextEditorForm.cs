/*
 * Shows a unit's static labels in a two-column grid. The caller sets bindingSource1's DataSource
 * to the unit, and a child BindingSource follows that unit's StaticLabels member. The grid edits
 * each label's Name next to its read-only ValueAsInt. StaticTextEditorForm wraps the editor in a
 * dialog with an OK button.
 */
using System.Windows.Forms;

namespace eDLT.Controls.PPControls
{
    /// <summary>
    /// Edits the unit's static text table: its bindingSource1 takes the EDLTUnit, the grid its StaticLabels.
    /// </summary>
    public class StaticTextEditor : UserControl
    {
        public BindingSource bindingSource1 = new BindingSource();

        public StaticTextEditor()
        {
            // Built on bindingSource1, so it follows the current item's StaticLabels; setting
            // bindingSource1's DataSource later is enough to fill the grid.
            var labels = new BindingSource(bindingSource1, "StaticLabels");
            var grid = new DataGridView
            {
                Name = "dgvStaticLabels", Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            // AutoGenerateColumns is false, so only these two columns show. Rows can be neither
            // added nor deleted, so only the existing Names can change.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValueAsInt", HeaderText = "No.", ReadOnly = true, FillWeight = 20 });
            // The grid caps typed text at 16 characters per label.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Text", MaxInputLength = 16 });
            grid.DataSource = labels;
            Controls.Add(grid);
        }
    }

    /// <summary>The static text dialog ComboBoxAddEdit opens.</summary>
    public class StaticTextEditorForm : Form
    {
        public StaticTextEditor staticTextEditor1 = new StaticTextEditor { Dock = DockStyle.Fill };

        public StaticTextEditorForm()
        {
            Text = "Static Text";
            Width = 360;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The OK button, added later, docks at the bottom first, and the editor fills the
            // remaining space.
            Controls.Add(staticTextEditor1);
            Controls.Add(ok);
            // Enter closes the dialog with OK through the AcceptButton.
            AcceptButton = ok;
        }
    }
}
