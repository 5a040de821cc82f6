/*
 * Shows a 32 by 32 alarm icon that stays hidden until its bound value is non-zero, then alternates
 * between two embedded bitmaps each time DoBlink is called. The two bitmaps are static and shared
 * by every instance, and a static instance count lets the last Dispose free them.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace ControlsLib
{
    public class AlarmBlink : AlphaControl
    {
        private System.ComponentModel.IContainer components = null;
        private static Bitmap[] Bmps = new Bitmap[2];
        private static int Instances = 0;
        private int ImgIdx = 0;

        public AlarmBlink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The last instance's Dispose sets the array to null, so an instance created after
            // that rebuilds it here.
            if (Bmps == null)
                Bmps = new Bitmap[2];
            // Counted so that Dispose can tell when the final instance goes away.
            Instances++;
            if (Bmps[0] == null)
                Bmps[0] = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Alm1.bmp"));
            if (Bmps[1] == null)
                Bmps[1] = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Alm2.bmp"));
            Width = 32;
            Height = 32;
            Visible = false;
            TagBinding = "NumberofRealtimeAlarm";
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Draw(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            // Scales the whole current bitmap into the control rectangle, so either frame fills
            // the 32 by 32 area.
            gx.DrawImage(Bmps[ImgIdx], CtrlRect,
                            new Rectangle(0, 0, Bmps[ImgIdx].Width, Bmps[ImgIdx].Height),
                            GraphicsUnit.Pixel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                components = null;
                // The shared images are freed only when the last instance is disposed.
                if (--Instances == 0 && Bmps != null)
                {
                    Bmps[0].Dispose();
                    Bmps[0] = null;
                    Bmps[1].Dispose();
                    Bmps[1] = null;
                    Bmps = null;
                }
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
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        public override void UpdateBinding(object value)
        {
            // The value must be a boxed double, because any other boxed type throws
            // InvalidCastException on this cast; 0.0 hides the icon and anything else shows it.
            Visible = ((double)value != 0.0);
        }

        public void DoBlink()
        {
            // Hidden icons do not toggle, and the blink rate is set by whoever calls this method.
            if (Visible)
                Blink();
        }

        private void Blink()
        {
            if (ImgIdx == 0)
                ImgIdx = 1;
            else
                ImgIdx = 0;
            // Repaints at once so the newly selected frame appears, for example 0 then 1 then 0 on
            // three calls.
            Refresh();
        }
    }
}
