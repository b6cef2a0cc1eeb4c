/*
 * Holds an icon index as the button's text. A click opens a small modal form with a number box,
 * and confirming with OK changes the index. A changed index raises IndexChanged. The three image
 * lists and start indexes are plain properties that nothing in this class reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace eDLT.Controls
{
    /// <summary>
    /// A button showing an eDLT icon's index; a click lets the user pick another index (0-255). The designers
    /// give it no image lists.
    /// </summary>
    public class SharpImageSelector : Button
    {
        private int index;

        public SharpImageSelector()
        {
            // Overlay draws any text and image on the same spot instead of placing them side by
            // side.
            TextImageRelation = TextImageRelation.Overlay;
        }

        public event EventHandler IndexChanged;

        public ImageList images { get; set; }

        public ImageList images2 { get; set; }

        public ImageList images3 { get; set; }

        public int startIndex { get; set; }

        public int startIndex2 { get; set; }

        public int startIndex3 { get; set; }

        [Bindable(true)]
        public int Index
        {
            get { return index; }
            set
            {
                // An equal value returns early with no event. The index starts at 0, so the text
                // stays empty until a non-zero index is set.
                if (index == value) return;
                index = value;
                Text = value.ToString();
                IndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var form = new Form { Text = "Icon", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(200, 70), StartPosition = FormStartPosition.CenterParent })
            {
                // Clamped because NumericUpDown.Value throws outside Minimum..Maximum; for
                // example, Index 300 opens the box at 255.
                var number = new NumericUpDown { Minimum = 0, Maximum = 255, Value = Math.Max(0, Math.Min(255, Index)), Left = 10, Top = 10 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 115, Top = 38 };
                form.Controls.AddRange(new Control[] { number, ok });
                form.AcceptButton = ok;
                // Closing the form any way other than OK leaves Index unchanged and raises
                // nothing.
                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                    Index = (int)number.Value;
            }
        }
    }
}
