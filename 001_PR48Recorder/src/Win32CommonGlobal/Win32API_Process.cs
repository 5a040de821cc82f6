using System;
using System.Runtime.InteropServices;

namespace Win32CommonGlobal
{
    /// <summary>
    /// Messages to the companion programs (Historical Viewer, real-time viewer). A message goes to
    /// the peer's window with the command in wParam and the login index in lParam, the same way
    /// MainForm.DefWndProc reads the command the viewer sends (wParam 13: log out and close).
    /// </summary>
    public class Win32API_Process
    {
        public const int WM_USER = 0x0400;

        public enum PostMessagePR
        {
            POSTMESSAGE_RESET_FDA,
            POSTMESSAGE_CREATE_PR48,
            POSTMESSAGE_RELOAD_PR48_CONFIGURE,
            POSTMESSAGE_OPEN_HISTORICAL,
        }

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
    }
}
