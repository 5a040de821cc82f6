using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Filled and outlined polygon. Points are in control coordinates.
    /// </summary>
    public class Polygon : BcDrawingBase
    {
        private List<Point> m_Points = new List<Point>();

        public List<Point> Points
        {
            get { return m_Points; }
            set { m_Points = value; }
        }

        /// <summary>
        /// The points as an array; with Absolute they are moved to the parent's coordinates
        /// (Location), as m_DrawRect is.
        /// </summary>
        public Point[] GetPointArray(bool Absolute)
        {
            Point[] Pts = m_Points.ToArray();
            if (Absolute)
                for (int i = 0; i < Pts.Length; i++)
                    Pts[i].Offset(Location.X, Location.Y);
            return Pts;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (!Animation.EnableFill) DrawPolygon(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            if (!Animation.EnableFill) DrawPolygon(gx);
            base.Draw(gx);
        }

        void DrawPolygon(Graphics g)
        {
            // A polygon needs three corners; fewer draw nothing.
            if (m_Points.Count < 3) return;
            Point[] Pts = GetPointArray(true);
            if (FillColor != Color.Transparent)
            {
                m_BackBrush = GlobalFunctions.GetBrush(FillColor);
                g.FillPolygon(m_BackBrush, Pts);
            }
            if (ForeColor != Color.Transparent)
            {
                m_BasePen = GlobalFunctions.GetPen(ForeColor, LineWidth, LineStyle);
                g.DrawPolygon(m_BasePen, Pts);
            }
        }
    }
}
