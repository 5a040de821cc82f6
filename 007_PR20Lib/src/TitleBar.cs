using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// The strip across the top of the screen: instrument name, the screen shown (a StatusID.MT_*
    /// code with its page or channel) with a sub-status text, a blinking mark while an alarm is
    /// active, and the clock. A click on it is the login/logout request (PR_Control).
    /// </summary>
    public class TitleBar : Control
    {
        /// <summary>
        /// Screen names by StatusID.MT_* code.
        /// </summary>
        static string[] StatusNames = { "Realtime", "Alarm", "Status", "History", "Event", "Report", "Config", "AI", "DI",
                                        "Math", "AO", "DO", "Timer", "Clock", "Message", "Display", "Instrument",
                                        "Security", "System", "Batch", "Print", "" };
        /// <summary>
        /// The current StatusID.MT_* code (0 realtime page, 21 custom page).
        /// </summary>
        public int m_CurIdx = 0;
        private object m_CurParam = null;
        private string m_StrStatus = "";
        private string m_StrSub = "";
        private MyLabel m_Title;
        private MyLabel m_Status;
        private MyLabel m_Clock;
        private BmpCtrl m_Alarm;
        private System.Windows.Forms.Timer m_Timer;
        private bool m_AlarmOn = false;

        public TitleBar()
        {
            m_Title = new MyLabel();
            m_Status = new MyLabel();
            m_Clock = new MyLabel();
            m_Alarm = new BmpCtrl();
            Bitmap Mark = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(Mark)) g.Clear(Color.Red);
            m_Alarm.SetBmp(Mark);
            Controls.Add(m_Title);
            Controls.Add(m_Status);
            Controls.Add(m_Alarm);
            Controls.Add(m_Clock);
            m_Timer = new System.Windows.Forms.Timer();
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            foreach (Control c in Controls)
                c.MouseDown += new MouseEventHandler(Child_MouseDown);
        }

        /// <summary>
        /// Takes the screen width and the title height, shows the instrument name and starts the
        /// clock.
        /// </summary>
        public void Initial()
        {
            Location = new Point(0, 0);
            Size = new Size(Screen.PrimaryScreen.Bounds.Width, RealtimePageCtrl.Title_Height);
            if (RealtimePageCtrl.m_StrFont != null) Font = RealtimePageCtrl.m_StrFont;
            if (GlobalFunctions.Instrument != null) SetTitle(GlobalFunctions.Instrument.m_Name);
            m_Timer_Tick(null, null);
            m_Timer.Enabled = true;
        }

        public void StopUpdate()
        {
            m_Timer.Enabled = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int w = Width / 4, h = Height;
            m_Title.Bounds = new Rectangle(0, 0, w, h);
            m_Status.Bounds = new Rectangle(w, 0, Width - 2 * w - h, h);
            m_Alarm.Bounds = new Rectangle(Width - w - h, 0, h, h);
            m_Clock.Bounds = new Rectangle(Width - w, 0, w, h);
        }

        void Child_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        void m_Timer_Tick(object sender, EventArgs e)
        {
            m_Clock.SetString(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            bool AlarmOn = false;
            if (GlobalFunctions.Alarms != null)
                for (int i = 0; i < GlobalFunctions.Alarms.Length && !AlarmOn; i++)
                    AlarmOn = GlobalFunctions.Alarms[i] != null && GlobalFunctions.Alarms[i].AlarmStatus == 2;
            if (AlarmOn != m_AlarmOn)
            {
                m_AlarmOn = AlarmOn;
                m_Alarm.SetAlarm(AlarmOn);
            }
        }

        public void SetTitle(string Title)
        {
            m_Title.SetString(Title);
        }

        /// <summary>
        /// Param is the page index for the realtime page (m_nPage is the "All" page), the
        /// ScreenFm or its name for a custom page, and the tab index for a configuration page.
        /// The sub-status is cleared.
        /// </summary>
        public void ShowStatus(int Code, object Param)
        {
            m_CurIdx = Code;
            m_CurParam = Param;
            string Str = Code >= 0 && Code < StatusNames.Length ? StatusNames[Code] : "";
            if (Code == StatusID.MT_RT && Param is int)
                Str = (int)Param == PR20_Global.m_nPage ? "All" : "Page" + ((int)Param + 1).ToString();
            else if (Code == StatusID.MT_CUST_PG)
                Str = Param is Control ? ((Control)Param).Name : (Param == null ? "" : Param.ToString());
            else if (Code >= StatusID.MT_AI && Param is int && Code != StatusID.MT_CLK && Code != StatusID.MT_INSTRU)
                Str += " " + ((int)Param + 1).ToString();
            m_StrStatus = Str;
            ShowSubStatus("");
        }

        public void ShowSubStatus(string Str)
        {
            m_StrSub = Str;
            if (m_StrSub == "") m_Status.SetString(m_StrStatus);
            else m_Status.SetString(m_StrStatus, m_StrSub);
            m_Status.Update();
        }

        public string StrSub
        {
            get { return m_StrSub; }
        }

        public void GetCurStatus(ref int Code, ref object Param)
        {
            Code = m_CurIdx;
            Param = m_CurParam;
        }
    }
}
