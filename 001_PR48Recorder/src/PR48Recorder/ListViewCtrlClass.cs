/*
 * Scrolls a ListView by one page up or down on Windows CE. Each method briefly takes mouse capture
 * on the list so that GetCapture returns its native window handle, then releases capture and sends
 * WM_VSCROLL to that handle.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace PR48Recorder
{
	public class ListViewCtrlClass
	{
        #region   Declarations
        [DllImport("coredll.dll", EntryPoint="GetCapture")]
		static extern IntPtr GetCapture();
		[DllImport("coredll.dll", EntryPoint="SendMessage")]
		static extern int SendMessage(IntPtr hWnd,uint Msg,int WParam,int LParam);
		private const int   WM_VSCROLL = 0x115	; 
		private const int   SB_LINEUP = 0	;
        private const int   SB_LINEDOWN = 1;
        private const int   SB_PAGEUP = 2;
		private const int   SB_PAGEDOWN = 3;
		#endregion
		
		static  public void PageDown(ListView lv)
		{
			lv.Capture=true;
			IntPtr hWnd = ListViewCtrlClass.GetCapture();
			lv.Capture=false;
			// SendMessage waits until the list has handled the scroll; an lParam of 0 means the
			// list's own scroll bar is moved.
			ListViewCtrlClass.SendMessage(hWnd,WM_VSCROLL,SB_PAGEDOWN,0);
		}		
		static public void PageUp(ListView lv)
		{
			lv.Capture=true;
			IntPtr hWnd = ListViewCtrlClass.GetCapture();
			lv.Capture=false;
			ListViewCtrlClass.SendMessage(hWnd,WM_VSCROLL,SB_PAGEUP,0);
		}		
	}
}
