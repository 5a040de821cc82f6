using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataStore;
using PR48Recorder;
using Xunit;
using static Tests.ChannelPagesTests;
using P = Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// The Display, Multi-batch, Batch, Start/Stop, Marker and Timer pages, driven through
    /// MainForm's tree, step buttons and Save, with the pages' own controls.
    /// </summary>
    public class DisplayBatchTimerTests : IDisposable
    {
        /// <summary>
        /// Runs the shared cleanup before the test as well as after.
        /// </summary>
        public DisplayBatchTimerTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        /// <summary>
        /// MakeProject's configuration with two display pages of two pens (AI1, AI2), two timers,
        /// two batches, a marker on page 1, firmware 170 (Start/Stop and Marker shown) and the
        /// batch runtime given.
        /// </summary>
        static string MakePagesProject(string name, byte batchRuntime)
        {
            // MakeProject leaves the tables loaded. They are edited here and saved into _Data
            // before OpenProject reads the project.
            string daq = P.MakeProject(name, "PR48Recorder");
            GlobalFunctions.Tags[41].m_ChType = GlobalFunctions.Tags[42].m_ChType = 1;
            GlobalFunctions.Instrument.m_Batch_Runtime = batchRuntime;
            // Two pens per page, so Pens[2] is page 2's first pen: AI2 at first, and
            // Pens[2].m_Source becomes 1 once it is set to AI1.
            GlobalFunctions.Pens = new PenData[] { new PenData(), new PenData(), new PenData(), new PenData() };
            GlobalFunctions.Pens[0].m_Source = 1;
            GlobalFunctions.Pens[2].m_Source = 2;
            GlobalFunctions.Displays = new DispData[] { new DispData(), new DispData() };
            GlobalFunctions.Displays[0].m_Mode = GlobalFunctions.Displays[1].m_Mode = 1;
            GlobalFunctions.Schedulers = new ScheduleData[] { new ScheduleData(), new ScheduleData() };
            // Timer 2 is type 3 with day 2, shown as Tuesday in a 7-entry day list.
            GlobalFunctions.Schedulers[1].m_Type = 3;
            GlobalFunctions.Schedulers[1].m_Day = 2;
            // Batch 1 keeps its default name, which is why the Batch page first shows an empty
            // name.
            GlobalFunctions.Batches = new BatchCfgData[] { new BatchCfgData(), new BatchCfgData() };
            GlobalFunctions.Batches[1].m_Name = "Lot B";
            GlobalFunctions.MarkerDatas = new MarkerData[] { new MarkerData() };
            GlobalFunctions.MarkerDatas[0].m_Text = "Heat on";
            GlobalFunctions.SaveCfgFile(Path.Combine(P.Hist, name, "_Data"));
            GlobalFunctions.SaveTagFile(Path.Combine(P.Hist, name, "_Data"));
            return daq;
        }

        /// <summary>
        /// The tree is clicked before the node changes, as a user's click would, so leaving the
        /// page takes the usual path.
        /// </summary>
        static void Select(MainForm form, string node)
        {
            ClickTree(form);
            form.treeView1.SelectedNode = P.Node(form, node);
        }

        static void SaveAndReopen(MainForm form, string daq)
        {
            ClickTree(form);
            Save(form);
            Reopen(form, daq);
        }

        [Fact]
        public void DisplayPagesEditPensAndModeAndAreSavedWithTheirAuditCodes()
        {
            string daq = MakePagesProject("DisplayJob", 0);
            MainForm form = P.OpenProject(daq);
            // With security mode 1, Save writes the changes to Change.ini.
            GlobalFunctions.Instrument.m_Security = 1;
            Select(form, "Display");
            DisplayForm page = RecorderGlobal.m_DisplayForm;
            Assert.Equal("AI1", P.Get<ComboBox[]>(page, "PenChannel")[0].Text);
            P.Get<ToolStripButton>(form, "ForwardButton").PerformClick();
            Assert.Equal(1, RecorderGlobal.m_PageIdx);
            Assert.Equal("AI2", P.Get<ComboBox[]>(page, "PenChannel")[0].Text);
            P.Get<ComboBox[]>(page, "PenChannel")[0].SelectedItem = "AI1";
            P.Get<ComboBox[]>(page, "PenColor")[0].SelectedIndex = 3;
            P.Get<ComboBox>(page, "PageMode").SelectedIndex = 2;
            ClickTree(form);
            P.Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            string changes = File.ReadAllText(Path.Combine(P.Hist, "DisplayJob", "_Data", "Change.ini"));
            // Each entry holds the value before the edit: the pen's channel was AI2 before it was
            // set to AI1.
            Assert.Contains("TreeItemDisplay2.Mode: Trend", changes);
            Assert.Contains("TreeItemDisplay2.Pen.FormMessageNo.1.TreeItemChannel: AI2", changes);
            // reopened without the login that security mode 1 asks for
            GlobalFunctions.Instrument.m_Security = 0;
            RecorderGlobal.m_Modified = true;
            SaveAndReopen(form, daq);
            Select(form, "Display");
            // The reopened page returns to the page index last shown.
            Assert.Equal(1, page.tabControl1.SelectedIndex);
            Assert.Equal("AI1", P.Get<ComboBox[]>(page, "PenChannel")[0].Text);
            Assert.Equal(3, P.Get<ComboBox[]>(page, "PenColor")[0].SelectedIndex);
            Assert.Equal(2, P.Get<ComboBox>(page, "PageMode").SelectedIndex);
            Assert.Equal(1, GlobalFunctions.Pens[2].m_Source);
            P.Close(form);
        }

        [Fact]
        public void BatchesAndTheMultiBatchDisplayAreEditedAndSaved()
        {
            // Batch runtime 2 makes the Display node open MultiBatchForm instead of DisplayForm.
            string daq = MakePagesProject("BatchJob", 2);
            MainForm form = P.OpenProject(daq);
            Select(form, "Display");
            MultiBatchForm display = RecorderGlobal.m_MultiBatchForm;
            Assert.True(display.Visible);
            Assert.Null(RecorderGlobal.m_DisplayForm);
            P.Get<ToolStripButton>(form, "FastForwardButton").PerformClick();
            Assert.Equal(1, RecorderGlobal.m_MultiBatchPageIdx);
            ((TextBox)typeof(DisplayForm).GetField("PageName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display)).Text = "Mixer";
            Select(form, "Batch");
            BatchForm batch = RecorderGlobal.m_BatchForm;
            Assert.Equal("", P.Get<TextBox>(batch, "BatchName").Text);
            P.Get<ToolStripButton>(form, "ForwardButton").PerformClick();
            Assert.Equal(1, RecorderGlobal.m_BatchIdx);
            Assert.Equal("Lot B", P.Get<TextBox>(batch, "BatchName").Text);
            P.Get<TextBox>(batch, "BatchName").Text = "Lot C";
            P.Get<TextBox>(batch, "BatchLot").Text = "42";
            // The job list position is the saved job number: index 5 is saved as m_Job1 5.
            P.Get<JobPicker>(batch, "BatchJob1").m_Job.SelectedIndex = 5;
            SaveAndReopen(form, daq);
            Assert.Equal(5, GlobalFunctions.Batches[1].m_Job1);
            // Multi-batch page 1 is stored in Displays[1].
            Assert.Equal("Mixer", GlobalFunctions.Displays[1].m_Name);
            Select(form, "Batch");
            Assert.Equal("Lot C", P.Get<TextBox>(batch, "BatchName").Text);
            Assert.Equal("42", P.Get<TextBox>(batch, "BatchLot").Text);
            P.Close(form);
        }

        [Fact]
        public void TimersEditTypeDayAndTimeAndAreSaved()
        {
            string daq = MakePagesProject("TimerJob", 0);
            MainForm form = P.OpenProject(daq);
            Select(form, "Timer");
            TimerForm page = RecorderGlobal.m_TimerForm;
            P.Get<ToolStripButton>(form, "ForwardButton").PerformClick();
            ComboBox day = P.Get<ComboBox>(page, "TimerDay");
            Assert.Equal(7, day.Items.Count);
            Assert.Equal("Tuesday", day.Text);
            P.Get<ComboBox>(page, "TimerType").SelectedIndex = 4;
            // Type 4 refills the day list. Index 6 shows 7 and index 30 shows 31, and m_Day stores
            // the index.
            Assert.Equal(32, day.Items.Count);
            day.SelectedIndex = 30;
            P.Get<TextBox>(page, "TimerHour").Text = "23";
            JobPicker job = P.Get<JobPicker>(page, "TimerJob2");
            job.m_Job.SelectedIndex = 10;
            // Job 10's parameter lists each timer and then All. Index 2 is saved and read back as
            // All.
            Assert.Equal(new[] { "TreeItemTimer1", "TreeItemTimer2", "All" }, job.m_Param.Items.Cast<string>());
            job.m_Param.SelectedIndex = 2;
            SaveAndReopen(form, daq);
            Select(form, "Timer");
            Assert.Equal(1, page.tabControl1.SelectedIndex);
            Assert.Equal(4, P.Get<ComboBox>(page, "TimerType").SelectedIndex);
            Assert.Equal("31", day.Text);
            Assert.Equal(23, GlobalFunctions.Schedulers[1].m_Hour);
            Assert.Equal(10, GlobalFunctions.Schedulers[1].m_Job2);
            Assert.Equal("All", job.m_Param.Text);
            P.Close(form);
        }

        // A type change refills the day list; the old day logged is the one the page showed.
        [Fact]
        public void ATimerTypeChangeLogsTheDayShownBefore()
        {
            MainForm form = P.OpenProject(MakePagesProject("TimerAudit", 0));
            GlobalFunctions.Instrument.m_Security = 1;
            Select(form, "Timer");
            TimerForm page = RecorderGlobal.m_TimerForm;
            P.Get<ToolStripButton>(form, "ForwardButton").PerformClick();
            // The first Save logs Tuesday, the day shown before the type change. The second logs
            // 7, the text at index 6.
            P.Get<ComboBox>(page, "TimerType").SelectedIndex = 4;
            P.Get<ComboBox>(page, "TimerDay").SelectedIndex = 6;
            Save(form);
            P.Get<ComboBox>(page, "TimerDay").SelectedIndex = 8;
            Save(form);
            string changes = File.ReadAllText(Path.Combine(P.Hist, "TimerAudit", "_Data", "Change.ini"));
            Assert.Contains("TreeItemTimer2.Time.TreeItemDay: Tuesday", changes);
            Assert.Contains("TreeItemTimer2.Time.TreeItemDay: 7", changes);
            Assert.Equal(8, GlobalFunctions.Schedulers[1].m_Day);
            P.Close(form);
        }

        // Nothing in the code keeps start/stop jobs: the page shows the job lists, unchangeable.
        [Fact]
        public void StartStopShowsItsJobListsWithNoJob()
        {
            MainForm form = P.OpenProject(MakePagesProject("StartJob", 0));
            Select(form, "Start/Stop");
            JobPicker job = P.Get<JobPicker>(RecorderGlobal.m_StartStopForm, "StartStopJob1");
            Assert.True(RecorderGlobal.m_StartStopForm.Visible);
            Assert.Equal(JobPicker.JobNames(), job.m_Job.Items.Cast<string>());
            // The list is the full job list, disabled, with the first entry selected.
            Assert.Equal(0, job.m_Job.SelectedIndex);
            Assert.False(job.m_Job.Enabled);
            P.Close(form);
        }

        [Fact]
        public void ATimeOutOfRangeIsRefusedAndThePageStays()
        {
            MainForm form = P.OpenProject(MakePagesProject("RefuseJob", 0));
            Select(form, "Timer");
            TimerForm page = RecorderGlobal.m_TimerForm;
            P.Get<TextBox>(page, "TimerHour").Text = "25";
            // Answer dismisses the refusal dialog with OK and returns its text.
            string seen = string.Join("|", P.Answer("OK", () => P.Get<ToolStripButton>(form, "ForwardButton").PerformClick()));
            Assert.Contains("must be >=0 and <=23", seen);
            // The refused hour keeps the timer on its first tab.
            Assert.Equal(0, page.tabControl1.SelectedIndex);
            // Leaving for another node is refused too, and the timer page stays.
            P.Answer("OK", () => Select(form, "Display"));
            Assert.True(page.Visible);
            // The refused value never reaches the schedule.
            Assert.Equal(0, GlobalFunctions.Schedulers[0].m_Hour);
            // A valid hour again, so leaving the page during Close meets no refusal.
            P.Get<TextBox>(page, "TimerHour").Text = "0";
            P.Close(form);
        }

        [Fact]
        public void MarkersAreEditedCopiedToAnotherPageAndSaved()
        {
            string daq = MakePagesProject("MarkerJob", 0);
            MainForm form = P.OpenProject(daq);
            Select(form, "Marker");
            MarkerForm page = RecorderGlobal.m_MarkerForm;
            TextBox text = P.Get<TextBox>(page, "MarkerText");
            Assert.Equal("Heat on", text.Text);
            text.Text = "Heat on\r\nDoor open";
            P.Get<Button>(page, "MarkerCopy").PerformClick();
            P.Get<ComboBox>(page, "MarkerPage").SelectedIndex = 1;
            // Page 2 has no marker, so its text is empty until the paste.
            Assert.Equal("", text.Text);
            P.Get<Button>(page, "MarkerPaste").PerformClick();
            SaveAndReopen(form, daq);
            Select(form, "Marker");
            Assert.Equal(new[] { "Heat on", "Door open" }, text.Lines);
            // Two lines on each of the two pages make 4 entries.
            Assert.Equal(4, GlobalFunctions.MarkerDatas.Length);
            P.Close(form);
        }
    }
}
