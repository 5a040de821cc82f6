using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using DataStore;
namespace ControlsLib
{
    public class LampBase : AnimateFontBase
    {
        private SolidBrush Key2Br;
        private System.Windows.Forms.BorderStyle m_BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        private bool m_Circle = false;
        /// <summary>
        /// This flag is read only by OnPaint; Draw ignores it.
        /// </summary>
        public bool m_DrawTextFlg = true;
        private System.ComponentModel.IContainer components = null;
        public LampBase()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// Band texts are appended after the base entries, in band order. UpdateStrings reads them
        /// back in that order.
        /// </summary>
        public override void InitStringList()
        {
            base.InitStringList();
            for (int i = 0; i < Bands.Count; i++)
                m_StringList.Add(Bands[i].Text);
        }
        /// <summary>
        /// StrLst must not hold more entries than Bands, since each index is used directly. Text is
        /// then taken from the current band before the base sees the list.
        /// </summary>
        public override void UpdateStrings(System.Collections.Generic.List<string> StrLst)
        {
            for (int i = 0; i < StrLst.Count; i++)
                Bands[i].Text = StrLst[i];
            Text = Bands[BandIdx].Text;
            base.UpdateStrings(StrLst);
        }
        /// <summary>
        /// 获取或设置按钮的外观效果,3d效果或者平面效果
        /// </summary>
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                m_BorderStyle = value;
                UpdateControl();
            }
        }
        /// <summary>
        /// 获取或设置是否以圆形显示
        /// </summary>
        public bool Circle
        {
            get { return m_Circle; }
            set
            {
                m_Circle = value;
                UpdateControl();
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawButtonFrame(pe.Graphics);
            if (m_DrawTextFlg) DrawText(pe.Graphics);
            base.OnPaint(pe);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
        /// <summary>
        /// AddEvent limits the Activated handler to one subscription, however often this is called.
        /// </summary>
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            if (AddEvent)
            {
                AddEvent = false;
                if (ParentIsFm())
                    ParentFm.OnActivated += new ScreenFm.ActivateDelegate(fm_OnActivated);
            }
        }
        void fm_OnActivated()
        {
            PageActivated = true;
        }
        Bitmap CircleBmp1 = null;
        Bitmap CircleBmp2 = null;
        bool AddEvent = true;
        bool PageActivated = false;
        /// <summary>
        /// For a round lamp, frame, text and picture are drawn first onto the shared RgnBmp rather
        /// than gx. They are then copied into BufBmp1 and masked with BufBmp2, so only the ellipse
        /// reaches gx. Each lamp touches only its own CtrlRect area of these shared bitmaps.
        /// </summary>
        public override void Draw(Graphics gx)
        {
            CircleBmp1 = GlobalFunctions.BufBmp1;
            CircleBmp2 = GlobalFunctions.BufBmp2;
            // One pixel smaller than CtrlRect so the ellipse's right and bottom edges stay inside
            // it. For example, a 40x40 lamp gives a 39x39 ellipse.
            Rectangle rcTmp1 = new Rectangle(CtrlRect.Left, CtrlRect.Top, CtrlRect.Width - 1, CtrlRect.Height - 1);
            Graphics g = gx;
            Graphics gTmpRgn = Graphics.FromImage(GlobalFunctions.RgnBmp as Image);
            Graphics gCircle1 = Graphics.FromImage(CircleBmp1 as Image);
            // Despite the name this is RGB(10,10,10). It must differ from CircleColor, or the two
            // keyed copies could not tell the corners from the ellipse.
            Color BlueColor = Color.FromArgb(10, 10, 10);
            Color CircleColor = Color.Blue;
            m_BackBrush = GlobalFunctions.GetBrush(BackColor);
            if (Circle)
            {
                gTmpRgn.FillRectangle(GlobalFunctions.GetBrush(BlueColor), CtrlRect);
                if (BackColor != Color.Transparent)
                    gTmpRgn.FillEllipse(m_BackBrush, rcTmp1);
                // The mask in BufBmp2 is rebuilt only on the first draw after the parent screen is
                // activated. A change of size or position reaches the mask at the next activation.
                if (PageActivated)
                {
                    PageActivated = false;
                    Graphics gCircle2 = Graphics.FromImage(CircleBmp2 as Image);
                    gCircle2.FillRectangle(GlobalFunctions.GetBrush(BlueColor), CtrlRect);
                    Key2Br = GlobalFunctions.GetBrush(CircleColor);
                    gCircle2.FillEllipse(Key2Br, rcTmp1);
                    gCircle2.Dispose();
                }
                g = gTmpRgn;
            }
            else
            {
                // A square lamp paints its background straight onto gx. This is skipped while a
                // GIF frame is drawn or the back color is transparent.
                if (!IsDrawingGif && BackColor != Color.Transparent)
                    g.FillRectangle(m_BackBrush, CtrlRect);
            }

            base.Draw(g);//画底图

            if (BorderStyle != BorderStyle.None)
                DrawButtonFrame(g);

            // Text is skipped while the current band animates more than one frame, unless the lamp
            // is in error and must show the error text. Count is tested first because BandIdx is
            // used as an index.
            if ((Bands.Count > 0 && Bands[BandIdx].FrameCnt <= 1) || IsError)
                DrawText(g);
            if (Circle)
            {
                gCircle1.DrawImage(GlobalFunctions.RgnBmp as Image, CtrlRect, CtrlRect, GraphicsUnit.Pixel);
                // BufBmp2 holds BlueColor outside the ellipse and CircleColor inside. Copying it
                // keyed on CircleColor marks the corners of BufBmp1. The copy to gx keyed on
                // BlueColor then drops those corners.
                BitmapCtrl.DrawTransparentImage(CircleBmp2, CtrlRect, CtrlRect, gCircle1, CircleColor);
                BitmapCtrl.DrawTransparentImage(CircleBmp1, CtrlRect, CtrlRect, gx, BlueColor);
            }
            // The Graphics objects are made anew on every call and disposed here. The fields are
            // cleared so the lamp holds no reference to the shared bitmaps between draws.
            gCircle1.Dispose();
            gTmpRgn.Dispose();

            CircleBmp1 = null;
            CircleBmp2 = null;
        }

        public bool IsDoubleText = false;
        string m_Str1 = "", m_Str2 = "";
        Font m_SubFont = null;
        public void SetDoubleText(string Str1, string Str2)
        {
            IsDoubleText = true;
            m_Str1 = Str1;
            m_Str2 = Str2;

            Refresh();
        }
        /// <summary>
        /// The first line is centred in the upper half and moved down 3 px. The second line, in
        /// blue and one point smaller, is centred in the lower half and moved up 3 px. For example,
        /// height 40 gives halves of 20.
        /// </summary>
        public void DrawDoubleText(Graphics g, Rectangle Rect)
        {
            SizeF size1 = SizeF.Empty, size2 = SizeF.Empty;
            Brush brush1 = null, brush2 = null;
            if (size1 == SizeF.Empty)
            {
                size1 = g.MeasureString(m_Str1, this.Font);
                brush1 = new SolidBrush(ForeColor);
            }
            // The sub font is created on first use and kept, so later Font changes do not reach
            // it.
            if (m_SubFont == null)
                m_SubFont = GlobalFunctions.CreateGlobalFont(Font.Name, (int)Font.Size - 1, Font.Style);
            size2 = g.MeasureString(m_Str2, m_SubFont);
            brush2 = new SolidBrush(Color.Blue);
            int x0 = Rect.Left, y0 = Rect.Top;
            int h1 = Rect.Height / 2;
            x0 = Rect.Left + (Rect.Width - (int)size1.Width) / 2;
            y0 = Rect.Top + (h1 - (int)size1.Height) / 2;
            g.DrawString(m_Str1, Font, brush1, x0, y0 + 3);
            x0 = Rect.Left + (Width - (int)size2.Width) / 2;
            y0 = Rect.Top + h1 + (h1 - (int)size2.Height) / 2;
            g.DrawString(m_Str2, m_SubFont, brush2, x0, y0 - 3);
            brush1.Dispose();
            brush2.Dispose();
        }
        /// <summary>
        /// In alpha mode text is placed by CtrlRect, otherwise by the client rectangle. While
        /// pushed it moves 1 px right and down. A transparent ForeColor draws no text.
        /// </summary>
        private void DrawText(Graphics g)
        {
            string text = Text;
            if (IsError)
                text = "Comm. Error";
            Rectangle cr = Rectangle.Empty;
            if (IsAlpha)
                cr = CtrlRect;
            else
                cr = base.ClientRectangle;
            if (Pushed)
                cr.Offset(1, 1);
            if (ForeColor != Color.Transparent)
            {
                if (IsDoubleText)
                    DrawDoubleText(g, cr);
                else
                    DrawLayoutText(g, TextAlign, cr);
            }

        }
        public int FrameType = 0;
        /// <summary>
        /// 画矩形框
        /// </summary>
        /// <param name="g"></param>
        public override void DrawButtonFrame(Graphics g)
        {
            if (g == null) return;
            int x = this.ClientRectangle.X;
            int y = this.ClientRectangle.Y;
            int right = this.ClientRectangle.Right;
            int bottom = this.ClientRectangle.Bottom;
            if (IsAlpha)
            {
                x = CtrlRect.X;
                y = CtrlRect.Y;
                right = CtrlRect.Right;
                bottom = CtrlRect.Bottom;
            }

            if (this.BorderStyle == System.Windows.Forms.BorderStyle.None) return;

            if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
            {
                if (Circle)
                    g.DrawEllipse(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x, y, Width - 1, Height - 1));
                else
                    g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x, y, Width - 1, Height - 1));
            }
            else
            {//3d
                if (Pushed)
                {
                    g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x, y, Width - 1, Height - 1));
                    g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x + 1, y + 1, Width - 2, Height - 2));
                    g.DrawLines(GlobalFunctions.GetPen(Color.White, 1f), new Point[]{new Point(right-1, y),new Point(right-1, bottom-1),new Point(x, bottom-1)});
                    g.DrawLines(GlobalFunctions.GetPen(SystemColors.ControlLight, 1f), new Point[]{new Point(right-2, y+1),new Point(right-2, bottom-2),new Point(x+1, bottom-2)});
                }
                else
                {
                    // FrameType 0 draws nested rectangles; any other value draws single lit and
                    // shaded lines.
                    if (FrameType == 0)
                    {
                        g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x, y, Width - 1, Height - 1));
                        g.DrawRectangle(GlobalFunctions.GetPen(SystemColors.ControlLight, 1f), new Rectangle(x + 1, y + 1, Width - 3, Height - 3));
                        g.DrawRectangle(GlobalFunctions.GetPen(Color.Gray, 1f), new Rectangle(x, y, Width - 2, Height - 2));
                    }
                    else
                    {

                        g.DrawLine(GlobalFunctions.GetPen(Color.LightGray, 1f), x, y, x + Width, y);//左上上水平
                        g.DrawLine(GlobalFunctions.GetPen(Color.LightGray, 1f), x, y, x, y + Height);//左上上垂直
                        g.DrawLine(GlobalFunctions.GetPen(Color.White, 1f), x + 1, y + 1, x + Width - 3, y + 1);
                        g.DrawLine(GlobalFunctions.GetPen(Color.White, 1f), x + 1, y + 1, x + 1, y + Height - 3);
                        //右下底垂直
                        g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1f), x + Width - 1, y, x + Width - 1, y + Height - 1);
                        //右下底水平
                        g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1f), x, y + Height - 1, x + Width - 1, y + Height - 1);
                        //右下 驾空
                        g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1f), x + Width - 2, y + 1, x + Width - 2, y + Height - 2);
                        g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1f), x + 1, y + Height - 2, x + Width - 2, y + Height - 2);

                    }
                }
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion
    }
}
