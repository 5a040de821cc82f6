// Stand-in for the recorder's firmware program: the device's own screen program, which hosts
// PR20Lib and ControlsLib and is not in the repository. It creates PR20Lib's real classes and sets
// them going; beyond that it does only what a library call shows the firmware program did.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using LanguageTool;
using PR20_Lib;
using CGlobal = ControlsLib.GlobalFunctions;
using DGlobal = DataStore.GlobalFunctions;

namespace Recorder
{
    /// <summary>
    /// The recorder's screen: the title bar over the pages realtime, alarm, history and event, in
    /// PR_Control.ScreenFmList order. Once on screen it starts the recorder (Start). The library
    /// reads GetAlmList and TagDataStore from it by name, calls LogEvent (job "Log message") and
    /// asks it for the system functions through SystemFunc.
    /// </summary>
    public class RecorderForm : Form
    {
        public ScreenFm m_Realtime = new ScreenFm(), m_Alarm = new ScreenFm(), m_History = new ScreenFm(), m_Event = new ScreenFm();
        public RecorderCore m_Core = null;
        private Timer m_ScanTimer = new Timer(), m_1sTimer = new Timer();

        public RecorderForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            BackColor = Color.Gray;
            CGlobal.m_MainForm = this;
            string[] Names = { "Realtime", "Alarm", "History", "Event" };
            ScreenFm[] Pages = { m_Realtime, m_Alarm, m_History, m_Event };
            for (int i = 0; i < Pages.Length; i++)
            {
                // A touch on a page is user activity (PR20Lib's idle timers start again and the
                // side bar comes back).
                ScreenFm Pg = Pages[i];
                Pg.MouseDown += delegate { Pg.Reset(); };
                Pages[i].Name = Names[i];
                Pages[i].Location = new Point(0, RealtimePageCtrl.Title_Height);
                Pages[i].BackColor = Color.White;
                Pages[i].Visible = i == 0;
                Controls.Add(Pages[i]);
            }
        }

        /// <summary>
        /// The realtime alarms (ControlsLib's alarm lists read it by this name).
        /// </summary>
        public List<TAlmList> GetAlmList
        {
            get { return m_Core.m_AlmList; }
        }

        /// <summary>
        /// The recorded data (the historical trend reads it by this name).
        /// </summary>
        public DataStore.DataStore TagDataStore
        {
            get { return PR_Control.TagDataStore; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Start();
        }

        protected override void OnClosed(EventArgs e)
        {
            m_ScanTimer.Enabled = false;
            m_1sTimer.Enabled = false;
            base.OnClosed(e);
        }

        /// <summary>
        /// Loads the configuration saved beside PR20Lib (the factory defaults in demo mode when
        /// there is none), then starts PR20Lib: Initial, the recorded data, the pages, then
        /// InitialSystem, which shows the realtime page and so needs the recorded data and the
        /// page controls. The scan then runs every 100 ms, the one-second job every second.
        /// </summary>
        public void Start()
        {
            // A PR20-series recorder: the controls take its formats. Its language files and its USB
            // storage are beside the program.
            DGlobal.IsPR20 = true;
            LangFuncs.CreateLanguage(Application.StartupPath + "\\Language", null, 0);
            Directory.CreateDirectory(DGlobal.ExternalStorage);
            m_Core = new RecorderCore();
            DGlobal.m_Core = m_Core;
            CGlobal.SystemFunc = SystemFunc;
            m_Core.LoadConfig(PR20_Global.GetCurDir());
            PR_Control.ScreenFmList = new List<ScreenFm> { m_Realtime, m_Alarm, m_History, m_Event };
            PR_Control.m_TitleBar = new TitleBar();
            Controls.Add(PR_Control.m_TitleBar);
            PR_Control.Initial();
            DataStore.DataStore Store = null;
            DataLogData[] DataLogs = null;
            PR_Control.InitialDataStore(ref Store, ref DataLogs, ref m_Core.m_RTV);
            RecorderPages.Build(this);
            PR_Control.InitialSystem();
            // Shown again, now that PR20Lib follows the pages (SystemUICtrl keeps the page shown
            // and the one before, where the alarm page's Back returns to).
            m_Realtime.Visible = false;
            ShowPage(m_Realtime);
            m_Core.AppStart(true);
            m_ScanTimer.Interval = 100;
            m_ScanTimer.Tick += delegate { m_Core.Scan(); };
            m_ScanTimer.Enabled = true;
            m_1sTimer.Interval = 1000;
            m_1sTimer.Tick += delegate { Do_1Sec(); };
            m_1sTimer.Enabled = true;
        }

        /// <summary>
        /// PR20Lib's one-second job, the timers, and the values of the page shown: its controls
        /// bound to a tag get the tag's value, and the realtime trend draws what the scan added.
        /// </summary>
        void Do_1Sec()
        {
            PR_Control.Do_1Sec();
            m_Core.CheckTimers();
            foreach (Control c in CGlobal.ActivePage.Controls)
            {
                BcBase b = c as BcBase;
                if (b != null && b.Visible && b.ValueTagIdx >= 0)
                    b.BindingValue = DGlobal.Tags[b.ValueTagIdx].ValueDouble;
            }
            if (CGlobal.ActivePage == m_Realtime && RealtimePageCtrl.RtTrend.Visible)
                RealtimePageCtrl.RefreshRtTrend();
        }

        /// <summary>
        /// Shows one page; the others are hidden.
        /// </summary>
        public void ShowPage(ScreenFm Page)
        {
            foreach (ScreenFm p in PR_Control.ScreenFmList)
                if (p != Page) p.Visible = false;
            Page.Visible = true;
            Page.BringToFront();
        }

        /// <summary>
        /// The system functions the library asks for. A call from another thread (PR_Control's
        /// idle timer) is run on the screen's thread.
        /// </summary>
        public void SystemFunc(string FuncName, object Param1, object Param2)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(new CGlobal.SystemFuncDelegate(SystemFunc), FuncName, Param1, Param2);
                return;
            }
            switch (FuncName)
            {
                case "MouseDown":
                    // A touch sounds a key click; the idle timer repeats it while the buzzer is on.
                    if (CGlobal.BeepEnabled) Console.Beep();
                    break;
                case "ChangeLanguage":
                    LangFuncs.SetLanguage(Array.IndexOf(LangFuncs.GetLanguageList(), (string)Param1));
                    break;
                case "WriteTag":
                    TagData Tag = DGlobal.Tags[(int)Param1];
                    if (Param2 is string) Tag.ValueString = (string)Param2;
                    else Tag.ValueDouble = Convert.ToDouble(Param2);
                    break;
                case "GotoPage":
                    ShowPage((ScreenFm)Param1);
                    break;
                case "StopDataLog":
                case "StartDataLog":
                    m_Core.m_Logging = FuncName == "StartDataLog";
                    break;
                case "DumpAlarmandData":
                    RecorderCore.CopyFolder(DGlobal.DataStorePath, DGlobal.ExternalStorage + "\\DataStore");
                    break;
            }
        }

        /// <summary>
        /// Writes a message of the job "Log message" into the alarm history.
        /// </summary>
        public void LogEvent(string Kind, string Source, string Msg)
        {
            TAlmList Rec = new TAlmList();
            Rec.m_Name = Source;
            Rec.m_Msg = Msg;
            Rec.m_ActTime = DataStore.DataStore.DateTimeToUnixTime(DateTime.Now);
            m_Core.AddHistory(Rec);
        }
    }
}
