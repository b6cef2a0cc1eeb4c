// Stand-in for the maker's WinForms controls (CustomControls): a message box with a title, a heading,
// a text, an icon and OK or Yes/No buttons, shown modally over its owner.
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomMessageBox : Form
    {
        private CustomMessageBox(string title, string heading, string text, Icon icon, MessageBoxButtons buttons)
        {
            Text = title;
            Width = 460;
            Height = 240;
            StartPosition = FormStartPosition.CenterParent;
            var picture = new PictureBox { Image = icon?.ToBitmap(), Left = 12, Top = 12, Width = 32, Height = 32 };
            var headingLabel = new Label { Text = heading, Left = 56, Top = 12, Width = 380, Font = new Font(Font, FontStyle.Bold) };
            var textLabel = new Label { Text = text, Left = 56, Top = 40, Width = 380, Height = 110 };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            Controls.AddRange(new Control[] { picture, headingLabel, textLabel, panel });
            foreach (DialogResult result in buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.No, DialogResult.Yes } : new[] { DialogResult.OK })
                panel.Controls.Add(new Button { Text = result.ToString(), DialogResult = result, Name = result.ToString() });
        }

        /// <summary>Shows the box modally; the last argument is accepted for the callers' form and not used.</summary>
        public static DialogResult ShowDialog(IWin32Window owner, string title, string heading, string text, Icon icon,
            MessageBoxButtons buttons, bool unused)
        {
            using (var box = new CustomMessageBox(title, heading, text, icon, buttons))
                return owner == null ? box.ShowDialog() : box.ShowDialog(owner);
        }
    }
}
