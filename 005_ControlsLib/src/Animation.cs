using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.WindowsCE.Forms;
using NetToolKit;
using DataStore;
using SymbolFactoryDotNet.External;

namespace ControlsLib
{
    /// <summary>
    /// Maps a tag value onto position, size and fill level. The tag is first clamped to From..To.
    /// From and To must differ, because the rates divide by To - From.
    /// </summary>
    public class Animation
    {
        #region Screen animation	
        // 2009.05.19: EnableMove independent from EnableSize
        // 2009.05.19: MoveTo changed to StartPos & EndPos
        // 2009.05.20: add member value "From" "To" to check base from  Data
        System.Drawing.Bitmap _TmpBmp = null;
        System.Drawing.Bitmap _fillbmp = null;
        SolidBrush KeyBr;
        SolidBrush FillBr;
        Color KeyColor = NetToolKit.GlobalFunctions.TransparentKeyColor;
        #region Movement
        bool m_EnableMove = false;
        Point m_StPos = new Point();
        Point m_EndPos = new Point();
        // indicate the from and to value corresponding to StartPos & EndPos
        double m_From = 0;
        double m_To = 100;

        public Animation() { }
        public Animation(bool movement, Point PtFrm, Point PtTo, double TagFrm, double TagTo)
        {
            m_EnableMove = movement;
            m_StPos = PtFrm;
            m_EndPos = PtTo;
            m_From = TagFrm;
            m_To = TagTo;
        }

        /// <summary>
        /// Builds the fill template only when EnableFill is set. Call it again after enabling fill
        /// or resizing, because UpdateFill draws from these bitmaps. _TmpBmp holds the shape in
        /// FillColor on the transparent key colour; _fillbmp is the working copy for each paint.
        /// </summary>
        public void OnResize(System.Windows.Forms.Control SrcCtrl)
        {
            if (!this.EnableFill) return;
            if (this._TmpBmp != null) this._TmpBmp.Dispose();
            this._TmpBmp = new System.Drawing.Bitmap(SrcCtrl.Width, SrcCtrl.Height);
            if (this._fillbmp != null) this._fillbmp.Dispose();
            this._fillbmp = new System.Drawing.Bitmap(SrcCtrl.Width, SrcCtrl.Height);
            Graphics g = Graphics.FromImage(this._TmpBmp);
            this.KeyBr = GlobalFunctions.GetBrush(KeyColor);
            g.FillRectangle(KeyBr, SrcCtrl.ClientRectangle);
            // SrcCtrl must be a BcDrawingBase, because its FillColor is read without a check.
            BcDrawingBase dbase = SrcCtrl as BcDrawingBase;
            Rect rect = SrcCtrl as Rect;
            Ellipse ellip = SrcCtrl as Ellipse;
            Polygon polygon = SrcCtrl as Polygon;
            FillBr = GlobalFunctions.GetBrush(dbase.FillColor);
            // The ellipse is inset 1 px on each side, 2 px smaller overall. Any other control, or
            // a polygon with no points, leaves only the key colour, so nothing shows as filled.
            if (rect != null)
                g.FillRectangle(FillBr, rect.ClientRectangle);
            else if (ellip != null)
                g.FillEllipse(FillBr, 1, 1, ellip.m_DrawRect.Width - 2, ellip.m_DrawRect.Height - 2);
            else if (polygon != null)
            {
                if (polygon.Points.Count > 0)
                    g.FillPolygon(this.FillBr, polygon.GetPointArray(false));
            }
            g.Dispose();
        }

        public bool EnableMove
        {
            set { m_EnableMove = value; }
            get { return m_EnableMove; }
        }

        public Point StartPosition
        {
            set { m_StPos = value; }
            get { return m_StPos; }
        }

        public Point EndPosition
        {
            set { m_EndPos = value; }
            get { return m_EndPos; }
        }

        public double From
        {
            set { m_From = value; }
            get { return m_From; }
        }

        public double To
        {
            set { m_To = value; }
            get { return m_To; }
        }
        #endregion
        #region Size
        bool m_EnableSize = false;
        Size m_StartSize = new Size(10, 10);
        Size m_EndSize = new Size(100, 100);

        public bool EnableSize
        {
            set { m_EnableSize = value; }
            get { return m_EnableSize; }
        }

        public Size StartSize
        {
            set { m_StartSize = value; }
            get { return m_StartSize; }
        }
        public MySize Start_Size
        {
            set { m_StartSize = new Size(value.Width, value.Height); }
            get { return new MySize(m_StartSize.Width, m_StartSize.Height); }
        }

        public Size EndSize
        {
            set { m_EndSize = value; }
            get { return m_EndSize; }
        }
        public MySize End_Size
        {
            set { m_EndSize = new Size(value.Width, value.Height); }
            get { return new MySize(m_EndSize.Width, m_EndSize.Height); }
        }
        #endregion
        #region Fill
        bool m_EnableFill = false;
        int m_StartFill = 0;
        int m_EndFill = 100;

        public bool EnableFill
        {
            set { m_EnableFill = value; }
            get { return m_EnableFill; }
        }

        public int StartFill
        {
            set { m_StartFill = value; }
            get { return m_StartFill; }
        }

        public int EndFill
        {
            set { m_EndFill = value; }
            get { return m_EndFill; }
        }
        #endregion
        #region Method
        public void UpdateMovement(AlphaControl Ctrl, double TagValue)
        {
            if (!EnableMove) return;
            System.Drawing.Point src, dst;
            src = StartPosition;
            dst = EndPosition;

            if (TagValue < From) TagValue = From;
            else if (TagValue > To) TagValue = To;

            double rX, rY;
            rX = 0;
            rY = 0;
            // Example: start (0,0), end (100,50), From 0, To 100 and tag 40 give rates 1 and 0.5,
            // so the location is (40,20). The int cast truncates toward zero.
            rX = (double)(dst.X - src.X) / (double)(To - From);
            rY = (double)(dst.Y - src.Y) / (double)(To - From);

            int X, Y;
            X = src.X + (int)(rX * (TagValue - From));
            Y = src.Y + (int)(rY * (TagValue - From));
            Ctrl.Location = new Point(X, Y);
        }

        /// <summary>
        /// Same interpolation as UpdateMovement, applied to width and height.
        /// </summary>
        public void UpdateSize(AlphaControl Ctrl, double TagValue)
        {
            if (!EnableSize) return;
            Size src, dst;
            src = StartSize;
            dst = EndSize;

            if (TagValue < From) TagValue = From; else if (TagValue > To) TagValue = To;

            double rW, rH;
            rW = 0;
            rH = 0;
            rW = (double)(dst.Width - src.Width) / (double)(To - From);
            rH = (double)(dst.Height - src.Height) / (double)(To - From);

            int W, H;
            W = src.Width + (int)(rW * (TagValue - From));
            H = src.Height + (int)(rH * (TagValue - From));
            Ctrl.Size = new Size(W, H);
        }

        public void UpdateFill(BcBase Ctrl, Graphics g, double TagValue)
        {
            if (!EnableFill) return;

            if (TagValue < From) TagValue = From; else if (TagValue > To) TagValue = To;
            // This is the fraction of the height cleared from the top, so the fill rises from the
            // bottom. Example: StartFill 0, EndFill 100, From 0, To 100 and tag 25 give 1 - 0 -
            // 0.25 × 1 = 0.75. The top 75% is cleared and the bottom 25% shows.
            double ClearRatio = 1 - ((double)StartFill / 100.0) - (double)(TagValue - (double)From) / (double)((double)To - (double)From) * ((double)(EndFill - StartFill) / 100.0);
            Rectangle ClearRect = new Rectangle(0, 0, this._fillbmp.Width, (int)(this._fillbmp.Height * ClearRatio));
            Graphics CdrBmpG = Graphics.FromImage((Image)this._fillbmp);
            // The template is copied in fresh on every call, because the previous call's clearing
            // is still in _fillbmp.
            CdrBmpG.DrawImage(this._TmpBmp, 0, 0);
            this.KeyBr = GlobalFunctions.GetBrush(KeyColor);
            CdrBmpG.FillRectangle(KeyBr, ClearRect);
            CdrBmpG.Dispose();
            // Key colour pixels come out transparent, leaving only the filled part.
            NetToolKit.GlobalFunctions.DrawTransparentImage(_fillbmp, Ctrl.Bounds, g, KeyColor);
        }
        #endregion
        #endregion
    }
}
