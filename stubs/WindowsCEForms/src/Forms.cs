// Stand-in for the .NET Compact Framework assembly Microsoft.WindowsCE.Forms, which has no desktop
// version: only the members ControlsLib (MyListView.cs) and PR20Lib (PR_Control.cs) call.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public enum ScreenOrientation
	{
		Angle0 = 0,
		Angle90 = 90,
		Angle180 = 180,
		Angle270 = 270
	}

	/// <summary>
	/// A desktop screen is not turned by the program: the orientation set is kept and read back.
	/// </summary>
	public sealed class SystemSettings
	{
		private SystemSettings()
		{
		}

		public static ScreenOrientation ScreenOrientation { get; set; }
	}

	public struct Message
	{
		public IntPtr HWnd { get; set; }
		public int Msg { get; set; }
		public IntPtr WParam { get; set; }
		public IntPtr LParam { get; set; }
		public IntPtr Result { get; set; }

		public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			Message m = new Message();
			m.HWnd = hWnd;
			m.Msg = msg;
			m.WParam = wparam;
			m.LParam = lparam;
			return m;
		}
	}

	public class MessageWindow
	{
		private const int WM_VSCROLL = 0x115;
		private const int SB_TOP = 6;
		private const int SB_BOTTOM = 7;

		/// <summary>
		/// The one message posted (MyListView) is WM_VSCROLL to a ListView, which Mono's ListView does not
		/// handle: SB_TOP and SB_BOTTOM are carried out on it later, from its message loop (BeginInvoke).
		/// Other messages, and a handle without a control, are ignored.
		/// </summary>
		public static void PostMessage(ref Message m)
		{
			ListView lv = Control.FromHandle(m.HWnd) as ListView;
			if (lv == null || m.Msg != WM_VSCROLL)
				return;
			int code = m.WParam.ToInt32() & 0xFFFF;
			lv.BeginInvoke(new MethodInvoker(delegate
			{
				if (lv.Items.Count == 0)
					return;
				if (code == SB_TOP)
					lv.EnsureVisible(0);
				else if (code == SB_BOTTOM)
					lv.EnsureVisible(lv.Items.Count - 1);
			}));
		}
	}
}
