// Stand-in for the maker's WinForms controls (CustomControls): a DataGridView column whose cells show an int
// level (0-255) and edit it with a track bar.
using System.Windows.Forms;

namespace CustomControls
{
    public class TrackBarColumn : DataGridViewColumn
    {
        public TrackBarColumn() : base(new TrackBarCell())
        {
        }
    }
}
