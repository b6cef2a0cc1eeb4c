// Stand-in for the maker's WinForms controls (CustomControls): the cell of a TrackBarColumn; shows the level as
// text and is edited by a TrackBarEditingControl.
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public class TrackBarCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(TrackBarEditingControl);

        public override Type ValueType => typeof(int);

        public override object DefaultNewRowValue => 0;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var ctl = DataGridView.EditingControl as TrackBarEditingControl;
            if (ctl == null) return;
            int level = 0;
            object value = GetValue(rowIndex);
            if (value != null) int.TryParse(value.ToString(), out level);
            ctl.Value = Math.Max(ctl.Minimum, Math.Min(ctl.Maximum, level));
        }
    }
}
