/*
 * Sends native window and list view messages to a Windows Forms ListView's handle to read its
 * header height, rows per page and top visible row, to clear its vertical scroll bar style, and to
 * page it left or right. Every method is static and uses lv.Handle, which creates the control's
 * window if it does not exist yet. GetHeaderRect writes its result into the shared static rc.
 */
using System;
using DataStore;
using System.Windows.Forms;


namespace ControlsLib
{
  /// <summary>
  /// Has the native rectangle layout that GetWindowRect fills: four ints in screen coordinates.
  /// </summary>
  public struct RECT
  {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
  }

  public class MyListViewAPI
  {
    [System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static extern int GetScrollPos(IntPtr hWnd, Orientation nBar);

    [System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "SendMessage")]
    private static extern uint SendMessage1(IntPtr hwnd, uint msg, uint wparam, uint lparam);

    [System.Runtime.InteropServices.DllImport("coredll.dll")]
    static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

    [System.Runtime.InteropServices.DllImport("coredll.dll")]
    static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);

    [System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

    [System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int GetWindowLong(IntPtr hWnd, int nIndex);
    
    /// <summary>
    /// GWL_STYLE selects the window style word; WS_VSCROLL and WS_HSCROLL are its scroll bar bits.
    /// </summary>
    const int GWL_STYLE = -16;
    const int WS_VSCROLL = 0x00200000;
    const int WS_HSCROLL = 0x00100000;

    const int WM_HSCROLL = 0x114;
    const int WM_VSCROLL = 0x115;

    const int SB_BOTTOM = 7;
    /// <summary>
    /// Scroll codes passed as the wParam of WM_HSCROLL to move one page right or left.
    /// </summary>
    const int SB_PAGERIGHT = 3;
    const int SB_PAGELEFT = 2;
    const int SB_HORZ = 0;

    const int LVM_FIRST = 0x1000;      // ListView messages
    /// <summary>
    /// List view messages are offsets from LVM_FIRST; for example, LVM_GETHEADER is 0x1000 + 31 =
    /// 0x101F.
    /// </summary>
    const int LVM_GETITEMRECT = (LVM_FIRST + 14);
    const int LVM_GETHEADER = (LVM_FIRST + 31);
    const int LVM_GETTOPINDEX = (LVM_FIRST + 39);
    const int LVM_GETCOUNTPERPAGE = (LVM_FIRST + 40);

    /// <summary>
    /// Shared by every call of GetHeaderRect, and each call overwrites it.
    /// </summary>
    static RECT rc = new RECT();
    static int Pos = 0;

    /// <summary>
    /// Height of the list view's column header, 0 when its rectangle cannot be read.
    /// </summary>
    public static int GetHeaderRect(ListView lv)
    {
      // LVM_GETHEADER returns the window handle of the header control.
      IntPtr hWndHeader = SendMessage(lv.Handle, LVM_GETHEADER, 0, 0);
      int hHeightH = 0;

      Boolean bResult = false;

      bResult = GetWindowRect(hWndHeader, out rc);
      if (bResult) {
        // Screen coordinates cancel out in the difference: a header from Top 100 to Bottom 124
        // gives a height of 24.
        hHeightH = rc.Bottom - rc.Top;
      }
      return hHeightH;
    }
    public static int GetCountPerPage(ListView lv)
    {
      int Cnt = (int)SendMessage(lv.Handle, LVM_GETCOUNTPERPAGE, 0, 0);
      // Mono's list view does not answer LVM_GETCOUNTPERPAGE (0): the count is then taken from
      // its layout, a header and rows about a font height and 5 and 3 pixels high.
      if (Cnt == 0)
        Cnt = Math.Max(0, (lv.ClientSize.Height - lv.Font.Height - 5) / (lv.Font.Height + 3));
      // The fallback with a client height of 200 and a font height of 13 gives (200 - 13 - 5) / 16
      // = 11 rows.
      return Cnt;
    }
    public static int GetTopVisibleIndex(ListView lv)
    {
      // Index of the first visible item, as the control reports it.
      return (int)SendMessage(lv.Handle, LVM_GETTOPINDEX, 0, 0);
    }
    public static void DisableScrollBar(ListView lv)
    {
      int currentWindowStyle = MyListViewAPI.GetWindowLong(lv.Handle, GWL_STYLE);
      // Clears only the WS_VSCROLL bit and keeps the other style bits as they were.
      MyListViewAPI.SetWindowLong(lv.Handle, GWL_STYLE, (uint)(currentWindowStyle & ~WS_VSCROLL));
      currentWindowStyle = MyListViewAPI.GetWindowLong(lv.Handle, GWL_STYLE);
    }
    public static void ScrollRight(ListView lv)
    {
      // An lParam of 0 means the message targets the control's own scroll bar rather than a
      // separate scroll bar control.
      MyListViewAPI.SendMessage1(lv.Handle, WM_HSCROLL, SB_PAGERIGHT, 0);
    }
    public static void ScrollLeft(ListView lv)
    {
      MyListViewAPI.SendMessage1(lv.Handle, WM_HSCROLL, SB_PAGELEFT, 0);
    }
  }
}
