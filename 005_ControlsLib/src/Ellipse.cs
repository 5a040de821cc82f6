using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ControlsLib
{
    public class Ellipse : BcDrawingBase
	{
		private System.ComponentModel.IContainer components = null;

		public Ellipse()
		{
			InitializeComponent();
		}

		public bool Circle
		{
			get { return m_Circle; } 
			set  {
				m_Circle = value;
				// Width is matched to Height only when Circle is set. Later resizes do not keep
				// the two equal.
				if (m_Circle) Width = Height;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
            // The ellipse is drawn here only when fill animation is off.
            if (!Animation.EnableFill) DrawEllipse(pe.Graphics);
			base.OnPaint(pe);
		}

        public override void Draw(Graphics gx)
        {
            if(!Animation.EnableFill) DrawEllipse(gx);
            base.Draw(gx);
        }

		void DrawEllipse(Graphics g) 
		{
			// Fill goes first so the outline lies on top. A transparent colour skips that part.
			if (FillColor != Color.Transparent) 
			{
                m_BackBrush = GlobalFunctions.GetBrush(FillColor);
                g.FillEllipse(m_BackBrush, m_DrawRect);
			}
			if (ForeColor != Color.Transparent) 
			{
                m_BasePen = GlobalFunctions.GetPen(ForeColor, LineWidth,LineStyle);
				g.DrawEllipse(m_BasePen, m_DrawRect);
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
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
