// Stand-in for the maker's common library (GlobalCommon): WinUtil's window-position helper that WPFCommonControls's
// ProgressDialog uses to centre itself on the host's main window. Uses the Win32 window list where there is
// one; where there is none (Mono on Linux) no window is found and the rectangle is all zero.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GlobalCommon
{
    public static partial class WinUtil
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        /// <summary>
        /// The rectangle of the first top-level window whose title starts with the given text (the host's
        /// title carries its version after it); all zero if there is none.
        /// </summary>
        public static RECT GetWindowPosition(string title)
        {
            var result = new RECT();
            try
            {
                EnumWindows((hWnd, lParam) =>
                {
                    var text = new StringBuilder(256);
                    GetWindowText(hWnd, text, text.Capacity);
                    if (!text.ToString().StartsWith(title, StringComparison.Ordinal)) return true;
                    GetWindowRect(hWnd, out result);
                    return false;
                }, IntPtr.Zero);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return result;
        }
    }
}
