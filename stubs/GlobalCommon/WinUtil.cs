// Stands in for the maker's common library GlobalCommon: WinUtil, the Win32 window helpers.
namespace GlobalCommon
{
    public static partial class WinUtil
    {
        /// <summary>
        /// On Windows this finds the message box with the given caption and moves it clear of the caller's
        /// window ("avoid display corruption"). Window placement is the window manager's job here: nothing to do.
        /// </summary>
        public static void FindAndMoveMsgBox(string caption)
        {
        }
    }
}
