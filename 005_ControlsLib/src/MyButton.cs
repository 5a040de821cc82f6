using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Push button with optional auto-repeat, drag reporting, up/down arrow face and two frame
    /// styles.
    /// </summary>
    public class MyButton : BcGeneral
    {
        #region 宣告一個共用的事件

        /// <summary>
        /// Receives the mouse movement in screen pixels since the previous timer tick, not since
        /// the press.
        /// </summary>
        public delegate void DragDelegate(int x, int y);
        public event DragDelegate OnDrag;
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
                if ( sf != null )
                {
                    sf.Dispose();
                    sf = null;
                }
                if ( timer1 != null )
                {
                    timer1.Dispose();
                    timer1 = null;
                }
            }
            base.Dispose(disposing);
        }

        private bool m_Clickable = true;
        private bool m_hasFocus = false;
        private bool m_AutoFire = false;
        private bool m_Pushed = false;

        public MyButton()
        {
            //有焦點的
            //可點的
            //可自動觸發
        	InitialClass(true, true, false);
        }

        private void InitialClass(bool hasFocus, bool clickable, bool AutoFire)
        {
            InitializeComponent();

            this.BackColor = SystemColors.Control;

            sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            m_Clickable = clickable;
            m_hasFocus = hasFocus;
             m_AutoFire = AutoFire;

            timer1 = new System.Windows.Forms.Timer();
            // At 100 ms, auto-fire and drag reports run up to ten times per second while the
            // button is held.
            timer1.Interval = 100;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Enabled = false;
        }

        //建構子
        //要求焦點
        //可被觸發
        //可自動觸發
        public MyButton(bool hasFocus, bool clickable, bool AutoFire)
        {
            InitialClass(hasFocus, clickable, AutoFire);
        }

        //初始化按鈕上面的字串
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.Add(Text);
        }

        //更新按鈕上面的字串
        public override void UpdateStrings(List<string> StrLst)
        {
            Text = StrLst[0];
            base.UpdateStrings(StrLst);
        }

        private void timer1_Tick( object sender, EventArgs e )
		{
            // When authorization is lost while the button is held, the timer stops and no further
            // click or drag is raised.
            if ( !Authorized )
            {
                timer1.Enabled = false;
                return;
            }

            // Auto-repeat passes null so that OnClick does not release the button; a release would
            // stop the timer after the first repeat.
            if ( m_Clickable && m_AutoFire )
			    OnClick(null);
            if ( OnDrag != null )
            {
                // The reference point is reset after each report, so deltas are incremental: a
                // mouse moving from x 100 to x 112 between ticks reports 12, then 0 if it stops.
                OnDrag(Control.MousePosition.X-MouseDownX, Control.MousePosition.Y-MouseDownY);
                MouseDownX = Control.MousePosition.X;
                MouseDownY = Control.MousePosition.Y;
            }

			// Releases the button even when the mouse-up happened outside the control and no
			// MouseUp arrived.
			if ( Control.MouseButtons == MouseButtons.None )
				OnMouseUp(null);
		}


        //是否被按下
        public bool Pushed
        {
            get { return m_Pushed; }
            // Setting the value always repaints the frame immediately. Alpha controls paint on the
            // parent form, so their coordinates are offset by CtrlPos.
            set
            {
                m_Pushed = value;
                Graphics g = null;
                if (IsAlpha)
                    g = ParentFm.CreateGraphics();
                else
                    g = CreateGraphics();
                DrawButtonFrame(g);
                g.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
	        ButtonPaint(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            ButtonPaint(gx);
        }

        public void ButtonPaint(Graphics g)
        {
            int x = 0;
            int y = 0;
            // Alpha controls are drawn onto the parent surface, so every shape is shifted by the
            // control's position there.
            if (IsAlpha)
            {
                x = CtrlPos.X;
                y = CtrlPos.Y;
            }
            m_BackBrush = GlobalFunctions.GetBrush(BackColor);
            g.FillRectangle(m_BackBrush, new Rectangle(x, y, CtrlRect.Width, CtrlRect.Height));
            if (IsUpBtn || IsDnBtn)
                DrawArrow(g, IsUpBtn, new Rectangle(x, y, CtrlRect.Width, CtrlRect.Height));
            // The focus selection uses rcSelect, which is recalculated only in OnResize.
            GlobalFunctions.DrawSelection(g, rcSelect, BackColor, Focused);
            DrawButtonFrame(g);
            DrawText(g);
        }

        public void DrawTriangle(Graphics g)
        {
            int x = 0;
            int y = 0;

            Point[] UpPts = new Point[3];
            Point[] DnPts = new Point[3];
			UpPts[0] = new Point(x + Width/2, y + Height/3);
			UpPts[1] = new Point(x + Width/4, y + Height*2/3);
			UpPts[2] = new Point(x + Width*3/4, y + Height*2/3);
			DnPts[0] = new Point(x + Width/2, y + Height*2/3);
			DnPts[1] = new Point(x + Width/4, y + Height/3);
			DnPts[2] = new Point(x + Width*3/4, y + Height/3);
            br = GlobalFunctions.GetBrush(Color.Black);
			if(IsUpBtn)
				g.FillPolygon(br, UpPts);
			else if (IsDnBtn)
				g.FillPolygon(br, DnPts);
        }

        private void DrawText(Graphics g)
        {
            SizeF Size = g.MeasureString(Text, Font);
            int X = ClientRectangle.Left + (Width - (int)Size.Width) / 2;
            int Y = ClientRectangle.Top + (Height - (int)Size.Height) / 2;
            if (IsAlpha)
            {
                X += CtrlPos.X;
                Y += CtrlPos.Y;
            }
            if (m_Pushed)
            {
                X++;
                Y++;
            }
            m_ForeBrush = GlobalFunctions.GetBrush(ForeColor);
            // Text is centred by sf inside its measured rectangle at X, Y.
            g.DrawString(Text, Font, m_ForeBrush, new RectangleF(X, Y, Size.Width, Size.Height), sf);
        }

        public bool IsUpBtn = false;
        public bool IsDnBtn = false;
        public int FrameType = 0;
        /// <summary>
        /// 按鈕框線樣式
        /// </summary>
        /// <param name="g"></param>
        private void DrawButtonFrame(Graphics g)
        {
            int x = 0;
            int y = 0;
            if (IsAlpha)
            {
                x = CtrlPos.X;
                y = CtrlPos.Y;
            }
            // The sunken frame appears only when pushed and clickable; a non-clickable button
            // always looks raised.
            if (m_Pushed && m_Clickable)
            {
                //深色，白色，亮灰
                //黑色框框
                g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1), new Rectangle(x, y, Width - 1, Height - 1));
                g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1), new Rectangle(x+1, y+1, Width - 2, Height - 2));
                g.DrawLines(GlobalFunctions.GetPen(Color.White, 1), new Point[] {
                new Point(x + base.ClientRectangle.Right - 1, y + base.ClientRectangle.Top),
            	new Point(x + base.ClientRectangle.Right - 1, y + base.ClientRectangle.Bottom -1),
            	new Point(x + base.ClientRectangle.Left, y + base.ClientRectangle.Bottom -1) });
                g.DrawLines(GlobalFunctions.GetPen(SystemColors.ControlLight, 1), new Point[] {
                new Point(x + base.ClientRectangle.Right - 2, y + base.ClientRectangle.Top + 1),
                new Point(x + base.ClientRectangle.Right - 2, y + base.ClientRectangle.Bottom - 2),
                new Point(x + base.ClientRectangle.Right + 1, y + base.ClientRectangle.Bottom - 2) });
            }
            else
            {
                // FrameType 0 draws nested rectangles; any other value draws a bevel that is light
                // on the top and left and dark on the bottom and right.
                if (FrameType == 0)
                {
                 //亮灰，黑色
                 //白色框框
                    g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(x + base.ClientRectangle.Left, y + base.ClientRectangle.Top, Width - 1, Height - 1));
                    g.DrawRectangle(GlobalFunctions.GetPen(SystemColors.ControlLight, 1f), new Rectangle(x + base.ClientRectangle.Left + 1, y + base.ClientRectangle.Top + 1, Width - 3, Height - 3));
                    g.DrawRectangle(GlobalFunctions.GetPen(Color.Gray, 1f), new Rectangle(x + base.ClientRectangle.Left, y + base.ClientRectangle.Top, Width - 2, Height - 2));
                }
                else { 
                g.DrawLine(GlobalFunctions.GetPen(Color.LightGray, 1f), x, y, x + Width, y);//亮灰色上邊線
                g.DrawLine(GlobalFunctions.GetPen(Color.LightGray, 1f), x, y, x, y + Height);//亮灰色左邊線
                g.DrawLine(GlobalFunctions.GetPen(Color.White, 1f), x+1, y+1, x + Width - 3, y+1);//白線，上層白線
                g.DrawLine(GlobalFunctions.GetPen(Color.White, 1f), x+1, y+1, x+1, y + Height - 3);//白線，下層黑線
                g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1f), x + Width - 1, y, x + Width - 1, y + Height - 1);//深黑右邊線
                g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1f), x, y + Height - 1, x + Width - 1, y + Height - 1);//深黑下邊線
                g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1f), x + Width - 2, y + 1, x + Width - 2, y + Height - 2);//深灰右邊線
                g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1f), x+1, y + Height - 2, x + Width - 2, y + Height - 2);//深灰下邊線
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            int x = 0;
            int y = 0;
            if (IsAlpha)
            {
                x = CtrlPos.X;
                y = CtrlPos.Y;
            }
            // Selection is inset 4 px on each side: an 80x30 button gives a 71x21 rectangle at
            // (4,4), plus CtrlPos for alpha controls.
            rcSelect = new Rectangle(x + 4, y + 4, Width - 9, Height - 9);
            base.OnResize(e);
        }

        private void DrawArrow(Graphics g, bool IsUp, Rectangle rect)
        {
            m_BackBrush = GlobalFunctions.GetBrush(BackColor);
            g.FillRectangle(m_BackBrush, rect);
            int dx = rect.Width, dy = rect.Height;

            // The triangle spans the middle half of the rectangle: for 40x40, x runs from 10 to 30
            // and y from 10 to 30, with the apex at x 20.
            int x1 = rect.Left + dx / 4, x2 = rect.Right - dx / 4, y1 = rect.Top + dy / 4, y2 = rect.Bottom - dy / 4;
            Point[] pts;
            if (!IsUp)
                pts = new Point[3] { new Point(x1, y1), new Point(x2, y1), new Point(rect.Left + dx / 2, y2) };
            else
                pts = new Point[3] { new Point(x1, y2), new Point(x2, y2), new Point(rect.Left + dx / 2, y1) };
            br = GlobalFunctions.GetBrush(Color.Black);
            g.FillPolygon(br, pts);
        }

        Rectangle rcSelect;

        //定時器，用來觸發Timer定時事件
        Timer timer1;

        StringFormat sf;//用來設定文字格式sf

        public Point[] ArrowPoints = new Point[3];

        SolidBrush br;

        Bitmap bmp;

        //如果按下按鈕X、Y枝座標
        int MouseDownX;
        int MouseDownY;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Starting the timer on press is what drives auto-fire, drag reports and the
            // missed-release check.
            timer1.Enabled = true;

            MouseDownX = Control.MousePosition.X;
            MouseDownY = Control.MousePosition.Y;

            // A non-clickable button stays unpushed, but the frame is still redrawn.
            Pushed = m_Clickable;

            if (m_hasFocus)
            {
                this.Focus();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            timer1.Enabled = false;
            Pushed = false;

            base.OnMouseUp (e);
        }
        protected override void OnClick(EventArgs e)
        {
            // A real click carries event args and releases the button; the timer's auto-fire
            // passes null and keeps it held.
            if (e != null)
            {
                timer1.Enabled = false;
                Pushed = false;
            }

            base.OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Bounds is in parent coordinates, so the parent repaints the button area to show or
            // clear the focus mark.
            base.Parent.Invalidate(Bounds);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.Parent.Invalidate(Bounds);
            base.OnLostFocus(e);
        }
    }

    /// <summary>
    /// Button base that only adds a stored Target string.
    /// </summary>
    public class ControlButtonBase : MyButton
    {
        #region Component Designer generated code

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ControlButtonBase()
        {
            InitializeComponent();
        }

        //標籤，是為了啟動驗證系統
        string m_Target = "";
        public string Target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

    }
}
