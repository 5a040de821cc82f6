using System;
using System.IO;
using System.Windows.Forms;
using DataStore;
using PR48Recorder;
using Xunit;
using static Tests.PR48RecorderTests;
using P = Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// The AO, DO, External, Controller and Profile pages, driven through MainForm's tree, step
    /// buttons and File menu on a project with two entries of each.
    /// </summary>
    public class OutputControllerPageTests : IDisposable
    {
        /// <summary>
        /// Each test starts and ends with PR48RecorderTests' teardown.
        /// </summary>
        public OutputControllerPageTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        /// <summary>
        /// MakeProject's project plus two AO (a voltage and a current output), two DO, two
        /// external tags, two controllers and two profiles; the first profile's segments are
        /// stored out of order.
        /// </summary>
        private static string MakeProject(string name)
        {
            string daq = P.MakeProject(name, "PR48Recorder");
            // Grows the tag table so the indices used below, up to 317, exist. Only entries from
            // 50 on are replaced.
            Array.Resize(ref GlobalFunctions.Tags, 320);
            for (int i = 50; i < 320; i++)
                GlobalFunctions.Tags[i] = new TagData();
            string[] names = { "AO1", "AO2", "DO1", "DO2", "Ext1", "Ext2", "Oven_PV", "Dryer_PV" };
            // Paired by position with names: AO1 is tag 173, and so on through Dryer_PV at 317.
            int[] tags = { 173, 174, 185, 186, 220, 221, 316, 317 };
            for (int i = 0; i < tags.Length; i++)
            {
                GlobalFunctions.Tags[tags[i]].m_Name = names[i];
                GlobalFunctions.Tags[tags[i]].m_Desc = names[i] + " desc";
            }
            // AOPageEditsItsChannels expects this output to be shown as 0-5V with expression AI1.
            GlobalFunctions.Tags[173].m_ScaleIdx = 1;
            GlobalFunctions.Tags[173].m_MathExpr = "AI1";
            GlobalFunctions.Tags[173].m_RangeHigh = 100;
            // AO2 is the current output. Its output list offers 4-20mA as the third item.
            GlobalFunctions.Tags[174].m_ChType = 1;
            // Shown on the External page as ExtRegHigh 4095.
            GlobalFunctions.Tags[220].m_ScaleHigh = 4095;
            GlobalFunctions.Tags[220].m_RangeHigh = 100;
            // The alarms belong to Ext1, Ext2 and Oven_PV. Their setpoints appear on the External
            // and Controller pages, for example 80 for the Oven controller.
            GlobalFunctions.Alarms = new AlarmData[] { new AlarmData(), new AlarmData(), new AlarmData() };
            GlobalFunctions.Alarms[0].m_Tag = 220;
            GlobalFunctions.Alarms[0].m_SetpointValue = 42.5;
            GlobalFunctions.Alarms[1].m_Tag = 221;
            GlobalFunctions.Alarms[2].m_Tag = 316;
            GlobalFunctions.Alarms[2].m_SetpointValue = 80;
            GlobalFunctions.Header.AlarmDataCnt = 3;
            GlobalFunctions.Instrument.m_Plus = 1;
            GlobalFunctions.Ctrls = new CtrlData[] { new CtrlData(), new CtrlData() };
            GlobalFunctions.Ctrls[0].m_Name = "Oven";
            GlobalFunctions.Ctrls[1].m_Name = "Dryer";
            GlobalFunctions.Profiles = new ProfileCfg[] { new ProfileCfg(), new ProfileCfg() };
            GlobalFunctions.Profiles[0].m_Name = "Bake";
            GlobalFunctions.Profiles[1].m_Name = "Cool";
            // m_Index runs 2, 1, 0 and m_Value runs 100, 200, 300. The first two keep the default
            // m_Profile and belong to Bake, as ProSegments = 2 expects, and the third belongs to
            // Cool.
            GlobalFunctions.Segments = new SegmentData[3];
            for (int i = 0; i < 3; i++)
            {
                GlobalFunctions.Segments[i] = new SegmentData();
                GlobalFunctions.Segments[i].m_Index = 2 - i;
                GlobalFunctions.Segments[i].m_Value = 100 * (i + 1);
            }
            GlobalFunctions.Segments[2].m_Profile = 1;
            string data = Path.Combine(P.Hist, name, "_Data");
            // Both files go to the project's _Data folder so that OpenProject loads this setup.
            GlobalFunctions.SaveCfgFile(data);
            GlobalFunctions.SaveTagFile(data);
            return daq;
        }

        private static MainForm Show(MainForm form, string node)
        {
            form.treeView1.SelectedNode = P.Node(form, node);
            return form;
        }

        private static void Step(MainForm form, string button)
        {
            Get<ToolStripButton>(form, button).PerformClick();
        }

        private static void SaveAndReopen(MainForm form, string daq)
        {
            ChannelPagesTests.Save(form);
            ChannelPagesTests.Reopen(form, daq);
        }

        // Naming mode 1 names the second controller's PV in an AO expression by its channel.
        [Fact]
        public void NamingMode1NamesEachControllersChannel()
        {
            string daq = MakeProject("CtrlNamingJob");
            GlobalFunctions.Tags[173].m_MathExpr = "C2_PV";
            // The tag file was already saved by MakeProject, so the changed expression must be
            // saved again before opening.
            GlobalFunctions.SaveTagFile(Path.Combine(P.Hist, "CtrlNamingJob", "_Data"));
            MainForm form = Show(P.OpenProject(daq), "Instrument");
            // Leaving the page after changing the mode raises a dialog, which is answered OK
            // below.
            Get<ComboBox>(RecorderGlobal.m_InstrumentForm, "InsMathExpression").SelectedIndex = 1;
            Answer("OK", () => { ChannelPagesTests.ClickTree(form); Show(form, "AO"); });
            // C2_PV is renamed to the second controller's channel tag, Dryer_PV (tag 317).
            Assert.Equal("Dryer_PV", Get<TextBox>(RecorderGlobal.m_AOForm, "AOExpression").Text);
            P.Close(form);
        }

        [Fact]
        public void AOPageEditsItsChannels()
        {
            string daq = MakeProject("AOJob");
            MainForm form = Show(P.OpenProject(daq), "AO");
            AOForm page = RecorderGlobal.m_AOForm;
            Assert.Equal("AO1 desc", Get<TextBox>(page, "AODesc").Text);
            Assert.Equal("0-5V", Get<ComboBox>(page, "AOOutput").Text);
            Assert.Equal("AI1", Get<TextBox>(page, "AOExpression").Text);
            Get<TextBox>(page, "AODesc").Text = "Damper";
            Get<ComboBox>(page, "AOOutput").SelectedIndex = 3;
            Get<TextBox>(page, "AORangeHigh").Text = "50.5";
            Step(form, "ForwardButton");
            Assert.Equal(1, RecorderGlobal.m_AOIdx);
            // The forward step moved to AO2, whose output list differs from AO1's.
            Assert.Equal("4-20mA", Get<ComboBox>(page, "AOOutput").Items[2]);
            SaveAndReopen(form, daq);
            Show(form, "AO");
            // After reopening, the page shows AO2, so this returns to the first channel.
            Step(form, "FastBackwardButton");
            // Read again after reopening instead of reusing the earlier reference.
            page = RecorderGlobal.m_AOForm;
            Assert.Equal("Damper", Get<TextBox>(page, "AODesc").Text);
            // SelectedIndex 3 is shown as 0-10V and gives m_ScaleHigh 10.
            Assert.Equal("0-10V", Get<ComboBox>(page, "AOOutput").Text);
            Assert.Equal("50.5", Get<TextBox>(page, "AORangeHigh").Text);
            Assert.Equal(10, GlobalFunctions.Tags[173].m_ScaleHigh);
            P.Close(form);
        }

        [Fact]
        public void AOPageRefusesAnEnabledOutputWithoutExpression()
        {
            MainForm form = Show(P.OpenProject(MakeProject("AORefused")), "AO");
            Get<TextBox>(RecorderGlobal.m_AOForm, "AOExpression").Text = "";
            string seen = string.Join("|", P.Answer("OK", () => Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick()));
            Assert.Contains("Expression cannot be empty", seen);
            // The refused save leaves the tag's expression unchanged.
            Assert.Equal("AI1", GlobalFunctions.Tags[173].m_MathExpr);
            P.Answer("OK", () => Step(form, "ForwardButton"));
            // The step forward is refused too, and the page stays on the first tab.
            Assert.Equal(0, RecorderGlobal.m_AOForm.tabControl1.SelectedIndex);
            Get<TextBox>(RecorderGlobal.m_AOForm, "AOExpression").Text = "AI1+";
            seen = string.Join("|", P.Answer("OK", () => Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick()));
            Assert.Contains("Expression is not valid", seen);
            // Left valid before Close.
            Get<TextBox>(RecorderGlobal.m_AOForm, "AOExpression").Text = "AI2";
            P.Close(form);
        }

        [Fact]
        public void DOPageEditsItsChannels()
        {
            string daq = MakeProject("DOJob");
            MainForm form = Show(P.OpenProject(daq), "DO");
            DOForm page = RecorderGlobal.m_DOForm;
            Step(form, "ForwardButton");
            Assert.Equal("DO2 desc", Get<TextBox>(page, "DODesc").Text);
            Get<TextBox>(page, "DODesc").Text = "Horn";
            Get<ComboBox>(page, "DOReverse").SelectedIndex = 1;
            SaveAndReopen(form, daq);
            Show(form, "DO");
            // The page reopens on the tab last shown.
            Assert.Equal(1, RecorderGlobal.m_DOForm.tabControl1.SelectedIndex);
            Assert.Equal("Horn", Get<TextBox>(RecorderGlobal.m_DOForm, "DODesc").Text);
            Assert.Equal(1, Get<ComboBox>(RecorderGlobal.m_DOForm, "DOReverse").SelectedIndex);
            P.Close(form);
        }

        [Fact]
        public void ExternalTagPageEditsItsTags()
        {
            string daq = MakeProject("ExternalJob");
            MainForm form = Show(P.OpenProject(daq), "External");
            ExternalTagForm page = RecorderGlobal.m_ExternalTagForm;
            Assert.Equal("Ext1", Get<TextBox>(page, "ExtName").Text);
            Assert.Equal("4095", Get<TextBox>(page, "ExtRegHigh").Text);
            Get<TextBox>(page, "ExtName").Text = "Flow";
            Get<ComboBox>(page, "ExtModbusType").SelectedIndex = 1;
            Get<TextBox>(page, "ExtHigh").Text = "250.5";
            // The setpoint box of the first alarm event for this tag.
            ChannelPagesTests.Event<TextBox>(page, "m_Setpoint", 0).Text = "42";
            Step(form, "ForwardButton");
            // On leaving, the tab caption follows the edited name.
            Assert.Equal("Flow", page.tabControl1.TabPages[0].Text);
            Assert.Equal("Ext2", Get<TextBox>(page, "ExtName").Text);
            SaveAndReopen(form, daq);
            Show(form, "External");
            Step(form, "FastBackwardButton");
            page = RecorderGlobal.m_ExternalTagForm;
            Assert.Equal("Flow", Get<TextBox>(page, "ExtName").Text);
            Assert.Equal(1, Get<ComboBox>(page, "ExtModbusType").SelectedIndex);
            Assert.Equal("250.5", Get<TextBox>(page, "ExtHigh").Text);
            // The saved setpoint 42 is shown back as 42.0.
            Assert.Equal("42.0", ChannelPagesTests.Event<TextBox>(page, "m_Setpoint", 0).Text);
            P.Close(form);
        }

        // Ext1 has 0 decimals: its setpoint 42.5 is shown as 43, and kept while no one edits it.
        [Fact]
        public void ASetpointLeftAloneIsKeptAndNotLogged()
        {
            string daq = MakeProject("SetpointJob");
            MainForm form = Show(P.OpenProject(daq), "External");
            // Security is switched on after opening, so Change.ini would record any edit from here
            // on.
            GlobalFunctions.Instrument.m_Security = 1;
            Assert.Equal("43", ChannelPagesTests.Event<TextBox>(RecorderGlobal.m_ExternalTagForm, "m_Setpoint", 0).Text);
            Step(form, "ForwardButton");
            ChannelPagesTests.Save(form);
            string data = Path.Combine(P.Hist, "SetpointJob", "_Data");
            // The stored value stays 42.5, not the 43 that was displayed.
            Assert.Contains("<m_SetpointValue>42.5</m_SetpointValue>", File.ReadAllText(Path.Combine(data, "PanelCfg.bin")));
            // No edit was made, so no change log is written.
            Assert.False(File.Exists(Path.Combine(data, "Change.ini")));
            P.Close(form);
        }

        [Fact]
        public void ExternalTagPageRefusesAnotherChannelsName()
        {
            MainForm form = Show(P.OpenProject(MakeProject("ExternalName")), "External");
            // AI2 already names another channel.
            Get<TextBox>(RecorderGlobal.m_ExternalTagForm, "ExtName").Text = "AI2";
            string seen = string.Join("|", P.Answer("OK", () => Step(form, "ForwardButton")));
            Assert.Contains("Name conflicted", seen);
            Assert.Equal(0, RecorderGlobal.m_ExternalTagForm.tabControl1.SelectedIndex);
            // The refused name never reaches the tag.
            Assert.Equal("Ext1", GlobalFunctions.Tags[220].m_Name);
            Get<TextBox>(RecorderGlobal.m_ExternalTagForm, "ExtName").Text = "Ext1";
            P.Close(form);
        }

        [Fact]
        public void ControllerPageEditsItsControllers()
        {
            string daq = MakeProject("ControllerJob");
            MainForm form = Show(P.OpenProject(daq), "Controller");
            ControllerForm page = RecorderGlobal.m_ControllerForm;
            Assert.Equal(2, page.ControllertabControl.TabCount);
            Assert.Equal("Oven", Get<TextBox>(page, "CtrlName").Text);
            Assert.Equal("Oven_PV", Get<TextBox>(page, "ChName").Text);
            Assert.Equal("80", ChannelPagesTests.Event<TextBox>(page, "m_Setpoint", 0).Text);
            Get<TextBox>(page, "CtrlName").Text = "Kiln";
            Get<TextBox>(page, "CtrlParameter").Text = "P=5";
            Get<ComboBox>(page, "ChType").SelectedIndex = 1;
            ChannelPagesTests.Event<TextBox>(page, "m_Setpoint", 0).Text = "95";
            SaveAndReopen(form, daq);
            Show(form, "Controller");
            page = RecorderGlobal.m_ControllerForm;
            Assert.Equal("Kiln", Get<TextBox>(page, "CtrlName").Text);
            Assert.Equal("P=5", Get<TextBox>(page, "CtrlParameter").Text);
            Assert.Equal(1, Get<ComboBox>(page, "ChType").SelectedIndex);
            Assert.Equal("95", ChannelPagesTests.Event<TextBox>(page, "m_Setpoint", 0).Text);
            P.Close(form);
        }

        [Fact]
        public void ProfilePageEditsProfilesAndAddsSegments()
        {
            string daq = MakeProject("ProfileJob");
            MainForm form = Show(P.OpenProject(daq), "Profile");
            ProfileForm page = RecorderGlobal.m_ProfileForm;
            Assert.Equal("Bake", Get<TextBox>(page, "ProName").Text);
            Assert.Equal(2, Get<NumericUpDown>(page, "ProSegments").Value);
            // segments are shown in m_Index order: the second stored one first
            Assert.Equal("200", Get<TextBox>(page, "SegValue").Text);
            Get<TextBox>(page, "ProName").Text = "Bake 2";
            Get<TextBox>(page, "SegValue").Text = "250";
            // Raising Bake to three segments adds a new segment, so the array grows from 3 to 4.
            Get<NumericUpDown>(page, "ProSegments").Value = 3;
            Get<ComboBox>(page, "ProSegment").SelectedIndex = 2;
            Get<TextBox>(page, "SegValue").Text = "20";
            Get<ComboBox>(page, "SegHoldBack").SelectedIndex = 3;
            Get<JobPicker>(page, "SegJob").m_Job.SelectedIndex = 4;
            Get<JobPicker>(page, "ProJob2").m_Job.SelectedIndex = 3;
            Assert.Equal(4, GlobalFunctions.Segments.Length);
            SaveAndReopen(form, daq);
            Show(form, "Profile");
            page = RecorderGlobal.m_ProfileForm;
            Assert.Equal("Bake 2", Get<TextBox>(page, "ProName").Text);
            Assert.Equal(3, Get<NumericUpDown>(page, "ProSegments").Value);
            Assert.Equal("250", Get<TextBox>(page, "SegValue").Text);
            Get<ComboBox>(page, "ProSegment").SelectedIndex = 2;
            Assert.Equal("20", Get<TextBox>(page, "SegValue").Text);
            Assert.Equal(3, Get<ComboBox>(page, "SegHoldBack").SelectedIndex);
            Assert.Equal(4, Get<JobPicker>(page, "SegJob").m_Job.SelectedIndex);
            Assert.Equal(3, Get<JobPicker>(page, "ProJob2").m_Job.SelectedIndex);
            // The added third segment of Bake gets m_Index 3.
            Assert.Equal(3, RecorderGlobal.m_ProCfg[0].m_Segments[2].m_Index);
            P.Close(form);
        }

        // Removed segments belong to no profile; the next added one reuses such a segment.
        [Fact]
        public void ProfilePageRemovesAndReusesSegments()
        {
            MainForm form = Show(P.OpenProject(MakeProject("SegmentJob")), "Profile");
            ProfileForm page = RecorderGlobal.m_ProfileForm;
            // Bake shows segment 1 (m_Index 1) before segment 0 (m_Index 2). Cutting it to one
            // segment frees segment 0.
            Get<NumericUpDown>(page, "ProSegments").Value = 1;
            Assert.Equal(-1, GlobalFunctions.Segments[0].m_Profile);
            Step(form, "ForwardButton");
            Get<NumericUpDown>(page, "ProSegments").Value = 2;
            // Cool's new segment reuses the freed segment 0, so the array does not grow.
            Assert.Equal(3, GlobalFunctions.Segments.Length);
            Assert.Equal(new[] { 2, 0 }, RecorderGlobal.m_ProCfg[1].m_SegIdx.ToArray());
            Assert.Equal(1, GlobalFunctions.Segments[0].m_Profile);
            P.Close(form);
        }

        [Fact]
        public void ChangesAreLoggedWithTheirAuditCodes()
        {
            string daq = MakeProject("AuditJob");
            MainForm form = Show(P.OpenProject(daq), "AO");
            GlobalFunctions.Instrument.m_Security = 1;
            Get<TextBox>(RecorderGlobal.m_AOForm, "AODesc").Text = "Damper";
            Step(form, "ForwardButton");
            Get<TextBox>(RecorderGlobal.m_AOForm, "AODesc").Text = "Fan";
            // Leaving the AO page logs both channels' edits. Each log line carries the value
            // before the edit.
            ChannelPagesTests.ClickTree(form);
            Show(form, "Profile");
            Get<TextBox>(RecorderGlobal.m_ProfileForm, "SegValue").Text = "1";
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            string log = File.ReadAllText(Path.Combine(P.Hist, "AuditJob", "_Data", "Change.ini"));
            Assert.Contains("TreeItemAO1.TreeItemDesc: AO1 desc", log);
            Assert.Contains("TreeItemAO2.TreeItemDesc: AO2 desc", log);
            // The first shown Bake segment held 200 before it was set to 1.
            Assert.Contains("TreeItemProfile1.FormMessageSegments1.Value: 200", log);
            P.Close(form);
        }
    }
}
