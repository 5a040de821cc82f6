using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NetToolKit;

namespace ControlsLib
{
    /// <summary>
    /// Level bar that fills a share of its area in proportion to Value between RangeLow and
    /// RangeHi, growing in Direction.
    /// </summary>
    public class BarBox : AnimateBase
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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

        #region Enumerations
        public enum Directs
        {
            Up = 0,
            Down = 1,
            Left = 2,
            Right = 3,
        };
        #endregion

        #region Private data

        private System.ComponentModel.IContainer components = null;

        private BorderStyle m_BorderStyle = BorderStyle.None;

        private Rectangle m_rcBkg = new Rectangle();
        private Rectangle m_rcBar = new Rectangle();

        private double m_RangeLo = -100;
        private double m_RangeHi = 100;
        private Directs _Direct = Directs.Up;
        private double m_Value = 0;

        private SolidBrush m_ForeBrush;
        #endregion

        #region Constructors

        public BarBox()
        {
            InitializeComponent();
            _IsBarBox = true;
            BackColor = Color.Lime;
            ForeColor = Color.Blue;
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs pe)
        {
            BarPaint(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            BarPaint(gx);
        }
        #endregion

        #region Implementation

        public void BarPaint(Graphics g)
        {
            // The bar area is reset on each paint, and DrawBorder then shrinks it inside the
            // frame.
            m_rcBkg = CtrlRect;
            m_rcBar = m_rcBkg;

            DrawBorder(g, m_rcBkg);
            DrawValue(g);
        }

        #endregion

        #region Properties

        public BorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                m_BorderStyle = value;
                UpdateControl();
            }
        }

        #region Tools

        private void DrawBorder(Graphics g, Rectangle rc)
        {
            if (BorderStyle == BorderStyle.Fixed3D) //凸起或立体
            {
                GlobalFunctions.Draw3DFrame(g, new Rectangle(rc.Left, rc.Top, rc.Width - 1, rc.Height - 1));
                // Fixed3D insets the bar 2 pixels per side; FixedSingle insets it 1 pixel.
                m_rcBar = new Rectangle(rc.Left + 2, rc.Top + 2, rc.Width - 4, rc.Height - 4);
            }
            else if (BorderStyle == BorderStyle.FixedSingle)
            {
                g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1), new Rectangle(rc.Left, rc.Top, rc.Width - 1, rc.Height - 1));
                m_rcBar = new Rectangle(rc.Left + 1, rc.Top + 1, rc.Width - 2, rc.Height - 2);
            }
            else
                m_rcBar = rc;
        }

        #endregion

        public double RangeLow
        {
            get
            {
                return m_RangeLo;
            }
            set
            {
                m_RangeLo = value;
                UpdateControl();
            }
        }

        public double RangeHi
        {
            get
            {
                return m_RangeHi;
            }
            set
            {
                m_RangeHi = value;
                UpdateControl();
            }
        }

        public Directs Direction
        {
            get
            {
                return _Direct;
            }
            set
            {
                if (_Direct != value)
                {
                    _Direct = value;
                    UpdateControl();
                }
            }
        }


        public double Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                if(m_Value!=value)
                {
                m_Value = value;

                // When both colors are opaque, the new value is drawn straight onto the parent
                // form without a full refresh. This is skipped while hidden, without a parent, or
                // while the band blinks. Transparent colors need Refresh so the background shows
                // through.
                m_DirectDraw = Back_Color != Color.Transparent && Fore_Color != Color.Transparent;
                if (m_DirectDraw)
                {
                    if (Visible && ParentFm != null)
                    {
                        Graphics g = ((Control)ParentFm).CreateGraphics();
                        if (BandIdx < Bands.Count && !Bands[BandIdx].Blink)
                            DrawValue(g);
                        g.Dispose();
                    }
                }
                else
                    Refresh();
                }
            }
        }

        public override void UpdateBinding(object value)
        {
            // The bound value must be a boxed double; unboxing any other type throws
            // InvalidCastException.
            Value = (double)value;
            base.UpdateBinding(value);
        }

        #region Tools

        private void DrawValue(Graphics g)
        {
            // Width is 0 until the first paint sets the bar area, so earlier direct draws do
            // nothing.
            if (m_rcBar.Width == 0) return;

            Rectangle rcBack, rcFore;
            int iLoc = Locate(Value);

            if (Direction == BarBox.Directs.Up || Direction == BarBox.Directs.Down)
            {
                //BackColor
                int len = iLoc - 1;
                if (len < 0) len = 0;
                int len1 = m_rcBar.Height - len;

                rcBack = new Rectangle(m_rcBar.Left,
                                       m_rcBar.Top,
                                       m_rcBar.Width,
                                       Direction == Directs.Up ? len : len1);
                rcFore = new Rectangle(m_rcBar.Left,
                                      Direction == Directs.Up ? m_rcBar.Top + iLoc - 1 : rcBack.Bottom,
                                      m_rcBar.Width,
                                      Direction == Directs.Up ? len1 : len);

                // At or above RangeHi, iLoc is 0, so fore would start one pixel above the bar; it
                // is clamped back inside.
                if (rcFore.Top <= m_rcBar.Top)
                    rcFore.Y = m_rcBar.Top;
                if (rcFore.Height > m_rcBar.Height)
                    rcFore.Height = m_rcBar.Height;
            }
            else
            {
                // For Right, Value 50 in a 100-pixel bar gives 75 pixels of fore from the left
                // edge.
                int iVal = iLoc;
                int iLoc2 = m_rcBar.Width - iVal;

                rcFore = new Rectangle(m_rcBar.Left,
                                       m_rcBar.Top,
                                       Direction == Directs.Right ? iVal : iLoc2,
                                       m_rcBar.Height);
                rcBack = new Rectangle(Direction == Directs.Right ? m_rcBar.Left + iVal : m_rcBar.Left + iLoc2,
                                       m_rcBar.Top,
                                       Direction == Directs.Right ? iLoc2 : iVal,
                                       m_rcBar.Height);
            }

            // Down and Left build their parts mirrored and then swap, so fore grows from the top
            // or the right.
            if (Direction == Directs.Down || Direction == Directs.Left)
            {
                Rectangle rcTemp = rcFore;
                rcFore = rcBack;
                rcBack = rcTemp;
            }

            Color back = BackColor;
            m_BackBrush = GlobalFunctions.GetBrush(back);
            if (back != Color.Transparent)
                g.FillRectangle(m_BackBrush, rcBack);

            m_ForeBrush = GlobalFunctions.GetBrush(ForeColor);
            if (ForeColor != Color.Transparent)
                g.FillRectangle(m_ForeBrush, rcFore);
        }

        /// <summary>
        /// Returns the level's offset from the bar's top or left edge. Vertical bars invert because
        /// screen y grows downward. When RangeLow equals RangeHi, the first two tests always match,
        /// so the division is never reached.
        /// </summary>
        private int Locate(double Value)
        {
            int Loc = 0;
            double Lo = m_RangeLo;
            double Hi = m_RangeHi;

            if (_Direct == Directs.Up || _Direct == Directs.Down)
            {
                if (Value >= Hi)
                    Loc = m_rcBar.Top;
                else if (Value <= Lo)
                    Loc = m_rcBar.Bottom + 1;
                else
                Loc = (int)(m_rcBar.Top + m_rcBar.Height * (1 - (Value - Lo) / (Hi - Lo)));

                Loc = Loc - m_rcBar.Top;
            }
            else
            {
                if (Value >= Hi)
                    Loc = m_rcBar.Right;
                else if (Value <= Lo)
                    Loc = m_rcBar.Left;
                else
                    Loc = (int)(m_rcBar.Left + m_rcBar.Width * (Value - Lo) / (Hi - Lo));

                Loc = Loc - m_rcBar.Left;
            }

            return Loc;
        }

        #endregion
        #endregion
    }
}
