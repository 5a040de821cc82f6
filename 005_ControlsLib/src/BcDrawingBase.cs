using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// Base drawing shape with line width, line style and fill colour, able to paint a cached
	/// scaled image.
	/// </summary>
	public class BcDrawingBase : AnimateBase
	{
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not from a finaliser.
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

        public float MaxLineWidth = 20f;
        public float m_LineWidth = 1f;
        private MyDashStyle m_LineStyle = MyDashStyle.Solid;

        private Color m_FillColor = Color.Transparent;

        public bool InitPosRatio = true;

        private XYRatio[] m_PRs = null;

        internal bool m_Circle = false;
        internal bool m_Square = false;

        public BcDrawingBase()
		{
			InitializeComponent();
			_IsDrawingBase = true;
            this.Visible = true;
		}
		public float LineWidth
		{
            get
            {
                return m_LineWidth;
            }
            set
            {
                // Zero is ignored and widths above MaxLineWidth are capped. The drawing rectangle
                // depends on the width, so it is recomputed, but only once ParentFm is set.
                if (value == 0f) return;
                if (value > MaxLineWidth) value = MaxLineWidth;
                m_LineWidth = value;

                if (ParentFm != null)
                {
                    m_DrawRect = GetDrawRect();
                    ParentFm.Refresh();
                }
            }//End Set
		}
		public MyDashStyle LineStyle
		{
			get
			{
				return m_LineStyle;
			}
			set
			{
				m_LineStyle = value;
				Invalidate();
			}
		}

		public Color FillColor
		{
			get
			{
				return m_FillColor;
			}
			set
			{
				// Only a real change triggers the animation resize and the repaint.
				if (m_FillColor != value)
				{
					m_FillColor = value;

                    this.Animation.OnResize(this);
                    Refresh();
				}
			}
		}

        private int OldW = 0;
        private int OldH = 0;        
        internal Rectangle m_DrawRect = new Rectangle();

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The cached bitmap is drawn only when scaled and no fill, size or blinking band would
            // change its look. It goes first so base painting lands over it.
            if (m_Bmp != null && _IsScale)
            {
                if (!this.Animation.EnableFill && !this.Animation.EnableSize
                    && Bands.Count <= 1 && !Bands[0].Blink)
                    pe.Graphics.DrawImage(m_Bmp, 0, 0);
            }
            base.OnPaint(pe);
        }

        public XYRatio[] PRs
        {
            get
            {
                return m_PRs;
            }
            set
            {
                m_PRs = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            m_DrawRect = GetDrawRect();
            base.OnResize(e);           
        }
        /// <summary>
        /// A moved shape (Animation's movement) is drawn at its new place.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            m_DrawRect = GetDrawRect();
            base.OnLocationChanged(e);
            Refresh();
        }
        private Rectangle GetDrawRect()
        {
            // Inset by half the line width so a stroke centred on the outline stays inside. The
            // extra 1 keeps the right and bottom pixels in. E.g. Width 100 with LineWidth 5 gives
            // an inset of 2 and a width of 95. The position comes from Location, so the rectangle
            // is in parent coordinates.
            int loc = (int)LineWidth / 2;
            int wd = Width - 1 - 2 * loc;
            int ht = Height - 1 - 2 * loc;
            Rectangle rt = new Rectangle(Location.X + loc,
                  Location.Y + loc, wd, ht);
            return rt;
        }
        public enum MyDashStyle
        {
            Solid,
            Dash
        }
        private string m_ResourceName = "";
        public string ResourceName
        {
            get { return m_ResourceName; }
            set { m_ResourceName = value; }
        }
        internal Bitmap m_Bmp = null;
        
    }
}
