// Stand-in for the recorder's firmware program (see RecorderForm): the controls of its screens.
using System;
using System.Drawing;
using ControlsLib;
using DataStore;
using PR20_Lib;

namespace Recorder
{
    /// <summary>
    /// Puts on each page the controls its PR_Control initialiser takes, laid out for the
    /// 800-pixel screen (PR20Lib moves and sizes them for the other models). The realtime page is
    /// handed over at start-up; the others each time they are shown, as their initialisers then
    /// bring the page up to date (title, history reload, report list). The Back keys of the
    /// history and event pages return to the realtime page.
    /// </summary>
    static class RecorderPages
    {
        static int W, H, Right, Bottom;
        /// <summary>
        /// Where PR20Lib places a control itself, it starts on the whole page.
        /// </summary>
        static Rectangle Whole;

        /// <summary>
        /// Called after PR_Control.Initial, which sets the key sizes of the model.
        /// </summary>
        public static void Build(RecorderForm Fm)
        {
            W = RealtimePageCtrl.Btn_Width;
            H = RealtimePageCtrl.Btn_Height;
            Right = 800 - W;
            Bottom = 480 - RealtimePageCtrl.Title_Height - H;
            Whole = new Rectangle(0, 0, 800, Bottom + H);
            BuildRealtime(Fm.m_Realtime);
            BuildAlarm(Fm.m_Alarm);
            BuildHistory(Fm.m_History, Fm);
            BuildEvent(Fm.m_Event, Fm);
        }

        /// <summary>
        /// The side bar's keys are PR20Lib's own (VertBar), so the page's keys stay hidden; the
        /// status strip, which has a window of its own, starts with no size.
        /// </summary>
        static void BuildRealtime(ScreenFm Pg)
        {
            ControlsLib.Button[] Btns = Keys(Pg, new string[7], new Point[7]);
            foreach (ControlsLib.Button b in Btns) b.Visible = false;
            PR_Control.InitRealtimePage(Pg, Btns, Digits(Pg), Add(Pg, new RealtimeTrendBox(), Whole),
                Add(Pg, new MultiBarBox(), Whole), Add(Pg, new StatusBox(), Rectangle.Empty),
                Add(Pg, new AllDigitalBox(), Whole));
        }

        /// <summary>
        /// Keys: up, down, acknowledge, right, first/last page, back.
        /// </summary>
        static void BuildAlarm(ScreenFm Pg)
        {
            ControlsLib.Button[] Btns = Keys(Pg, new string[] { "Up", "Down", "Ack", "Right", "First/Last", "Back" }, new Point[] {
                new Point(0, Bottom), new Point(W, Bottom), new Point(Right, 0), new Point(Right, H),
                new Point(Right, 2 * H), new Point(Right, Bottom) });
            RealtimeAlarmBox Box = Add(Pg, new RealtimeAlarmBox(), new Rectangle(0, 0, Right - 2, Bottom - 2));
            Pg.OnActivated += delegate { PR_Control.InitAlarmPage(Btns, Box); };
        }

        /// <summary>
        /// A column of keys on the left and a row at the bottom; key 9 sets the zoom to 1 s per
        /// dot. The historical trend takes a time range only once it has been painted, so the page
        /// is painted before it is brought up to date.
        /// </summary>
        static void BuildHistory(ScreenFm Pg, RecorderForm Fm)
        {
            Point[] At = new Point[10];
            for (int i = 0; i < At.Length; i++)
                At[i] = i < 7 ? new Point(0, i * RealtimePageCtrl.BtnV_Height) : new Point(W * (i - 6), Bottom);
            ControlsLib.Button[] Btns = Keys(Pg, new string[] { "Back", "", "", "", "", "", "", "", "", "1 s" }, At);
            for (int i = 1; i < 9; i++) Btns[i].Visible = false;
            Btns[0].ButtonClicked += delegate { Fm.ShowPage(Fm.m_Realtime); };
            DigitalBox[] Dgs = Digits(Pg);
            HistoricalTrendBox Trend = Add(Pg, new HistoricalTrendBox(), Whole);
            Pg.OnActivated += delegate
            {
                Pg.Update();
                PR_Control.InitHistoryPage(Pg, Btns, Dgs, Trend);
            };
        }

        /// <summary>
        /// Keys: previous and next tab, page up and down, report mode, previous and next period
        /// (page right and first/last page on the alarm tab), back. The lists lie over the tab
        /// control's page area (added first, they are on top).
        /// </summary>
        static void BuildEvent(ScreenFm Pg, RecorderForm Fm)
        {
            ControlsLib.Button[] Btns = Keys(Pg, new string[] { "<< Tab", "Tab >>", "PgUp", "PgDn", "", "Prev", "Next", "Back" }, new Point[] {
                new Point(0, Bottom), new Point(W, Bottom), new Point(2 * W, Bottom), new Point(3 * W, Bottom),
                new Point(Right, 30), new Point(Right, 30 + H), new Point(Right, 30 + 2 * H), new Point(Right, Bottom) });
            Btns[7].ButtonClicked += delegate { Fm.ShowPage(Fm.m_Realtime); };
            Rectangle Area = new Rectangle(0, 30, Right - 2, Bottom - 32);
            HistoricalAlarmBox History = Add(Pg, new HistoricalAlarmBox(), Area);
            ReportBox Report = Add(Pg, new ReportBox(), Area);
            TabCtrl Tab = Add(Pg, new TabCtrl(), new Rectangle(0, 0, Right - 2, Bottom - 2));
            Pg.OnActivated += delegate { PR_Control.InitEventPage(Pg, Btns, Tab, History, Report); };
        }

        /// <summary>
        /// A value box per pen of a page; PR20Lib sets its name (attribute 1) and unit (4).
        /// </summary>
        static DigitalBox[] Digits(ScreenFm Pg)
        {
            DigitalBox[] Dgs = new DigitalBox[PR20_Global.m_nPen];
            for (int i = 0; i < Dgs.Length; i++)
            {
                Dgs[i] = Add(Pg, new DigitalBox(), Whole);
                Dgs[i].Attribute2 = Dgs[i].Attribute3 = "";
            }
            return Dgs;
        }

        /// <summary>
        /// A key per text at the points given; two bands, for the pages that switch a key's band.
        /// </summary>
        static ControlsLib.Button[] Keys(ScreenFm Pg, string[] Texts, Point[] At)
        {
            ControlsLib.Button[] Btns = new ControlsLib.Button[Texts.Length];
            for (int i = 0; i < Btns.Length; i++)
            {
                Btns[i] = new ControlsLib.Button();
                Btns[i].Bands.Add(new BandData());
                Btns[i].Bands.Add(new BandData());
                Btns[i].BackColor = Color.Silver;
                Btns[i].Font = RealtimePageCtrl.m_StrFont;
                Btns[i].Text = Texts[i];
                Add(Pg, Btns[i], new Rectangle(At[i], new Size(W, H)));
            }
            return Btns;
        }

        /// <summary>
        /// Puts a control on the page and initialises it as a page does.
        /// </summary>
        static T Add<T>(ScreenFm Pg, T Ctrl, Rectangle Bounds) where T : BcBase
        {
            Ctrl.Bounds = Bounds;
            Pg.Controls.Add(Ctrl);
            Ctrl.InitialControl();
            Ctrl.GetTagIndex();
            Ctrl.PropertiesInited();
            return Ctrl;
        }
    }
}
