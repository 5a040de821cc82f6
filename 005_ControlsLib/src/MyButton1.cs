using System;
using System.Windows.Forms;
using System.Drawing;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// A button that draws a filled triangle. IsUpBtn wins when both flags are set.
    /// </summary>
    public class MyButton1 : Button
    {
        Bitmap bmp;
        public bool IsUpBtn = false;
        public bool IsDnBtn = false;
        #region Local/Global Functions-----------
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (br != null)
                {
                    br.Dispose(); br = null; 
                }
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region New added function
        public MyButton1()
        {
            InitializeComponent();
        }
        #endregion
        #endregion
        protected override void OnPaint(PaintEventArgs pe)
        {
            // The arrow area is inset 2 pixels and is in client coordinates here.
            if (IsUpBtn || IsDnBtn) DrawArrow(pe.Graphics, IsUpBtn, new Rectangle(2, 2, ClientRectangle.Width - 4, ClientRectangle.Height - 4));
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            if (IsUpBtn || IsDnBtn) 
                DrawArrow(gx, IsUpBtn, new Rectangle(CtrlPos.X + 2, CtrlPos.Y + 2, ClientRectangle.Width - 4, ClientRectangle.Height - 4));
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        private void DrawArrow(Graphics g, bool IsUp, Rectangle rect)
        {
            m_BackBrush = GlobalFunctions.GetBrush(BackColor);
            g.FillRectangle(m_BackBrush, rect);
            int wi = rect.Width;
            int he = rect.Height;
            int x1 = rect.Left + wi / 4;
            int x2 = rect.Right - wi / 4;
            int y1 = rect.Top + he / 4;
            int y2 = rect.Bottom - he / 4;
            Point[] p;
            // For a 20 x 20 area at (2,2): x1 = 7, x2 = 17, y1 = 7, y2 = 17, and the apex is at x
            // 12. The down arrow points to y2, the up arrow to y1.
            Point[] p1 = { new Point(x1, y1), new Point(x2, y1), new Point(rect.Left + wi / 2, y2) };
            Point[] p2 = { new Point(x1, y2), new Point(x2, y2), new Point(rect.Left + wi / 2, y1) };
            if (!IsUp) p = p1;
            else p = p2;
            br = GlobalFunctions.GetBrush(Color.Black);
            g.FillPolygon(br, p);
        }
        System.Drawing.SolidBrush br;
    }
}
