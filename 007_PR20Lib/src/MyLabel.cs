/*
 * A dark-blue user control that draws its own text in its paint handler. It draws either one
 * string centred, or two strings either stacked in the middle or placed in the left and right
 * halves.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PR20_Lib
{
    public class MyLabel : UserControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose( disposing );
        }

        #region

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkBlue;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MyLabel";
            this.Size = new System.Drawing.Size(410, 33);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MyLabel_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        private string m_Str1 = "";
        private string m_Str2 = "";

        /// <summary>
        /// Text sizes are measured again on every paint with the current font, so a font or text
        /// change needs no extra step.
        /// </summary>
        SizeF sz1 = SizeF.Empty;
        SizeF sz2 = SizeF.Empty;

        Brush br = null;

        private bool m_IsVert = false;
        /// <summary>
        /// Set by whichever SetString overload was last used; it chooses the one-string or
        /// two-string layout.
        /// </summary>
        private bool DblStr = false;

        public MyLabel()
        {
            InitializeComponent();
        }

        private void MyLabel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            sz1 = g.MeasureString(m_Str1, Font);
            if (DblStr)
                sz2 = g.MeasureString(m_Str2, Font);

            br = new SolidBrush(ForeColor);

            int x = 0, y = 0;
            int h = Height;
            int w = Width;

            if (DblStr)
            {
                // Both strings are centred horizontally; the first ends at mid-height and the
                // second at the bottom. With Height 33 and a text height of 13, y is 3 for the
                // first and 20 for the second.
                if (m_IsVert)
                {
                    w = Width / 2;
                    h = Height;

                    x = w - (int)sz1.Width / 2;
                    y = h / 2 - (int)sz1.Height;
                    g.DrawString(m_Str1, Font, br, x, y);

                    x = w - (int)sz2.Width / 2;
                    y = h - (int)sz2.Height;
                    g.DrawString(m_Str2, Font, br, x, y);
                }
                else
                {
                    w = Width / 2;
                    h = Height;

                    x = w / 2 - (int)sz1.Width / 2;
                    y = (h - (int)sz1.Height) / 2;
                    g.DrawString(m_Str1, Font, br, x, y);

                    // A second string wider than its half is drawn into the right-half rectangle,
                    // where DrawString wraps it.
                    if (sz2.Width < w)
                    {
                        x = w + w / 2 - (int)sz2.Width / 2;
                        g.DrawString(m_Str2, Font, br, x, y);
                    }
                    else
                    {
                        g.DrawString(m_Str2, Font, br, new Rectangle(w, 0, w, Height));
                    }
                }
            }
            else
            {
                w = Width / 2;
                x = w - (int)sz1.Width / 2;
                y = (h - (int)sz1.Height) / 2;
                g.DrawString(m_Str1, Font, br, x, y);
            }
        }

        /// <summary>
        /// This only affects the two-string layout; each setter calls Invalidate so the change is
        /// repainted.
        /// </summary>
        public void SetVerticle(bool flg)
        {
            m_IsVert = flg;
            Invalidate();
        }

        public void SetString(string Str)
        {
            DblStr = false;

            m_Str1 = Str;
            Invalidate();
        }

        public void SetString(string Str1, string Str2)
        {
            DblStr = true;

            m_Str1 = Str1;
            m_Str2 = Str2;
            Invalidate();
        }
    }
}
