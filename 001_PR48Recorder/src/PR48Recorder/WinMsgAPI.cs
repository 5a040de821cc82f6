/*
 * Sends or posts window messages to native handles. On every call it checks the platform and uses
 * coredll.dll on Windows CE and User32.dll elsewhere. Callers use it to close a window, to
 * simulate left-button presses, releases, moves and clicks on a control, and to keep a dialog
 * above other windows.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace DataStore
{	
	public class WinMsgAPI
	{
		[DllImport("coredll.dll")]
		static extern IntPtr SendMessage(IntPtr hwnd, int wMsg,
			int wParam, int lParam);
		[DllImport("coredll.dll")]
		static extern IntPtr PostMessage(IntPtr hwnd, int wMsg,
			int wParam, int lParam);
		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		static extern IntPtr SendMessage_PC(IntPtr hwnd, int wMsg,
			int wParam, int lParam);
		[DllImport("User32.dll", EntryPoint = "PostMessage")]
		static extern IntPtr PostMessage_PC(IntPtr hwnd, int wMsg,
			int wParam, int lParam);
		private const int WM_CLOSE = 0x10;
		private const int WM_CLICK = 0xF5;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		[DllImport("coredll.dll")]
		public static extern bool SetWindowPos(
			IntPtr hWnd,             // Window Handle
			IntPtr hWndInsertAfter,  // Placement-order handle
			int X,                   // Horizontal position
			int Y,                   // Vertical position
			int cx,                  // Width
			int cy,                  // Height
			uint uFlags);             // Window positioning flags.
									  // (static) DWORD
		[DllImport("User32.dll", EntryPoint = "SetWindowPos")]
		static extern bool SetWindowPos_PC(IntPtr hWnd, IntPtr hWndInsertAfter,
			int X, int Y, int cx, int cy, uint uFlags);
		private const UInt32 SWP_NOSIZE = 0x0001;
		private const UInt32 SWP_NOMOVE = 0x0002;
		private const UInt32 SWP_SHOWWINDOW = 0x0040;
		 /// <summary>
		 /// The handle value -1 places a window above all windows that are not topmost.
		 /// </summary>
		 static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
		#region METHODS
		/// <summary>
		/// Posting queues WM_CLOSE and returns at once, so the window closes only when its own
		/// message loop handles the message.
		/// </summary>
		public static void PostClose(System.IntPtr Handle)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
			    PostMessage(Handle, WM_CLOSE, 0, 0);
			else
				PostMessage_PC(Handle, WM_CLOSE, 0, 0);
		}
		
		public static void PostMouseUp(Control Ctrl)
		{
			if(System.Environment.OSVersion.Platform== PlatformID.WinCE)
				PostMessage(Ctrl.Handle, WM_LBUTTONUP, 0, 0);
			else
				PostMessage_PC(Ctrl.Handle, WM_LBUTTONUP, 0, 0);
		}		
		/// <summary>
		/// This overload takes parameters and posts only on Windows CE; on other platforms it does
		/// nothing.
		/// </summary>
		public static void PostMouseUp(Control Ctrl, int Param1, int Param2)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
			    PostMessage(Ctrl.Handle, WM_LBUTTONUP, Param1, Param2);
		}
		public static void PostMouseDown(Control Ctrl)
		{
			if(System.Environment.OSVersion.Platform== PlatformID.WinCE)
			   PostMessage(Ctrl.Handle, WM_LBUTTONDOWN, 0, 0);
			else
			   PostMessage_PC(Ctrl.Handle, WM_LBUTTONDOWN, 0, 0);
		}
		
		/// <summary>
		/// As with the PostMouseUp overload that takes parameters, this posts only on Windows CE
		/// and sends nothing elsewhere.
		/// </summary>
		public static void PostMouseDown(Control Ctrl, int Param1, int Param2)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
			    PostMessage(Ctrl.Handle, WM_LBUTTONDOWN, Param1, Param2);
		}		
		/// <summary>
		/// The point (x, y) goes in lParam, where the control's MouseMove takes it from.
		/// </summary>
		public static void PostMouseMove(Control Ctrl, int x, int y)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
			    PostMessage(Ctrl.Handle, WM_MOUSEMOVE, 0, MAKELPARAM(x, y));
			else
			    PostMessage_PC(Ctrl.Handle, WM_MOUSEMOVE, 0, MAKELPARAM(x, y));
		}		
		/// <summary>
		/// Packs x into the low 16 bits and y into the high 16 bits. For example, x=10 and y=20
		/// give (20&lt;&lt;16)|10 = 1310730. A negative x is masked to its low word, but y is not
		/// masked.
		/// </summary>
		public static int MAKELPARAM(int x, int y)
		{
			 return ((y << 16) | (x & 0xFFFF));
		}		
		/// <summary>
		/// Posts WM_CLICK only on Windows CE; on other platforms the call does nothing.
		/// </summary>
		public static void PostClick(Control Ctrl)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
			    PostMessage(Ctrl.Handle, WM_CLICK,0, 0);
		}
		
		#endregion
		/// <summary>
		/// SWP_NOMOVE and SWP_NOSIZE make the call ignore the zero position and size arguments. The
		/// window only moves to the topmost z-order and is shown.
		/// </summary>
		public static void SetTopMost(IntPtr Dlg)
		{
			if (System.Environment.OSVersion.Platform== PlatformID.WinCE)
				SetWindowPos(Dlg, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
			else
				SetWindowPos_PC(Dlg, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
		}		
	}
}
