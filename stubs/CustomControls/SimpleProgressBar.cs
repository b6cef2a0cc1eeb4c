// Stand-in for the maker's WinForms controls (CustomControls): a small borderless "please wait" form with a
// running progress bar, placed over a given screen area, that another thread may close.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class SimpleProgressBar : Form
    {
        private volatile bool closeRequested;

        public SimpleProgressBar()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ControlBox = false;
            Text = "Please wait";
            ClientSize = new Size(260, 30);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
            Shown += (s, e) => { if (closeRequested) Close(); };
            FormClosed += (s, e) => closeRequested = false;
        }

        /// <summary>Centres the form over the area at <paramref name="location"/> of size <paramref name="size"/>.</summary>
        public void SetLocation(Point location, Size size)
        {
            Location = new Point(location.X + (size.Width - Width) / 2, location.Y + (size.Height - Height) / 2);
        }

        /// <summary>Closes the form from any thread; a request made before the form is shown closes it as soon as it shows.</summary>
        public void CloseForm()
        {
            closeRequested = true;
            if (IsHandleCreated && Visible)
            {
                try { BeginInvoke(new MethodInvoker(Close)); }
                catch (InvalidOperationException) { }
            }
        }
    }
}
