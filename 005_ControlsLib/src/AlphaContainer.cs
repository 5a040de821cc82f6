/*
 * Paints an AlphaForm through a shared off-screen bitmap and finds which child template lies under
 * a point. OnPaint fills the invalid rectangle of GlobalFunctions.AlphaBmp with the form's back
 * color, draws each visible entry of ICtrls clipped to its matching FormControls bounds, and then
 * copies that rectangle to the screen. The static methods create the screen-sized bitmaps in
 * GlobalFunctions lazily and release them together, so CreateBackBuffer must run before painting
 * can use the buffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlsLib;
using LanguageTool;
using DataStore;

namespace ControlsLib
{
	internal class AlphaContainer : IDisposable
	{
		private AlphaForm _afm;
		private Bitmap _backBuffer = null;
        SolidBrush BkBr;
		/// <summary>
		/// Holds the last intersection of the paint rectangle with a child's bounds; it is static,
		/// so every container writes to the same value.
		/// </summary>
		public static Rectangle clipRect = new Rectangle();


		public AlphaContainer(AlphaForm afm) 
		{
			_afm = afm;
		}

		#region IDisposable Members

		/// <summary>
		/// _backBuffer only aliases GlobalFunctions.AlphaBmp, so it is dropped here rather than
		/// disposed; DisposeBackBuffer releases the bitmap itself.
		/// </summary>
		public void Dispose()
		{
			_afm = null;
			_backBuffer = null;


		}

		#endregion
        /// <summary>
        /// Children are tested only when LCDStatus and NoDialog are both 1. ICtrls is scanned from
        /// index 0, and the first visible child whose HitTest accepts the point is returned; this
        /// matches OnPaint drawing index 0 last, on top. Otherwise, or when nothing is hit, the
        /// form itself is returned.
        /// </summary>
        public Control GetHitControl(int x, int y)
        {
            if (DataStore.GlobalFunctions.LCDStatus == 1 && DataStore.GlobalFunctions.NoDialog == 1)
            {
                for (int i = 0; i < _afm.ICtrls.Length; i++)
                {
                    if (_afm.ICtrls[i].Visible && _afm.ICtrls[i].HitTest(x, y))
                        return _afm.ICtrls[i] as Control;
                }
            }
            return _afm;
        }
        /// <summary>
        /// Each bitmap is made only when it is null and is sized to the primary screen, so an
        /// existing one keeps its size until DisposeBackBuffer nulls it.
        /// </summary>
        public  static void CreatePopUpBackBuffer()
        {
            if (GlobalFunctions.BufBmp3 == null)
                GlobalFunctions.BufBmp3 = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (GlobalFunctions.BufBmp4 == null)
                GlobalFunctions.BufBmp4 = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        }

        public static void CreateBackBuffer()
        {
            if (GlobalFunctions.BufBmp1 == null)
                GlobalFunctions.BufBmp1 = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (GlobalFunctions.BufBmp2 == null)
                GlobalFunctions.BufBmp2 = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (GlobalFunctions.AlphaBmp == null)
                GlobalFunctions.AlphaBmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (GlobalFunctions.RgnBmp == null)
                GlobalFunctions.RgnBmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        }

        /// <summary>
        /// Disposes and nulls all six shared bitmaps, so the Create methods allocate them again on
        /// their next call.
        /// </summary>
        public static void DisposeBackBuffer()
        {
            if (GlobalFunctions.AlphaBmp != null)
            {
                GlobalFunctions.AlphaBmp.Dispose();
                GlobalFunctions.AlphaBmp = null;
            }
            if (GlobalFunctions.RgnBmp != null)
            {
                GlobalFunctions.RgnBmp.Dispose();
                GlobalFunctions.RgnBmp = null;
            }
            if (GlobalFunctions.BufBmp1 != null)
            {
                GlobalFunctions.BufBmp1.Dispose();
                GlobalFunctions.BufBmp1 = null;
            }
            if (GlobalFunctions.BufBmp2 != null)
            {
                GlobalFunctions.BufBmp2.Dispose();
                GlobalFunctions.BufBmp2 = null;
            }
            if (GlobalFunctions.BufBmp3 != null)
            {
                GlobalFunctions.BufBmp3.Dispose();
                GlobalFunctions.BufBmp3 = null;
            }
            if (GlobalFunctions.BufBmp4 != null)
            {
                GlobalFunctions.BufBmp4.Dispose();
                GlobalFunctions.BufBmp4 = null;
            }
        }

		public void OnResize(System.EventArgs e)
		{
			return;
		}

		private void CopyData(Control SrcCtrl, Control AlphaCtrl)
		{			
			Size sz = new Size(SrcCtrl.Width, SrcCtrl.Height);
			AlphaCtrl.Name = SrcCtrl.Name;
			AlphaCtrl.Location = new Point(SrcCtrl.Location.X, SrcCtrl.Location.Y);
			AlphaCtrl.Size = new Size (sz.Width, sz.Height);
			return;
		}

		public void OnLoad(System.EventArgs e)
		{
			// dont need these now...
			return;
		}

		public void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {           
            _backBuffer = GlobalFunctions.AlphaBmp;

            // Without a back buffer the form is only cleared to its back color, and no children
            // are drawn.
            if (_backBuffer == null)
				e.Graphics.Clear(_afm.BackColor);
			else
			{
                using (Graphics g = Graphics.FromImage(_backBuffer))
                {
                    BkBr = GlobalFunctions.GetBrush(_afm.BackColor);

                    g.FillRectangle(BkBr, e.ClipRectangle);                    
                    // Saved so the clip set for each child can be undone after the loop.
                    Region originalClip = new Region(Rectangle.Ceiling(g.ClipBounds));
                    // Walks from the last index down, so lower indexes paint over higher ones.
                    for (int i = _afm.ICtrls.Length - 1; i >= 0; i--)
                    {
                        ITemplate ctrl = _afm.ICtrls[i];
                        if (ctrl == null)
                        {
                            // may have been removed while we looped...
                            continue;
                        }

                        // ICtrls and FormControls are read by the same index. For a paint
                        // rectangle (0,0,100,50) and bounds (80,40,60,60), the clip is
                        // (80,40,20,10); a child outside the rectangle gives an empty clip and is
                        // skipped.
                        clipRect = Rectangle.Intersect(e.ClipRectangle, _afm.FormControls[i].Bounds);
                        if (clipRect.IsEmpty)
                            continue;

                        g.Clip = new Region(clipRect);
                        if (ctrl.Visible)
                            ctrl.DrawInternal(g);
                    }

                    g.Clip = originalClip;
                }
				// Source and destination are the same rectangle, so the buffer is laid out in form
				// coordinates.
				e.Graphics.DrawImage(_backBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);			}
		}
	}
}
