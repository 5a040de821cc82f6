/*
 * List view that turns each left mouse press into a call to WindowMessageHandler. That handler
 * raises the class's own MouseDown event and, when the parent is a Form, passes the press to
 * GlobalFunctions.CallSysFunc. Left presses stop there, while other buttons continue to the base
 * ListView handling. Alongside sits a window-subclassing helper: Win32 declares the coredll.dll
 * calls, and WndProcHooker keeps per-control records in two shared static dictionaries and
 * dispatches messages to registered callbacks. HookedProcInformation swaps the window procedure in
 * and out with SetWindowLong; the constructor installs no such hook.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlsLib
{
    /// <summary>
    /// List view that catches left button presses and reports them through its own MouseDown
    /// event.
    /// </summary>
    public class MyCustomListView : ListView
    {
		#region Event mouse down

        /// <summary>
        /// Same name as the inherited Control.MouseDown, so it hides it: code subscribing through
        /// this type gets this event, raised only by OnMouseDown(EventArgs) with EventArgs.Empty.
        /// </summary>
        public event EventHandler MouseDown; //MouseDown event...

        protected void OnMouseDown(EventArgs e)
        {
            // The system call gets 1 and a null value, and is made before local subscribers are
            // notified.
            if ((this.Parent as Form) != null)  GlobalFunctions.CallSysFunc(this, "MouseDown", 1, null);
            if (MouseDown != null) //if someone has hooked up to us...
            {
                MouseDown(this, e); //pass them the bad news!...
            }
        }

		#endregion

		/// <summary>
		/// Shaped like WndProcCallback so it fits WndProcHooker; it ignores the message details,
		/// raises the press and always reports it handled with result 0.
		/// </summary>
		private int WindowMessageHandler(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			OnMouseDown(EventArgs.Empty);
			handled = true;
			return 0;
		}

        //here are some constants we'll use...
        internal sealed class Win32
        {
            /// <summary>
            /// Managed form of a window procedure; HookedProcInformation turns one into a native
            /// pointer for SetWindowLong.
            /// </summary>
            public delegate int WndProc(
            IntPtr hwnd,
            uint msg,
            uint wParam,
            int lParam
            );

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
            /// Default processing, used by WindowProc for a window it has no record of.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("coredll.dll")]
            public static extern int DefWindowProc(
              IntPtr hwnd,
              uint msg,
              uint wParam,
              int lParam);

            /// <summary>
            /// With GWL_WNDPROC it installs a new window procedure and returns the previous one,
            /// which SetHook stores for forwarding and for Unhook.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "SetWindowLong")]
            public static extern IntPtr SetWindowLong(
              IntPtr hwnd,
              int nIndex,
              IntPtr dwNewLong);

            [System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "CallWindowProc")]
            public static extern int CallWindowProc(
              IntPtr lpPrevWndFunc,
              IntPtr hwnd,
              uint msg,
              uint wParam,
              int lParam);
        }

        /// <summary>
        /// Registry of subclassed controls. A record sits in ctlDict while the control has no
        /// handle and in hwndDict, keyed by handle, once it has one. The HandleCreated and
        /// HandleDestroyed handlers move it between the two so the hook carries over when the
        /// handle is recreated.
        /// </summary>
        internal class WndProcHooker
        {
            public delegate int WndProcCallback(
                IntPtr hwnd,
                uint msg,
                uint wParam,
                int lParam,
                ref bool handled
                );

            private static Dictionary<IntPtr, HookedProcInformation> hwndDict = new Dictionary<IntPtr, HookedProcInformation>();
            private static Dictionary<Control, HookedProcInformation> ctlDict = new Dictionary<Control, HookedProcInformation>();

            /// <summary>
            /// Registers callback for one message, reusing an existing record if the control or its
            /// handle is already known. A new record subscribes to the control's handle and
            /// disposal events and hooks at once if a handle exists. Registering the same msg again
            /// replaces the earlier callback.
            /// </summary>
            public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
            {
                HookedProcInformation hookedInfo = null;

                if (ctlDict.ContainsKey(ctl))
                {
                    hookedInfo = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hookedInfo = hwndDict[ctl.Handle];
                }


                if (hookedInfo == null)
                {
                    hookedInfo = new HookedProcInformation(ctl, new Win32.WndProc(WindowProc));
                    ctl.HandleCreated += new EventHandler(ctl_HandleCreated);
                    ctl.HandleDestroyed += new EventHandler(ctl_HandleDestroyed);
                    ctl.Disposed += new EventHandler(ctl_Disposed);
                    if (ctl.Handle != IntPtr.Zero)
                    {
                        hookedInfo.SetHook();
                    }
                }

                // File the record under the control or under its handle, depending on whether a
                // handle exists yet.
                if (ctl.Handle == IntPtr.Zero)
                {
                    ctlDict[ctl] = hookedInfo;
                }
                else
                {
                    hwndDict[ctl.Handle] = hookedInfo;
                }
                hookedInfo.messageMap[msg] = callback;
            }

            /// <summary>
            /// Drops a record still waiting for a handle; otherwise the debug assertion fires.
            /// </summary>
            private static void ctl_Disposed(object sender, EventArgs e)
            {
                Control ctl = sender as Control;
                if (ctlDict.ContainsKey(ctl))
                {
                    ctlDict.Remove(ctl);
                }
                else
                {
                    System.Diagnostics.Debug.Assert( false );
                }
            }

            /// <summary>
            /// Restores the original procedure and parks the record in ctlDict (disposing false),
            /// so ctl_HandleCreated can hook the next handle with the same callbacks.
            /// </summary>
            private static void ctl_HandleDestroyed(object sender, EventArgs e)
            {
                Control ctl = sender as Control;
                if (hwndDict.ContainsKey(ctl.Handle))
                {
                    HookedProcInformation hookedInfo = hwndDict[ctl.Handle];
                    UnhookWndProc(ctl, false);
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false);
                }
            }

            /// <summary>
            /// The parked record goes into hwndDict under the new handle before SetHook, so
            /// WindowProc can find it as soon as messages reach the new procedure.
            /// </summary>
            private static void ctl_HandleCreated(object sender, EventArgs e)
            {
                Control ctl = sender as Control;
                if (ctlDict.ContainsKey(ctl))
                {
                    HookedProcInformation hookedInfo = ctlDict[ctl];
                    hwndDict[ctl.Handle] = hookedInfo;
                    ctlDict.Remove(ctl);
                    hookedInfo.SetHook();
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false);
                }
            }

            /// <summary>
            /// One procedure shared by every hooked window, finding its record by hwnd. A callback
            /// that sets handled ends processing with its own return value; otherwise, or when msg
            /// has no callback, the message goes to the window's previous procedure.
            /// </summary>
            private static int WindowProc(
                IntPtr hwnd,
                uint msg,
                uint wParam,
                int lParam
                )
            {
                if (hwndDict.ContainsKey(hwnd))
                {
                    HookedProcInformation info = hwndDict[hwnd];
                    if (info.messageMap.ContainsKey(msg))
                    {
                        WndProcCallback cb = info.messageMap[msg];
                        bool handled = false;
                        int ret = cb(hwnd, msg, wParam, lParam, ref handled);
                        if (handled)
                        {
                            return ret;
                        }
                    }
                    return info.CallOldWindowProc(hwnd, msg, wParam, lParam);
                }
                else
                {
                    // Unknown window: assert in debug builds and hand the message to default
                    // processing.
                    System.Diagnostics.Debug.Assert(false, "WindowProc called for hwnd we don't know about");
                    return Win32.DefWindowProc(hwnd, msg, wParam, lParam);
                }

            }

            /// <summary>
            /// Removes one message's callback only; the window procedure stays replaced and that
            /// message now passes straight to the old procedure. Throws ArgumentException when the
            /// control or the message has no hook.
            /// </summary>
            public static void UnhookWndProc(Control ctl, uint msg)
            {
                HookedProcInformation hookedInfo = null;

                if (ctlDict.ContainsKey(ctl))
                {
                    hookedInfo = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hookedInfo = hwndDict[ctl.Handle];
                }

                if (hookedInfo == null)
                {
                    throw new ArgumentException("No hook exists for this control");
                }

                if (hookedInfo.messageMap.ContainsKey(msg))
                {
                    hookedInfo.messageMap.Remove(msg);
                }
                else
                {
                    throw new ArgumentException(string.Format("No hook exists for message ({0}) on this control", msg));
                }

            }

            /// <summary>
            /// When the record is under a handle, restores the original procedure. With disposing
            /// true the record is dropped; with false it moves to ctlDict so a later handle can be
            /// hooked again.
            /// </summary>
            public static void UnhookWndProc(Control ctl, bool disposing)
            {
                HookedProcInformation hookedInfo = null;

                if (ctlDict.ContainsKey(ctl))
                {
                    hookedInfo = ctlDict[ctl];
                }
                else if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hookedInfo = hwndDict[ctl.Handle];
                }

                if (hookedInfo == null)
                {
                    throw new ArgumentException("No hook exists for this control");
                }

                if (ctlDict.ContainsKey(ctl) && disposing)
                {
                    ctlDict.Remove(ctl);
                }
                if (hwndDict.ContainsKey(ctl.Handle))
                {
                    hookedInfo.Unhook();
                    hwndDict.Remove(ctl.Handle);
                    if (!disposing)
                    {
                        ctlDict[ctl] = hookedInfo;
                    }
                }

            }
        }
        /// <summary>
        /// Per-control hook state: callbacks by message id, the replaced procedure, and the managed
        /// delegate now installed.
        /// </summary>
        private class HookedProcInformation
        {
            public Dictionary<uint, WndProcHooker.WndProcCallback> messageMap;
            IntPtr oldWndProc;
            /// <summary>
            /// Holding the delegate here keeps it reachable while the record is stored; a pointer
            /// from GetFunctionPointerForDelegate is valid only while its delegate has not been
            /// collected.
            /// </summary>
            Win32.WndProc newWndProc;
            Control control;

            public HookedProcInformation(Control ctl, Win32.WndProc wndproc)
            {
                control = ctl;
                newWndProc = wndproc;
                messageMap = new Dictionary<uint, WndProcHooker.WndProcCallback>();
            }

            /// <summary>
            /// Needs a created handle and throws InvalidOperationException otherwise; the returned
            /// previous procedure is kept in oldWndProc.
            /// </summary>
            public void SetHook()
            {
                IntPtr hWnd = control.Handle;
                if (hWnd == IntPtr.Zero)
                {
                    throw new InvalidOperationException("Handle for control has not been created");
                }
                oldWndProc = Win32.SetWindowLong(
                                    hWnd,
                                    Win32.GWL_WNDPROC,
                                    System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(newWndProc));

            }

            /// <summary>
            /// Puts back the procedure saved by SetHook; also needs a live handle.
            /// </summary>
            public void Unhook()
            {
                IntPtr hWnd = control.Handle;
                if (hWnd == IntPtr.Zero)
                {
                    throw new InvalidOperationException("Handle for control has not been created");
                }
                Win32.SetWindowLong(
                    hWnd,
                    Win32.GWL_WNDPROC,
                    oldWndProc);

            }

            /// <summary>
            /// Forwards to the procedure saved by SetHook, so the control's normal handling runs
            /// for messages no callback took.
            /// </summary>
            public int CallOldWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam)
            {
                return Win32.CallWindowProc(
                    oldWndProc,
                    hwnd,
                    msg,
                    wParam,
                    lParam);
            }
        }

        public MyCustomListView()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // No WndProcHooker hook: Mono's WinForms never calls a window procedure set with
            // SetWindowLong(GWL_WNDPROC), so left presses are caught in OnMouseDown below.
		}

        /// <summary>
        /// Every press on the list reaches OnMouseDown (under Mono the item area forwards it
        /// here); a left press goes to WindowMessageHandler as WM_LBUTTONDOWN did.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A left press is packed like a WM_LBUTTONDOWN lParam, Y in the high 16 bits and X in
            // the low: X 10, Y 20 gives (20 << 16) | 10 = 1310730. WindowMessageHandler always
            // sets handled.
            bool handled = false;
            if (e.Button == MouseButtons.Left)
                WindowMessageHandler(Handle, Win32.WM_LBUTTONDOWN, 0, (e.Y << 16) | (e.X & 0xFFFF), ref handled);
            // Only unhandled presses, that is non-left buttons, reach the base ListView and the
            // inherited MouseDown event.
            if (!handled)
                base.OnMouseDown(e);
        }

        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
    }
}
