using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using LanguageTool;
using Xunit;

namespace Tests
{
    public class ControlsLibDialogTests
    {
        /// <summary> The main form the controls read "GetAlmList" and "TagDataStore" from by reflection. </summary>
        public class HostForm : Form
        {
            public List<TAlmList> GetAlmList { get; set; }
            public DataStore.DataStore TagDataStore { get; set; }
        }

        static HostForm NewHost()
        {
            HostForm Host = new HostForm();
            Host.Bounds = new Rectangle(0, 0, 800, 600);
            ControlsLib.GlobalFunctions.m_MainForm = Host;
            return Host;
        }

        static ListView FindListView(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                ListView Lv = c as ListView ?? FindListView(c);
                if (Lv != null) return Lv;
            }
            return null;
        }

        /// <summary> A finger on a keypad button: down, click, up, as WinForms raises them. </summary>
        static void Press(Control Dlg, string Caption)
        {
            foreach (Control c in Dlg.Controls)
            {
                if (c.Text != Caption || c is System.Windows.Forms.TextBox) continue;
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                foreach (string m in new[] { "OnMouseDown", "OnClick", "OnMouseUp" })
                {
                    Type t = m == "OnClick" ? typeof(EventArgs) : typeof(MouseEventArgs);
                    c.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { t }, null)
                        .Invoke(c, new object[] { m == "OnClick" ? EventArgs.Empty : e });
                }
                return;
            }
            throw new ArgumentException("no key " + Caption);
        }

        /// <summary>
        /// Shows the keypad modally and presses Keys one per timer tick. A message box that opens
        /// meanwhile is read and closed (Mono's MessageBoxForm keeps its text in msgbox_text).
        /// </summary>
        static DialogResult RunKeypad(NumericDlg Dlg, string[] Keys, List<string> Messages)
        {
            int Next = 0;
            Timer T = new Timer();
            T.Interval = 30;
            T.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.Close();
                    return;
                }
                // Pressed outside the tick, so a message box the key opens doesn't stop the timer.
                if (Next < Keys.Length)
                {
                    string Key = Keys[Next++];
                    Dlg.BeginInvoke((MethodInvoker)delegate { Press(Dlg, Key); });
                }
            };
            Dlg.Shown += delegate { T.Start(); };
            DialogResult r = Dlg.ShowDialog();
            T.Dispose();
            return r;
        }

        [Fact]
        public void NumericKeypadTakesKeysAndReturnsTheValue()
        {
            HostForm Host = NewHost();
            NumericDlg Dlg = new NumericDlg();
            Dlg.SetValueRange(0, 100);
            Dlg.First = true;
            Dlg.Result = "7";
            List<string> Msgs = new List<string>();
            Assert.Equal(DialogResult.OK, RunKeypad(Dlg, new[] { "Clr", "4", "2", ".", "5", "OK" }, Msgs));
            Assert.Equal("42.5", Dlg.Result);
            Assert.Empty(Msgs);
            Dlg.Dispose();
            Host.Dispose();
        }

        [Fact]
        public void NumericKeypadRefusesAValueOutOfRange()
        {
            HostForm Host = NewHost();
            NumericDlg Dlg = new NumericDlg();
            Dlg.SetValueRange(0, 100);
            Dlg.Result = "";
            List<string> Msgs = new List<string>();
            // OK on 150 shows the message and keeps the dialog open; only Cancel then closes it.
            Assert.Equal(DialogResult.Cancel, RunKeypad(Dlg, new[] { "1", "5", "0", "OK", "Cancel" }, Msgs));
            Assert.Equal(new[] { LangFuncs.GetString(Language.String.InvalidValueMsg) }, Msgs.ToArray());
            Assert.Equal("150", Dlg.Result);
            Dlg.Dispose();
            Host.Dispose();
        }

        static TAlmList Alarm(string Name, byte Type, double Value)
        {
            TAlmList a = new TAlmList();
            a.m_Name = Name;
            a.m_Type = Type;
            a.m_Value = Value;
            a.Status = 2;
            a.m_ActTime = 1700000000;
            return a;
        }

        [Fact]
        public void RealtimeAlarmBoxListsAlarmsAndShowsOneAcknowledged()
        {
            HostForm Host = NewHost();
            Host.GetAlmList = new List<TAlmList> { Alarm("TI101", 1, 85.5), Alarm("PI202", 4, 0.25) };
            RealtimeAlarmBox Box = new RealtimeAlarmBox();
            Box.Size = new Size(640, 200);
            Host.Controls.Add(Box);
            Box.InitialControl();
            Box.UpdateAlarm();

            ListView Lv = FindListView(Box);
            // Columns: No, Active Time, Acked, Type, Name, Value, Message, Group.
            Dictionary<string, ListViewItem> Rows = new Dictionary<string, ListViewItem>();
            foreach (ListViewItem it in Lv.Items)
                Rows[it.SubItems[4].Text] = it;
            Assert.Equal(2, Rows.Count);
            Assert.Equal("H", Rows["TI101"].SubItems[3].Text);
            Assert.Equal("LL", Rows["PI202"].SubItems[3].Text);
            Assert.Equal("", Rows["PI202"].SubItems[2].Text);

            // The host acknowledges the second alarm and raises the change flag.
            Host.GetAlmList[1].m_Acked = 1;
            ControlsLib.GlobalFunctions.AlmChangeFlg++;
            Box.UpdateAlarm();
            Assert.Equal("Y", Rows["PI202"].SubItems[2].Text);
            Assert.Equal("", Rows["TI101"].SubItems[2].Text);
            Host.Dispose();
        }

        [Fact]
        public void HistoricalTrendShowsTheRecordedValuesOfAPen()
        {
            string Dir = Path.Combine(Path.GetTempPath(), "ht" + Guid.NewGuid().ToString("N"));
            double[] Rtv = new double[1];
            DataStore.DataStore Store = new DataStore.DataStore(Dir, "", 1, Rtv, true, false);
            Store.m_Pens[0].Init(0, 0, 8, 1, 0, 10, 0, 1);     // tag 0, recorded every 1 s
            DateTime T0 = new DateTime(2024, 1, 1, 12, 0, 0);
            for (int i = 0; i < 60; i++)
            {
                Rtv[0] = i * 1.5;
                Store.Record(T0.AddSeconds(i));
            }
            HostForm Host = NewHost();
            Host.TagDataStore = Store;
            DataLogData[] OldLogs = DataStore.GlobalFunctions.DataLogs;
            ControlsLib.GlobalFunctions.DataLogList.Clear();
            DataStore.GlobalFunctions.DataLogs = new DataLogData[1];    // names the one log "DataLog1"

            HistoricalTrendBox Ht = new HistoricalTrendBox();
            ScreenFm Fm = new ScreenFm();
            try
            {
                // Its polling thread does not keep the program alive when it is not disposed.
                Assert.True(PR48RecorderTests.Get<System.Threading.Thread>(Ht, "WaitThread").IsBackground);
                MyHistPen Pen = new MyHistPen();
                Pen.DataSource = "DataLog1";
                Pen.Color = Color.Red;
                Pen.RangeLo = 0;
                Pen.RangeHi = 100;
                Ht.Pens.Add(Pen);
                // A pen whose source no data log records is bound and decoded without data.
                Ht.Pens.Add(new MyHistPen { DataSource = "DataLog9", Color = Color.Blue });
                Ht.Size = new Size(100, 80);
                Ht.GetTagSourceLst();
                Ht.InitialControl();
                Ht.PropertiesInited();
                Ht.UpdateHist(TrendBase.ZoomModes.PerDot, TimeSpan.FromSeconds(1));
                Ht.GetHistDataA(true);

                // The page of 100 one-second dots ends at the last sample: the dots before it
                // hold the recorded values in order.
                double[] Dots = Ht.m_HistData[0];
                Assert.Equal(0.0, Dots[41]);
                Assert.Equal(58 * 1.5, Dots[99]);
                Assert.Equal(DataStore.GlobalFunctions.NULL_DATA, Dots[40]);
                // Drawn, the pen's red line lies only over the dots that have values.
                Bitmap Bmp = new Bitmap(100, 80);
                using (Graphics g = Graphics.FromImage(Bmp))
                    Ht.Draw(g);
                int Left = 0, Right = 0;
                for (int x = 0; x < 100; x++)
                    for (int y = 0; y < 80; y++)
                        if (Bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                        {
                            if (x < 40) Left++; else Right++;
                        }
                Assert.Equal(0, Left);
                Assert.True(Right > 50);

                // The cursor dragged past the right edge stays on the last dot.
                Ht.SetParent(Fm);
                Assert.NotEqual(IntPtr.Zero, Ht.Handle);    // where the page decodes
                MethodInfo Down = typeof(HistoricalTrendBox).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                Down.Invoke(Ht, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1100, 40, 0) });
                Assert.Equal(58 * 1.5, Ht.IndexValues[0]);
                // Stepped back from the start of a page with a page before it, the cursor goes to
                // that page's last dot, and from there on back.
                for (int i = 60; i < 300; i++)
                {
                    Rtv[0] = i;
                    Store.Record(T0.AddSeconds(i));
                }
                Ht.UpdateHist(TrendBase.ZoomModes.PerDot, TimeSpan.FromSeconds(1));
                Ht.GetHistDataA(true);
                Down.Invoke(Ht, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 40, 0) });
                Ht.StepBackward();
                Assert.Equal(99, PR48RecorderTests.Get<int>(Ht, "m_CursorIdx"));
                Ht.StepBackward();
                Assert.Equal(98, PR48RecorderTests.Get<int>(Ht, "m_CursorIdx"));
                PR48RecorderTests.Pump(500);
                // Cleared, a trend wider than 214 dots shows the seconds up to now, one per dot.
                using (HistoricalTrendBox Wide = new HistoricalTrendBox())
                {
                    Wide.Size = new Size(300, 80);
                    Wide.ClearBuf();
                    Assert.Equal(TimeSpan.FromSeconds(300), Wide.PageEndTime - Wide.PageStartTime);
                }
            }
            finally
            {
                Ht.Dispose();
                Fm.Dispose();
                Host.Dispose();
                DataStore.GlobalFunctions.DataLogs = OldLogs;
                ControlsLib.GlobalFunctions.DataLogList.Clear();
                Directory.Delete(Dir, true);
            }
        }

        // The 48-channel model's realtime trend is as wide as its 1024-pixel page: one dot per
        // pixel column.
        [Fact]
        public void RealtimeTrendAsWideAsThe1024PixelPageIsDrawn()
        {
            using (RealtimeTrendBox Rt = new RealtimeTrendBox())
            using (Bitmap Bmp = new Bitmap(1024, 80))
            using (Graphics g = Graphics.FromImage(Bmp))
            {
                Rt.Pens.Add(new MyPen { TagBinding = "AI1", Color = Color.Red, RangeLo = 0, RangeHi = 100 });
                Rt.Size = Bmp.Size;
                Rt.PropertiesInited();
                Rt.Draw(g);
                Assert.Equal(DataStore.GlobalFunctions.NULL_DATA, Rt.m_HistData[0][1023]);
            }
        }
    }
}
