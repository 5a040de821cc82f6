using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// Arc control that draws ArcBase's outline from both paint paths.
	/// </summary>
	public class Arc : ArcBase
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
  
        private System.ComponentModel.IContainer components = null;

        public Arc()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }


        protected override void OnPaint(PaintEventArgs pe)
		{
            // The arc is drawn before base.OnPaint, so anything drawn by Paint handlers lands on
            // top.
            DrawArc(pe.Graphics, m_DrawRect, StartAngle, SweepAngle);
            base.OnPaint(pe);
        }

        //This function is for GIF form another thread to draw graphics
        public override void Draw(Graphics gx)
        {
            DrawArc(gx, m_DrawRect, StartAngle, SweepAngle);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
	}
}
