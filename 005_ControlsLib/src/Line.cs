using System;
using System.Drawing;
using NetToolKit;
using System.Windows.Forms;
using System.ComponentModel;
namespace ControlsLib
{
    /// <summary>
    /// A line between two points that is rescaled when the control resizes.
    /// </summary>
    public class Line : BcDrawingBase
    {
        // Line Location P1
        private Point m_P1;
        // Line Location P2
        private Point m_P2;
        /// <summary>
        /// Minimum distance in pixels kept between each end point and the control edges on resize.
        /// </summary>
        private int m_D = 5;
        private Directs m_Direct = Directs.Any;
        private System.ComponentModel.IContainer components = null;
        public Line()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Line第一個點屬性。
        /// </summary>
        public Point _Point1
        {
            set
            {
                m_P1 = value;
            }
            get
            {
                return m_P1;
            }
        }
        /// <summary>
        /// Line第二個點屬性。
        /// </summary>
        public Point _Point2
        {
            set
            {
                m_P2 = value;
            }
            get
            {
                return m_P2;
            }
        }
        /// <summary>
        /// Given in parent form coordinates and converted through screen coordinates to the client
        /// coordinates held in _Point1. Without ParentFm, a set is ignored and get returns (0,0).
        /// </summary>
        public Point Point1
        {
            set
            {
                if (ParentFm != null)
                    _Point1 = this.PointToClient(ParentFm.PointToScreen(value));
            }
            get
            {
                if (ParentFm != null)
                    return ParentFm.PointToClient(this.PointToScreen(_Point1));
                else
                    return new Point(0, 0);
            }
        }
        public Point Point2
        {
            set
            {
                if (ParentFm != null)
                    _Point2 = this.PointToClient(ParentFm.PointToScreen(value));
            }
            get
            {
                if (ParentFm != null)
                    return ParentFm.PointToClient(this.PointToScreen(_Point2));
                else
                    return new Point(0, 0);
            }
        }
        public int D
        {
            set { m_D = value; }
            get { return m_D; }
        }
        /// <summary> 取得或設定方向性質。 </summary>
        public Directs Direction
        {
            set
            {
                m_Direct = value;
                Invalidate();
            }
            get
            {
                return this.m_Direct;
            }
        }
        public enum Directs
        {
            Any = 0,
            Horizontal = 1,
            Vertical = 2
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            DrawLine(gx);
        }
        public void DrawLine(Graphics g)
        {
            m_BasePen = GlobalFunctions.GetPen(ForeColor, LineWidth, LineStyle);
            // The Graphics uses the coordinates Location is measured in, so client points are
            // shifted by Location.
            Point p1 = new Point(this.Location.X + this._Point1.X, this.Location.Y + this._Point1.Y);
            Point p2 = new Point(this.Location.X + this._Point2.X, this.Location.Y + this._Point2.Y);
            if (ForeColor != Color.Transparent) g.DrawLine(m_BasePen, p1.X, p1.Y, p2.X, p2.Y);
        }
        /// <summary>
        /// Stores each end point as a fraction of the current size; for example, (20,10) in 100×50
        /// gives 0.2 and 0.2. Width and Height must be nonzero.
        /// </summary>
        public void GetPRs()
        {
            PRs = new XYRatio[2];
            Point[] ps = { this._Point1, this._Point2 };
            for (int i = 0; i < PRs.Length; i++)
            {
                PRs[i] = new XYRatio();
                PRs[i].rX = (double)ps[i].X / (double)Width;
                PRs[i].rY = (double)ps[i].Y / (double)Height;
            }
        }
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            // Ratios are taken once, while InitPosRatio is set. Later resizes scale from them
            // rather than from the moved points, so rounding does not build up.
            if (this.InitPosRatio)
            {
                this.InitPosRatio = false;
                GetPRs();
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero size would collapse both points to the edge, so it is skipped.
            if (Width != 0 && Height != 0 && PRs != null)
            {
                SetPoints();
                Refresh();
            }
        }
        private void SetPoints()
        {
            if (PRs == null) return;
            Point[] ps = { this._Point1, this._Point2 };
            for (int i = 0; i < PRs.Length; i++)
            {
                int X = (int)(Width * PRs[i].rX);
                int Y = (int)(Height * PRs[i].rY);
                if (i == 0)
                {
                    // P1 is kept at least D from the left and top, and P2 at least D from the
                    // right and bottom. Example: width 30, rX 0.9 and D 5 give X 27, which leaves
                    // 3, so X becomes 25.
                    if (X < m_D) X = m_D;
                    if (Y < m_D) Y = m_D;
                }
                else
                {
                    if (Width - X < m_D) X = Width - m_D;
                    if (Height - Y < m_D) Y = Height - m_D;
                }
                ps[i] = new Point(X, Y);
            }
            _Point1 = ps[0];
            _Point2 = ps[1];
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
