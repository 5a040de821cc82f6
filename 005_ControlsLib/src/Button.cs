using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Press timing: PressTimer repeats presses, and HoldTimer, ClickTimer and ReleaseTimer stretch
    /// the clicked and released events. In alpha mode CheckTimer polls the global mouse state every
    /// 100 ms, because the mouse-up may not reach this control.
    /// </summary>
    public class Button : ButtonBase
    {
        /// <summary>
        /// 单个按键消息具体处理
        /// </summary>
        public delegate void MyClickDelegate(Control sender);
        public event MyClickDelegate ButtonClicked;

        #region private NET_MK1
        private System.Windows.Forms.Timer PressTimer = null;
        private System.Windows.Forms.Timer HoldTimer = null;
        private System.Windows.Forms.Timer ClickTimer = null;
        private System.Windows.Forms.Timer ReleaseTimer = null;
        private System.Windows.Forms.Timer CheckTimer = null;
        #endregion
        private Button TmpBtn = null;
        private bool BtnClk = false;
        bool IsClicked = false;
        private TimingData m_Timing = new TimingData();

        public Bitmap MyBitmap = null;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Button()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();

            PressTimer = new System.Windows.Forms.Timer();
            PressTimer.Interval = 1000;
            PressTimer.Tick += new System.EventHandler(PressTimer_Tick);
            PressTimer.Enabled = false;

            HoldTimer = new System.Windows.Forms.Timer();
            HoldTimer.Tick += new EventHandler(HoldTimer_Tick);
            HoldTimer.Enabled = false;

            ClickTimer = new System.Windows.Forms.Timer();
            ClickTimer.Interval = 1000;
            ClickTimer.Tick += new EventHandler(ClickTimer_Tick);
            ClickTimer.Enabled = false;

            ReleaseTimer = new System.Windows.Forms.Timer();
            ReleaseTimer.Interval = 1000;
            ReleaseTimer.Tick += new EventHandler(ReleaseTimer_Tick);
            ReleaseTimer.Enabled = false;

            CheckTimer = new System.Windows.Forms.Timer();
            CheckTimer.Interval = 100;
            CheckTimer.Tick += new EventHandler(CheckTimer_Tick);
            CheckTimer.Enabled = false;
        }
        public void ReleaseBtn()
        {
            Pushed = false;
            CheckTimer.Enabled = false;
            PressTimer.Enabled = false;
        }
        void CheckTimer_Tick(object sender, EventArgs e)
        {
            // The press ends when the button is up or a message blocks input. On PR20 only Pushed
            // is cleared, with no click or release events. Otherwise OnClick must run before
            // OnMouseUp, because OnMouseUp reads the IsClicked flag that OnClick sets.
            if (!GlobalFunctions.LeftBtnDown      // 状态
                || DataStore.GlobalFunctions.BlockedByMsg)
            {
                CheckTimer.Enabled = false;
                if (DataStore.GlobalFunctions.IsPR20)
                {
                    Pushed = false;
                }
                else
                {
                    OnClick(null);
                    OnMouseUp(null);
                }

            }
        }
        private void ClickTimer_Tick(object sender, EventArgs e)
        {
            OnClicked_Base();
        }

        /// <summary>
        /// With Hold, clicked fires at release and then every 1000 ms from ClickTimer until
        /// HoldTime ends it. One last clicked follows, and released comes 1000 ms later. For
        /// example, HoldTime 3500 gives clicks at 0, 1000, 2000, 3000, 3500 and release at 4500.
        /// </summary>
        private void HoldTimer_Tick(object sender, EventArgs e)
        {
            HoldTimer.Enabled = false;
            ClickTimer.Enabled = false;
            OnClicked_Base();
            ReleaseTimer.Enabled = true;
        }

        #region ADD 限制按键
        public void SetEnabled(bool Flg)
        {
            // Ignored while pushed. OnEnabledChanged ends a press when the button is disabled by
            // other means.
            if (!Pushed)
                this.Enabled = Flg;
        }
        #endregion
        private void PressTimer_Tick(object sender, EventArgs e)
        {
            // The first repeat comes after 1000 ms and later ones at Timing.Interval. For example,
            // Interval 50 gives presses at 0, 1000, 1050, 1100 ms.
            PressTimer.Interval = Timing.Interval;
            // In alpha mode repeating stops once the global button is up, but this tick still
            // sends its press.
            if (IsAlpha && !GlobalFunctions.LeftBtnDown)
                PressTimer.Enabled = false;
            this.OnPressed_Base();
            if (ButtonClicked != null)
                ButtonClicked(this);
        }
        private void ReleaseTimer_Tick(object sender, EventArgs e)
        {
            ReleaseTimer.Enabled = false;
            OnReleased_Base();
        }
        internal override void AlphaMouseDown(object sender, MouseEventArgs e)
        {
            base.AlphaMouseDown(sender, e);
        }
        internal override void AlphaMouseUp(object sender, MouseEventArgs e)
        {
            base.AlphaMouseUp(sender, e);
        }

        internal override void AlphaMouseMove(object sender, MouseEventArgs e)
        {
            // Sliding off the button while pressed ends the press.
            if (!Pushed) return;
            if (!HitTest(e.X, e.Y))
                OnMouseUp(e);

            base.AlphaMouseMove(sender, e);
        }
        internal override void AlphaClick(object sender, EventArgs e)
        {
            base.AlphaClick(sender, e);
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!Enabled && Pushed)
                OnMouseUp(null);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            DataStore.GlobalFunctions.PressedBtns.Add(this);

            // The previously focused button is refreshed so its selection frame loses the
            // highlight.
            if (GlobalFunctions.FocusedBtn != this)
            {
                TmpBtn = GlobalFunctions.FocusedBtn;
                GlobalFunctions.FocusedBtn = this;
                //刷新原控件矩形
                if (TmpBtn != null)
                    TmpBtn.Refresh();
            }
            //密码弹框屏蔽
            if (!CheckSecurity()) return;

            if (IsAlpha)
                CheckTimer.Enabled = true;
            Pushed = true;
            if (Timing.AutoRepeat)
                PressTimer.Enabled = true;

            OnPressed_Base();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            DataStore.GlobalFunctions.PressedBtns.Remove(this);

            if (Timing.AutoRepeat)
            {
                PressTimer.Enabled = false;
                // Restores the 1000 ms first delay for the next press, since the tick shortened
                // it.
                if (PressTimer.Interval < 1000)
                    PressTimer.Interval = 1000;
            }

            // BtnClk is set only when the button was pressed. Repeated OnMouseUp calls (from
            // CheckTimer, mouse move or disabling) therefore raise the events once per press.
            if (Pushed)
            {
                Pushed = false;
                BtnClk = true;
            }

            base.OnMouseUp(e);
            if (BtnClk)
            {
                BtnClk = false;

                if (ButtonClicked != null)
                {
                    CheckTimer.Enabled = false;
                    ButtonClicked(this);
                }

                if (IsClicked)
                {
                    CheckTimer.Enabled = false;
                    IsClicked = false;
                    OnClicked_Base();

                    if (Timing != null && Timing.Hold)
                    {
                        HoldTimer.Enabled = true;
                        ClickTimer.Enabled = true;
                    }
                }
                // Without Hold, released follows mouse-up at once; with Hold, ReleaseTimer sends
                // it.
                if (Timing != null && !Timing.Hold)
                {
                    CheckTimer.Enabled = false;
                    OnReleased_Base();
                }
            }
        }
        protected override void OnClick(EventArgs e)//按下事件
        {
            IsClicked = true;
            base.OnClick(e);
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }
        public TimingData Timing
        {
            get
            {
                return m_Timing;
            }
            set
            {
                m_Timing = value;
                // A desktop Timer refuses an interval of 0, the hold time of a button without Hold.
                if (m_Timing.HoldTime > 0)
                    HoldTimer.Interval = m_Timing.HoldTime;
                // Only intervals above 1000 are applied here; shorter ones take effect from the
                // first repeat tick. The value must not be null, because HoldTime is read from it.
                if (m_Timing.Interval > 1000)
                    PressTimer.Interval = m_Timing.Interval;
            }
        }
        #region Paint
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (MyBitmap != null)
            {
                // The bitmap is centred. For example, 32x32 in an 80x40 button lands at (24,4).
                // Draw adds the CtrlRect offset.
                Rectangle r1 = new Rectangle((Width - MyBitmap.Width) / 2
                    , (Height - MyBitmap.Height) / 2
                    , MyBitmap.Width, MyBitmap.Height);
                BitmapCtrl.DrawTransparentImage(MyBitmap, r1, pe.Graphics);

            }
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            if (MyBitmap != null)
            {
                Rectangle r1 = new Rectangle(CtrlRect.X + (Width - MyBitmap.Width) / 2
                    , CtrlRect.Y + (Height - MyBitmap.Height) / 2
                    , MyBitmap.Width, MyBitmap.Height);
                BitmapCtrl.DrawTransparentImage(MyBitmap, r1, gx);

            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();

                if (PressTimer != null)
                {
                    ReleaseTimer.Tick -= new EventHandler(ReleaseTimer_Tick);
                    PressTimer.Dispose();
                    PressTimer = null;
                }

                if (HoldTimer != null)
                {
                    HoldTimer.Tick -= new EventHandler(HoldTimer_Tick);
                    HoldTimer.Dispose();
                    HoldTimer = null;
                }

                if (ClickTimer != null)
                {
                    ClickTimer.Tick -= new EventHandler(ClickTimer_Tick);
                    ClickTimer.Dispose();
                    ClickTimer = null;
                }

                if (ReleaseTimer != null)
                {
                    ReleaseTimer.Tick -= new EventHandler(ReleaseTimer_Tick);
                    ReleaseTimer.Dispose();
                    ReleaseTimer = null;
                }

                if (CheckTimer != null)
                {
                    CheckTimer.Tick -= new EventHandler(CheckTimer_Tick);
                    CheckTimer.Dispose();
                    CheckTimer = null;
                }
                if (Timing != null)
                {
                    m_Timing.Dispose();
                    m_Timing = null;
                }
                if (MyBitmap != null)
                {
                    MyBitmap.Dispose();
                    MyBitmap = null;
                }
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
    #region 定时器
    /// <summary>
    /// Plain timing settings in milliseconds; both defaults are 50. Dispose releases nothing.
    /// </summary>
    public class TimingData : IDisposable
    {
        private bool m_AutoRepeat = false;
        private int m_Interval = 50;
        private bool m_Hold = false;
        private int m_HoldTime = 50;

        public TimingData()
        {
        }
        public TimingData(bool Auto, int Intvl, bool hold, int HoldTm)
        {
            AutoRepeat = Auto;
            Interval = Intvl;
            HoldTime = HoldTm;
            Hold = hold;
        }
        public bool AutoRepeat
        {
            get { return m_AutoRepeat; }
            set { m_AutoRepeat = value; }
        }

        public int Interval
        {
            get { return m_Interval; }
            set { m_Interval = value; }
        }

        public bool Hold
        {
            get { return m_Hold; }
            set { m_Hold = value; }
        }

        public int HoldTime
        {
            get { return m_HoldTime; }
            set { m_HoldTime = value; }
        }

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion
    }
    #endregion
}
