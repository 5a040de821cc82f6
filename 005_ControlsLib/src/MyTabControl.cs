using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;



namespace ControlsLib
{
    /// <summary>
    /// TabControl子類
    /// </summary>
    public class MyTabControl : TabControl
    {


        #region  組件設計工具生成的代碼
        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 組件設計器生成的代碼

        /// <summary>
        /// 設計器支持所需的方法 - 不要使用代碼編輯器修改
        /// 此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion




        /// <summary>
        /// 必需的設計器變量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MyTabControl()
        {
            InitializeComponent();

            // No WndProcHooker hook: Mono's WinForms never calls a window procedure set with
            // SetWindowLong(GWL_WNDPROC), so OnMouseDown below raises Mouse_Down for a left press.
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool handled = false;
            if (e.Button == MouseButtons.Left)
                WindowMessageHandler(Handle, Win32.WM_LBUTTONDOWN, 0, (e.Y << 16) | (e.X & 0xFFFF), ref handled);
            if (!handled)
                base.OnMouseDown(e);
        }

        private event EventHandler be;
        public event EventHandler Mouse_Down
        {
            add { be += value; }
            remove { be -= value; }
        }

        /// <summary>
        /// 觸發自定義事件。
        /// </summary>
        /// <param name="e"></param>
        protected void OnMouseClick(EventArgs e)
        {
            if (be != null)
                be(this, e);
        }


        /// <summary>
        /// 消息回調函數，若返回true,則不再讓控件繼續處理。
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private int WindowMessageHandler(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            // Fires on every WM_LBUTTONDOWN. Because handled stays false, the press still reaches
            // the tab control's own window procedure and this return value is ignored.
            OnMouseClick(EventArgs.Empty);
            return 0;
        }






        /// <summary>
        /// WM 消息 接口
        /// </summary>
        internal sealed class Win32
        {
            public delegate int WndProc(IntPtr hwnd, uint msg, uint wParam, int lParam);

            /// <summary>
            /// Index for SetWindowLong that replaces the window procedure.
            /// </summary>
            public const int GWL_WNDPROC = -4;
            public const uint WM_PAINT = 0x000F;
            public const uint WM_ERASEBKGND = 0x0014;
            public const uint WM_KEYDOWN = 0x0100;
            public const uint WM_KEYUP = 0x0101;
            public const uint WM_MOUSEMOVE = 0x0200;
            public const uint WM_LBUTTONDOWN = 0x0201;
            public const uint WM_LBUTTONUP = 0x0202;
            public const uint WM_LBUTTONDBLCLK = 0x0203;
            public const uint WM_NOTIFY = 0x004E;

            /// <summary>
            /// coredll.dll is the Windows CE system library, so these imports resolve only there.
            /// </summary>
            [DllImport("coredll.dll")]
            public static extern int DefWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam);
            [DllImport("coredll.dll")]
            public static extern IntPtr SetWindowLong(IntPtr hwnd, int nIndex, IntPtr dwNewLong);
            [DllImport("coredll.dll")]
            public static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hwnd, uint msg, uint wParam, int lParam);
        }

        /// <summary>
        /// 消息截獲
        /// </summary>
        internal class WndProcHooker
        {
            /// <summary>
            /// 指定消息的回調函數，若返回true,消息不再進一步處理。
            /// </summary>
            /// <param name="hwnd"></param>
            /// <param name="msg"></param>
            /// <param name="wParam"></param>
            /// <param name="lParam"></param>
            /// <param name="handled"></param>
            /// <returns></returns>
            public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);

            /// <summary>
            /// A hooked control is kept in hwndDict while its procedure is replaced. It is kept in
            /// ctlDict while it has no handle, or after its handle was destroyed. WindowProc looks
            /// only in hwndDict.
            /// </summary>
            static Dictionary<IntPtr, HookedProcInformation> hwndDict = new Dictionary<IntPtr, HookedProcInformation>();
            static Dictionary<Control, HookedProcInformation> ctlDict = new Dictionary<Control, HookedProcInformation>();

            /// <summary>
            /// 攔截指定 WM消息 msg
            /// </summary>
            /// <param name="ctl"></param>
            /// <param name="callback"></param>
            /// <param name="msg"></param>
            public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
            {
                HookedProcInformation hpi = null;
                // Reuses an existing entry, so a control's procedure is replaced at most once and
                // its event handlers are attached once.
                if (ctlDict.ContainsKey(ctl))
                {
                    hpi = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hpi = hwndDict[ctl.Handle];
                }
                if (hpi == null)
                {
                    // Haven't hooked this control, yet
                    hpi = new HookedProcInformation(ctl, new Win32.WndProc(WindowProc));

                    // These keep the hook in step with the handle. It is removed when the handle
                    // is destroyed, reinstalled when a handle is created, and dropped on dispose.
                    ctl.HandleCreated += new EventHandler(ctl_HandleCreated);
                    ctl.HandleDestroyed += new EventHandler(ctl_HandleDestroyed);
                    ctl.Disposed += new EventHandler(ctl_Disposed);

                    if (ctl.Handle != IntPtr.Zero)
                    {
                        hpi.SetHook();
                    }
                }
                if (ctl.Handle == IntPtr.Zero)
                {
                    ctlDict[ctl] = hpi; // Don't know handle, yet
                }
                else
                {
                    hwndDict[ctl.Handle] = hpi; // Gire us the hwnd
                }
                // One callback per message; hooking the same message again replaces the previous
                // callback.
                hpi.messageMap[msg] = callback;
            }

            static void ctl_Disposed(object sender, EventArgs e)
            {
                Control ctl = sender as Control;

                if (ctlDict.ContainsKey(ctl))
                {
                    ctlDict.Remove(ctl);
                }
                else
                {
                    Debug.Assert(false);
                }
            }

            private static void ctl_HandleDestroyed(object sender, EventArgs e)
            {
                Control ctl = sender as Control;
                if (hwndDict.ContainsKey(ctl.Handle))
                {
                    HookedProcInformation hpi = hwndDict[ctl.Handle];
                    // Restores the old procedure and parks the entry in ctlDict, so that
                    // ctl_HandleCreated can hook the next handle.
                    UnhookWndProc(ctl, false);
                }
                else
                {
                    Debug.Assert(false);
                }
            }

            private static void ctl_HandleCreated(object sender, EventArgs e)
            {
                Control ctl = sender as Control;
                if (ctlDict.ContainsKey(ctl))
                {
                    HookedProcInformation hpi = ctlDict[ctl];
                    // Stored under the new handle before SetHook, because messages reaching the
                    // new procedure are looked up by hwnd.
                    hwndDict[ctl.Handle] = hpi;
                    ctlDict.Remove(ctl);
                    hpi.SetHook();
                }
                else
                {
                    Debug.Assert(false);
                }
            }

            /// <summary>
            /// Replacement procedure shared by every hooked window; it dispatches by hwnd.
            /// </summary>
            private static int WindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam)
            {
                if (hwndDict.ContainsKey(hwnd))
                {
                    HookedProcInformation hpi = hwndDict[hwnd];
                    if (hpi.messageMap.ContainsKey(msg))
                    {
                        WndProcCallback callback = hpi.messageMap[msg];
                        bool fHandled = false;
                        int res = callback(hwnd, msg, wParam, lParam, ref fHandled);
                        // A callback that sets handled returns its own result and the old
                        // procedure is skipped. Otherwise the old procedure always runs.
                        if (fHandled)
                        {
                            return res;
                        }
                    }
                    return hpi.CallOldWindowProc(hwnd, msg, wParam, lParam);
                }
                else
                {
                    Debug.Assert(false, "WindowProc called for hwnd we don't know about");
                    // Windows without an entry get default processing.
                    return Win32.DefWindowProc(hwnd, msg, wParam, lParam);
                }
            }

            /// <summary>
            /// 使用此方法解除攔截。
            /// </summary>
            /// <param name="ctl"></param>
            /// <param name="msg"></param>
            public static void UnhookWndProc(Control ctl, uint msg)
            {
                // Removes the callback for one message; the window procedure stays replaced.
                // Throws ArgumentException when the control or the message is not hooked.
                HookedProcInformation hpi = null;
                if (ctlDict.ContainsKey(ctl))
                {
                    hpi = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hpi = hwndDict[ctl.Handle];
                }
                if (hpi == null)
                {
                    throw new ArgumentException("No hook exists for this control");
                }
                if (hpi.messageMap.ContainsKey(msg))
                {
                    hpi.messageMap.Remove(msg);
                }
                else
                {
                    throw new ArgumentException(string.Format("No hook exists for message ({0}) on this control", msg));
                }
            }

            /// <summary>
            /// When disposing is true the entry is dropped. When false it is kept in ctlDict, so
            /// the hook is reinstalled when a new handle is created.
            /// </summary>
            public static void UnhookWndProc(Control ctl, bool disposing)
            {
                HookedProcInformation hpi = null;
                if (ctlDict.ContainsKey(ctl))
                {
                    hpi = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hpi = hwndDict[ctl.Handle];
                }
                if (hpi == null)
                {
                    throw new ArgumentException("No hook exists for this control");
                }
                if (ctlDict.ContainsKey(ctl) && disposing)
                {
                    ctlDict.Remove(ctl);
                }
                if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hpi.Unhook();
                    hwndDict.Remove(ctl.Handle);
                    if (!disposing)
                    {
                        ctlDict[ctl] = hpi;
                    }
                }
            }

            /// <summary>
            /// Hook state for one window: the callbacks per message and the procedure that was
            /// replaced.
            /// </summary>
            class HookedProcInformation
            {
                public Dictionary<uint, WndProcCallback> messageMap;
                private IntPtr oldWndProc;
                /// <summary>
                /// Holding the delegate keeps it from being collected while native code still calls
                /// its function pointer.
                /// </summary>
                private Win32.WndProc newWndProc;
                private Control control;

                public HookedProcInformation(Control ctl, Win32.WndProc wndproc)
                {
                    control = ctl;
                    newWndProc = wndproc;
                    messageMap = new Dictionary<uint, WndProcCallback>();
                }

                public void SetHook()
                {
                    IntPtr hwnd = control.Handle;
                    if (hwnd == IntPtr.Zero)
                    {
                        throw new InvalidOperationException("Handle for control has not been created");
                    }
                    // The previous procedure is kept to chain unhandled messages and to restore it
                    // in Unhook.
                    oldWndProc = Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(newWndProc));
                }

                public void Unhook()
                {
                    IntPtr hwnd = control.Handle;
                    if (hwnd == IntPtr.Zero)
                    {
                        throw new InvalidOperationException("Handle for control has not been created");
                    }
                    Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, oldWndProc);
                }

                public int CallOldWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam)
                {
                    return Win32.CallWindowProc(oldWndProc, hwnd, msg, wParam, lParam);
                }
            }
        }
    }
}
