/*
 * A small WinForms control that blinks to show an alarm. With two bitmaps it swaps between them
 * once per second and repaints; with one bitmap it hides and shows itself once per second instead.
 * SetBmp picks the mode and image, and SetAlarm starts or stops the one-second timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PR20_Lib
{
    public class BmpCtrl : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components = null;
        private Bitmap[] Bmps= new Bitmap[2];
        private System.Windows.Forms.Timer timer1= null;
        /// <summary>
        /// 0 means swap between two images; 1 means blink one image by toggling visibility.
        /// </summary>
        private int Mode= 0;
        private Bitmap Bmp = null;
        /// <summary>
        /// Source rectangle spanning the whole current bitmap, set by SetBmp.
        /// </summary>
        private Rectangle rcBmp;

        public BmpCtrl()
        {
            InitializeComponent();
            this.Width = 35; this.Height = 35;
            timer1 = new System.Windows.Forms.Timer(components);
            timer1.Interval = 1000;
            timer1.Tick += new System.EventHandler(timer1_Tick);
            // Mode is still 0 here, so the control starts hidden with its timer stopped.
            this.SetAlarm(false);
        }
        
        public void SetBmp(Bitmap bmp1, Bitmap bmp2)
        {
            Mode = 0;
            Bmps[0] = bmp1;
            Bmps[1] = bmp2;
            Bmp = Bmps[0];
            rcBmp = new Rectangle(0, 0, Bmp.Width, Bmp.Height);

        }

        public void SetBmp(Bitmap bmp1)
        {
            Mode = 1;
            Bmps[0] = bmp1;
            Bmp = Bmps[0];
            rcBmp = new Rectangle(0, 0, Bmp.Width, Bmp.Height);
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (Mode == 0)
            {
                // Toggles by comparing references, so two identical-looking bitmaps still
                // alternate.
                if (Bmp == Bmps[0]) Bmp = Bmps[1];
                else Bmp = Bmps[0];
                this.Invalidate();
            }
            else
            {
                if (this.Visible) this.Hide();
                else this.Show();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Stretches the full bitmap onto the client area, for example into the default 35x35
            // pixels.
            pe.Graphics.DrawImage(Bmp, this.ClientRectangle ,rcBmp, GraphicsUnit.Pixel);
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public void SetAlarm(bool flg)
        {
            // In one-image mode, turning the alarm on leaves visibility to the timer, whose next
            // tick shows a hidden control.
            if (Mode == 0) this.Visible = flg;
            else
            {
                if (!flg) this.Visible = false;
            }
            timer1.Enabled = flg;
        }
    }
}
