// Stand-in for the .NET Compact Framework assembly Microsoft.WindowsCE.Forms, which has no desktop
// version: only the members ControlsLib (MyListView.cs) and PR20Lib (PR_Control.cs) call.
using System;
using System.Reflection;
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
		/// Posts the message to the control that owns m.HWnd: it reaches the control's WndProc later, from
		/// its message loop (BeginInvoke). A handle without a control is ignored. Mono's ListView does not
		/// handle WM_VSCROLL itself, so SB_TOP and SB_BOTTOM are carried out on it here.
		/// </summary>
		public static void PostMessage(ref Message m)
		{
			Control ctl = Control.FromHandle(m.HWnd);
			if (ctl == null)
				return;
			System.Windows.Forms.Message msg = System.Windows.Forms.Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
			ctl.BeginInvoke(new MethodInvoker(delegate
			{
				object[] args = new object[] { msg };
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ctl, args);
				ListView lv = ctl as ListView;
				if (lv == null || msg.Msg != WM_VSCROLL || lv.Items.Count == 0)
					return;
				int code = msg.WParam.ToInt32() & 0xFFFF;
				if (code == SB_TOP)
					lv.EnsureVisible(0);
				else if (code == SB_BOTTOM)
					lv.EnsureVisible(lv.Items.Count - 1);
			}));
		}
	}
}
