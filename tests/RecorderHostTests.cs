using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataStore;
using PR20_Lib;
using Recorder;
using Xunit;
using CGlobal = ControlsLib.GlobalFunctions;
using DGlobal = DataStore.GlobalFunctions;
using static Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// The recorder's own screens as the recorder host stand-in (stubs/Recorder) starts them: one
    /// recorder for the class, from the factory defaults (demo), driven through its side menu, its
    /// pages' keys and PR20Lib's dialogs.
    /// </summary>
    public class RecorderHostTests : IClassFixture<RecorderHostTests.Host>
    {
        /// <summary>
        /// The recorder, started by its own form with its data and storage in a folder of its own.
        /// </summary>
        public class Host : IDisposable
        {
            public RecorderForm Form;
            public string Dir = Path.Combine(Path.GetTempPath(), "rec" + Guid.NewGuid().ToString("N"));
            string DataStorePath = DGlobal.DataStorePath, ExternalStorage = DGlobal.ExternalStorage;

            public Host()
            {
                DeleteSaved();
                DGlobal.DataStorePath = Path.Combine(Dir, "DataStore");
                DGlobal.ExternalStorage = Path.Combine(Dir, "USB");
                Form = new RecorderForm();
                Form.Show();
                PR48RecorderTests.Pump(3000);
            }

            /// <summary>
            /// The configuration the recorder saves beside PR20Lib: without it, it starts from the
            /// factory defaults.
            /// </summary>
            static void DeleteSaved()
            {
                foreach (string f in new[] { "PanelCfg.bin", "TagCfg.bin", "Tag.def" })
                    File.Delete(Path.Combine(PR20_Global.GetCurDir(), f));
            }

            public void Dispose()
            {
                Form.Close();
                VertBar.m_VertMenu.Close();
                VertBar.m_SubMenu.Close();
                PR48RecorderTests.Pump(1500);
                DeleteSaved();
                Directory.Delete(Dir, true);
                DGlobal.DataStorePath = DataStorePath;
                DGlobal.ExternalStorage = ExternalStorage;
            }
        }

        Host F;

        public RecorderHostTests(Host Recorder)
        {
            F = Recorder;
            F.Form.ShowPage(F.Form.m_Realtime);
        }

        /// <summary>
        /// A finger on a control: down, then up, as the screen raises them.
        /// </summary>
        static void Press(Control c)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                c.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Press, then the screen handles what it posted (the side bar posts its keys).
        /// </summary>
        static void Tap(Control c)
        {
            Press(c);
            PR48RecorderTests.Pump(500);
        }

        /// <summary>
        /// Runs Act while a timer hands the dialog on top to Answer; a message box on top is
        /// answered Yes. Answer runs outside the timer, so a dialog it opens gets answered too.
        /// </summary>
        static void Drive(Action Act, Action<Form> Answer)
        {
            Timer T = new Timer();
            T.Interval = 200;
            T.Tick += delegate
            {
                Form Top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (Top == null) return;
                if (Top.GetType().Name != "MessageBoxForm")
                {
                    Top.BeginInvoke(new Action(() => { if (Top.Visible) Answer(Top); }));
                    return;
                }
                List<Control> Ctrls = new List<Control>();
                PR48RecorderTests.Collect(Top, Ctrls);
                ((System.Windows.Forms.Button)Ctrls.Find(c => c.Text.Replace("&", "") == "Yes")).PerformClick();
            };
            T.Start();
            Act();
            PR48RecorderTests.Pump(1000);
            T.Stop();
        }

        /// <summary>
        /// The configuration dialog, opened from the side bar's Menu; Answer gets it and its
        /// dialogs.
        /// </summary>
        static void Configure(Action<Form> Answer)
        {
            Drive(() => Press(VertBar.VertBtns[5]), f =>
            {
                if (f is HorzBar) Press(Get<MyButton[]>(f, "m_Btns")[1]);
                else Answer(f);
            });
        }

        static Cfg_Base Page(Form Dlg)
        {
            return Get<Cfg_Base>(Dlg, "m_CurPage");
        }

        /// <summary>
        /// Key of the configuration dialog: on the menu page 0 Save, 1 Load; 6 Enter, 7 Back.
        /// </summary>
        static void Key(Form Dlg, int Idx)
        {
            Press(Get<MyButton[]>(Dlg, "m_Btns")[Idx]);
        }

        /// <summary>
        /// Selects the entry of the page shown whose text starts with Text.
        /// </summary>
        static TreeNode Select(Form Dlg, string Text)
        {
            TreeView Tv = Get<TreeView>(Page(Dlg), "tv");
            Tv.SelectedNode = All(Tv.Nodes).First(n => n.Text.StartsWith(Text));
            return Tv.SelectedNode;
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection Nodes)
        {
            foreach (TreeNode n in Nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        /// <summary>
        /// Name entered as the Name of the first entry of the configuration dialog's page Node;
        /// Applied is the name the configuration holds, which Back applies Hold ms after the entry.
        /// </summary>
        static void SetName(string Node, string Name, Func<string> Applied, int Hold = 0)
        {
            DateTime Entered = DateTime.MinValue;
            Configure(f =>
            {
                if (f is ControlsLib.SetTextDlg)
                {
                    ((ControlsLib.SetTextDlg)f).Result = Name;
                    f.DialogResult = DialogResult.OK;
                    Entered = DateTime.Now;
                }
                else if (Page(f) is Cfg_Cfg)
                {
                    Select(f, Node);
                    Key(f, Applied() == Name ? 7 : 6);
                }
                else if (!Select(f, "Name").Text.EndsWith(Name))
                    Key(f, 6);
                else if (DateTime.Now >= Entered.AddMilliseconds(Hold))
                    Key(f, 7);
            });
        }

        static string Title()
        {
            return Get<string>(Get<MyLabel>(PR_Control.m_TitleBar, "m_Title"), "m_Str1");
        }

        [Fact]
        public void RealtimePage_DrawsTrendsOfDemoValuesThatMove()
        {
            TagData AI1 = PR20_Global.TagCfg[0].m_Tag;
            double Value = AI1.ValueDouble;
            int[] Drawn = new int[2];
            for (int i = 0; i < 2; i++)
            {
                PR48RecorderTests.Pump(1500);
                Drawn[i] = ControlsLibPageTests.Count(ControlsLibPageTests.Snap(F.Form.m_Realtime), RealtimePageCtrl.RtTrend.Bounds, Cfg_Base.Colors[DGlobal.Pens[0].m_Color]);
            }
            Assert.NotEqual(Value, AI1.ValueDouble);
            Assert.True(Drawn[0] > 0);
            Assert.NotEqual(Drawn[0], Drawn[1]);
        }

        [Fact]
        public void SideMenuAlarm_ShowsTheAlarmOfASetPointAndAcknowledgeClearsIt()
        {
            AlarmData High = PR20_Global.TagCfg[0].m_Alm[0];
            High.m_SetpointValue = 1E9;
            PR48RecorderTests.Pump(300);
            High.m_SetpointValue = -1E9;
            Tap(VertBar.VertBtns[2]);
            Assert.Same(F.Form.m_Alarm, CGlobal.ActivePage);
            TAlmList Rec = AlarmBtnCtrl.AlarmBox.AlarmList.FindLast(r => r.m_Name == "AI1" && r.m_Type == 1);
            Assert.Equal(0UL, Rec.m_ClrTime);
            Assert.Equal(F.Form.GetAlmList.Count, AlarmBtnCtrl.AlarmBox.AlarmListCount);

            High.m_SetpointValue = 1E9;
            Drive(() => Press(AlarmBtnCtrl.PageBtns[2]), f => { });
            Assert.NotEqual(0UL, Rec.m_ClrTime);
            Assert.DoesNotContain(Rec, F.Form.GetAlmList);
            Tap(AlarmBtnCtrl.PageBtns[5]);
            Assert.Same(F.Form.m_Realtime, CGlobal.ActivePage);
        }

        // The factory defaults use eight pages: the page menu lists them and All, every key on the
        // screen; All shows the page of all channels.
        [Fact]
        public void SideMenuPage_ListsEveryPageOnTheScreenAndAllShowsTheAllPage()
        {
            Tap(VertBar.VertBtns[0]);
            List<MyButton> Keys = VertBar.m_SubMenu.Btns.Where(b => b.Visible).ToList();
            Assert.Equal(9, Keys.Count);
            Assert.All(Keys, b => Assert.InRange(VertBar.m_SubMenu.Top + b.Bottom, 0, Screen.PrimaryScreen.Bounds.Height));
            Tap(Keys[8]);
            Assert.Equal(PR20_Global.m_nPage, RealtimePageCtrl.PageIdx);
            Tap(VertBar.VertBtns[0]);
            Tap(Keys[0]);
            Assert.Equal(0, RealtimePageCtrl.PageIdx);
        }

        [Fact]
        public void SideMenuHistory_ShowsTheRecordedData()
        {
            Tap(VertBar.VertBtns[4]);
            Assert.Same(F.Form.m_History, CGlobal.ActivePage);
            ControlsLib.HistoricalTrendBox Trend = HistoryPageCtrl.HistTrend;
            Assert.Contains(Trend.m_HistData[0].Take(Trend.m_DataRng), v => v != DGlobal.NULL_DATA);
            Tap(HistoryPageCtrl.PageBtns[0]);
            Assert.Same(F.Form.m_Realtime, CGlobal.ActivePage);
        }

        // A timer repeating every second logs a report (job "Log report"); the event page lists
        // the alarm history and the reports.
        [Fact]
        public void MenuEvent_ShowsTheAlarmHistoryAndTheReportsATimerLogs()
        {
            ScheduleData Tmr = PR20_Global.TimerCfg[0];
            Tmr.m_Type = 1;
            Tmr.m_Sec = 1;
            Tmr.m_Job1 = PR20_Global.JB_LOG_RPT;
            Tmr.m_Job1Parm1 = Cfg_Base.ReportNameList.IndexOf("AI1 MaxMinAve");
            Tmr.m_Action = 1;
            PR48RecorderTests.Pump(2500);
            Tmr.m_Action = 0;
            Drive(() => Press(VertBar.VertBtns[5]), f => Press(Get<MyButton[]>(f, "m_Btns")[0]));
            Assert.Same(F.Form.m_Event, CGlobal.ActivePage);
            Assert.True(EventPageCtrl.AlarmBox.AlarmListCount > 0);
            Tap(EventPageCtrl.PageBtns[1]);
            Assert.NotEmpty(ReportCtrl.ReportList);
            Tap(EventPageCtrl.PageBtns[7]);
            Assert.Same(F.Form.m_Realtime, CGlobal.ActivePage);
        }

        // A wrong password is refused; the login dialog stays until a user of the configuration
        // gives the right one.
        [Fact]
        public void TitleBarLogin_AsksForAUserOfTheConfiguration()
        {
            DGlobal.Tags[(int)SystemTags.LOGOUT].ValueString = "";
            List<string> Users = new List<string>(), Msgs = new List<string>();
            Drive(() => Press(PR_Control.m_TitleBar), f =>
            {
                Users = Get<ComboBox>(f, "m_User").Items.Cast<string>().ToList();
                Msgs.Add(Get<Label>(f, "m_Msg").Text);
                Get<TextBox>(f, "m_Psw").Text = Msgs.Count == 1 ? "wrong" : DGlobal.Users[0].m_Password;
                Press(Get<MyButton>(f, "BtnOK"));
            });
            Assert.Equal(DGlobal.Users.Select(u => u.m_User), Users);
            Assert.Equal(new[] { "", "Wrong password!" }, Msgs);
            Assert.Equal(DGlobal.Users[0].m_User, DGlobal.Tags[(int)SystemTags.LOGOUT].ValueString);
        }

        // The instrument name entered in the configuration dialog is applied to the title bar,
        // with the page's other settings to the recorder (the 10 Min screen saver), and saved
        // beside PR20Lib, where the recorder loads it from when it starts again.
        [Fact]
        public void ConfigDialog_ChangeIsAppliedAndSurvivesARestart()
        {
            DGlobal.Instrument.m_LCDAutosaver = 2;
            SetName("Instrument", "Kiln", () => DGlobal.Instrument.m_Name);
            Assert.Equal("Kiln", DGlobal.Instrument.m_Name);
            Assert.Equal("Kiln", Title());
            Assert.Equal(10, DGlobal.Tags[CGlobal.GetTagIndex("ScreenSaverTime")].ValueDouble);

            PR48RecorderTests.Pump(1500);
            DGlobal.Instrument.m_Name = "";
            PR_Control.LoadConfig(PR20_Global.GetCurDir());
            Assert.Equal("Kiln", DGlobal.Instrument.m_Name);
            Assert.Equal("Kiln", Title());
        }

        // The status page refreshes only while it is shown: once it is closed, the title bar shows
        // the realtime page again, and an edit kept open past its refresh time is still flagged
        // for saving.
        [Fact]
        public void ConfigDialog_ChangeAfterTheStatusPageIsFlaggedForSaving()
        {
            Drive(() => Tap(VertBar.VertBtns[3]), f => Key(f, 7));
            PR48RecorderTests.Pump(1500);
            int Status = -1;
            object Param = null;
            PR_Control.m_TitleBar.GetCurStatus(ref Status, ref Param);
            Assert.Equal(StatusID.MT_RT, Status);
            SetName("Instrument", DGlobal.Instrument.m_Name + "2", () => DGlobal.Instrument.m_Name, 1500);
            Assert.True(CfgData.s_SaveCfg);
        }

        // A timer's Type changed on its own is flagged for saving, though the change reselects
        // the timer's Day.
        [Fact]
        public void ConfigDialog_TimerTypeChangedAloneIsFlaggedForSaving()
        {
            ScheduleData Tmr = PR20_Global.TimerCfg[1];
            int Type = Tmr.m_Type == 2 ? 4 : 2;
            Configure(f =>
            {
                if (f is SelectDlg)
                {
                    Get<MyListBox>(f, "m_List").SelectedIndex = Type;
                    Press(Get<MyButton>(f, "BtnOK"));
                }
                else if (Page(f) is Cfg_Cfg)
                {
                    Select(f, "Timer");
                    Key(f, Tmr.m_Type == Type ? 7 : 6);
                }
                else if (Page(f).TabIdx != 1)
                    Page(f).TabIdx = 1;
                else
                {
                    Select(f, "Type");
                    Key(f, Get<CfgData>(Page(f), "m_Type").GetSelect() == Type ? 7 : 6);
                }
            });
            Assert.Equal(Type, Tmr.m_Type);
            Assert.True(CfgData.s_SaveCfg);
        }

        // The Set Job dialog starts on its job list: Down, with no list tapped, moves the list's
        // selection and the job box.
        [Fact]
        public void SetJobDialog_DownWithNoListTappedMovesTheJobList()
        {
            int Start = -1, Moved = -1;
            string Box = null, Below = "";
            Configure(f =>
            {
                if (f is SetJobDlg)
                {
                    ListBox Jobs = Get<MyListBox>(f, "JobList");
                    if (Start < 0)
                    {
                        Start = Jobs.SelectedIndex;
                        Below = Jobs.Items[Start + 1].ToString();
                        Press(Get<MyButton>(f, "BtnDn"));
                        return;
                    }
                    Moved = Jobs.SelectedIndex;
                    Box = Get<TextBox>(f, "JobBox").Text;
                    f.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    Select(f, Page(f) is Cfg_Cfg ? "Timer" : "Job1");
                    Key(f, Box == null ? 6 : 7);
                }
            });
            Assert.Equal(Start + 1, Moved);
            Assert.Equal(Below, Box);
        }

        // Set Job opened on a job with a stored target, and left with OK, keeps that target.
        [Fact]
        public void SetJobDialog_OKWithNoChangeKeepsTheStoredTarget()
        {
            ScheduleData Tmr = PR20_Global.TimerCfg[0];
            Tmr.m_Job1 = PR20_Global.JB_DO_LH_ON;
            Tmr.m_Job1Parm1 = 2;
            bool Done = false;
            Configure(f =>
            {
                if (f is SetJobDlg)
                {
                    Press(Get<MyButton>(f, "BtnOK"));
                    Done = true;
                }
                else if (Page(f) is Cfg_Cfg)
                {
                    Select(f, "Timer");
                    Key(f, Done ? 7 : 6);
                }
                else if (Page(f).TabIdx != 0)
                    Page(f).TabIdx = 0;
                else
                {
                    Select(f, "Job1");
                    Key(f, Done ? 7 : 6);
                }
            });
            Assert.True(Done);
            Assert.Equal(PR20_Global.JB_DO_LH_ON, Tmr.m_Job1);
            Assert.Equal(2, Tmr.m_Job1Parm1);
        }

        // A channel renamed in the configuration dialog keeps its realtime value box, which is
        // bound to its default name, also after a restart.
        [Fact]
        public void ConfigDialog_RenamedChannelKeepsItsValueBox()
        {
            SetName("AI", "Oven", () => PR20_Global.TagCfg[0].m_Tag.m_Name);
            Assert.Equal("Oven", PR20_Global.TagCfg[0].m_Tag.m_Name);
            Assert.Equal(PR20_Global.m_StAI, RealtimePageCtrl.Dgs[0].ValueTagIdx);
            PR48RecorderTests.Pump(1500);
            PR_Control.LoadConfig(PR20_Global.GetCurDir());
            Assert.Equal("Oven", PR20_Global.TagCfg[0].m_Tag.m_Name);
            Assert.Equal(PR20_Global.m_StAI, RealtimePageCtrl.Dgs[0].ValueTagIdx);
            SetName("AI", "AI1", () => PR20_Global.TagCfg[0].m_Tag.m_Name);
            Assert.Equal("AI1", PR20_Global.TagCfg[0].m_Tag.m_Name);
        }

        // Save writes the configuration to the storage (the recorder's USB storage), Load takes it
        // back and the recorder runs on it.
        [Fact]
        public void CfgSaveAndLoad_WriteAndReadTheStorage()
        {
            string Usb = DGlobal.ExternalStorage, Name = DGlobal.Instrument.m_Name;
            Configure(f => Key(f, File.Exists(Path.Combine(Usb, "TagCfg.bin")) ? 7 : 0));
            Assert.True(File.Exists(Path.Combine(Usb, "PanelCfg.bin")));

            DGlobal.Instrument.m_Name = "Changed";
            TagData AI1 = DGlobal.Tags[PR20_Global.m_StAI];
            Configure(f => Key(f, DGlobal.Instrument.m_Name == Name ? 7 : 1));
            Assert.Equal(Name, Title());
            Assert.NotSame(AI1, PR20_Global.TagCfg[0].m_Tag);
            double Value = PR20_Global.TagCfg[0].m_Tag.ValueDouble;
            PR48RecorderTests.Pump(500);
            Assert.NotEqual(Value, PR20_Global.TagCfg[0].m_Tag.ValueDouble);
        }
    }
}
