using System;
using System.Windows.Forms;

namespace ControlsLib
{
	public class GlobalClass
	{
		/// <summary>
		/// The page a control sits on: the nearest ScreenFm among its parents, or null.
		/// </summary>
		public static ScreenFm GetPageParent(Control Ctrl)
		{
			for (Control c = Ctrl.Parent; c != null; c = c.Parent)
				if (c is ScreenFm)
					return (ScreenFm)c;
			return null;
		}

		/// <summary>
		/// True on a desktop PC, false on the Windows CE device.
		/// </summary>
		public static bool IsPC()
		{
			return Environment.OSVersion.Platform != PlatformID.WinCE;
		}
	}
}
