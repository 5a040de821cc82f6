using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Bevel frame of a Widget: one or two pixels of border in the given BevelStyle.
    /// </summary>
    public class Bevel
    {
        private BevelStyle m_Style;

        /// <summary>
        /// The two flags are taken as Widget passes them (false, false); nothing in the code
        /// tells what they select, so they change nothing here.
        /// </summary>
        public Bevel(BevelStyle Style, bool Flag1, bool Flag2)
        {
            m_Style = Style;
        }

        /// <summary>
        /// Width of the frame in pixels: 0 for None, 1 for the one-line styles, 2 for the others.
        /// </summary>
        public int GetMargin()
        {
            switch (m_Style)
            {
                case BevelStyle.None:
                    return 0;
                case BevelStyle.Flat:
                case BevelStyle.Single:
                case BevelStyle.Raised:
                case BevelStyle.Lowered:
                    return 1;
                default:
                    return 2;
            }
        }

        public void Draw(Graphics g, Rectangle Rc)
        {
            // Rc is inclusive of its right and bottom edge (Widget passes Size - 1).
            Rectangle R = new Rectangle(Rc.X, Rc.Y, Rc.Width + 1, Rc.Height + 1);
            switch (m_Style)
            {
                case BevelStyle.Flat: ControlPaint.DrawBorder3D(g, R, Border3DStyle.Flat); break;
                case BevelStyle.Single: ControlPaint.DrawBorder(g, R, Color.Black, ButtonBorderStyle.Solid); break;
                case BevelStyle.Double:
                    ControlPaint.DrawBorder(g, R, Color.Black, ButtonBorderStyle.Solid);
                    R.Inflate(-1, -1);
                    ControlPaint.DrawBorder(g, R, Color.Black, ButtonBorderStyle.Solid);
                    break;
                case BevelStyle.Raised: ControlPaint.DrawBorder3D(g, R, Border3DStyle.RaisedInner); break;
                case BevelStyle.Lowered: ControlPaint.DrawBorder3D(g, R, Border3DStyle.SunkenOuter); break;
                case BevelStyle.DoubleRaised: ControlPaint.DrawBorder3D(g, R, Border3DStyle.Raised); break;
                case BevelStyle.DoubleLowered: ControlPaint.DrawBorder3D(g, R, Border3DStyle.Sunken); break;
                case BevelStyle.FrameRaised: ControlPaint.DrawBorder3D(g, R, Border3DStyle.Bump); break;
                case BevelStyle.FrameLowered: ControlPaint.DrawBorder3D(g, R, Border3DStyle.Etched); break;
            }
        }
    }
}
