using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DataStore;
using PR48Recorder;
using Xunit;
using static Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// The AI, Math and DI pages, driven through MainForm's tree, the pages' own editors and
    /// File > Save, on a project with 3 AI, 2 Math and 2 DI channels and their events.
    /// </summary>
    public class ChannelPagesTests : IDisposable
    {
        public ChannelPagesTests()
        {
            // Resetting on entry as well as on exit means each test starts from the state that
            // PR48RecorderTests' Dispose leaves.
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        /// <summary>
        /// MakeProject's configuration with AI1..AI3, Math1 (AI1+AI2) and Math2, DI1 and DI2, five
        /// events per AI and Math channel and two per DI; names, when given, name these channels
        /// in that order instead of their codes.
        /// </summary>
        internal static string MakeChannelProject(string name, params string[] names)
        {
            int named = 0;
            string daq = MakeProject(name, "PR48Recorder");
            // The table is 160 tags long; existing tags are kept and the rest are new, empty
            // TagData.
            TagData[] tags = new TagData[160];
            for (int i = 0; i < tags.Length; i++)
                tags[i] = i < GlobalFunctions.Tags.Length ? GlobalFunctions.Tags[i] : new TagData();
            List<AlarmData> alarms = new List<AlarmData>();
            // Tags 41..43 are AI1..AI3, 89..90 are Math1..Math2 and 149..150 are DI1..DI2. For
            // example, tag 42 is named "AI2", 90 "Math2" and 150 "DI2".
            foreach (int tag in new[] { 41, 42, 43, 89, 90, 149, 150 })
            {
                // Given names are used up in the order of the tag array above, so the third name
                // goes to tag 43 (AI3).
                tags[tag].m_Name = named < names.Length ? names[named++] : (tag < 89 ? "AI" + (tag - 40) : tag < 149 ? "Math" + (tag - 88) : "DI" + (tag - 148));
                tags[tag].m_ChType = 1;
                tags[tag].m_Decimal = 1;
                // AI and Math tags (below 149) get five events and DI tags get two. Setpoints are
                // 10 × e, so event 2's setpoint is 20, shown as "20.0" with one decimal.
                for (int e = 0; e < (tag < 149 ? 5 : 2); e++)
                    alarms.Add(new AlarmData { m_Tag = tag, m_Type = e, m_Active = 1, m_SetpointValue = 10 * e });
            }
            // Tag 40 carries the memory event, with a single alarm left at default values.
            tags[40].m_Name = "MemoryAvailablePresent";
            alarms.Add(new AlarmData { m_Tag = 40 });
            tags[89].m_MathExpr = "AI1+AI2";
            tags[90].m_MathExpr = "AI3*2";
            GlobalFunctions.Tags = tags;
            GlobalFunctions.Alarms = alarms.ToArray();
            // The header's count is kept equal to the length of the alarm array.
            GlobalFunctions.Header.AlarmDataCnt = alarms.Count;
            string data = Path.Combine(Hist, name, "_Data");
            // Both files go to Hist/name/_Data, which is where opening the project reads them
            // from.
            GlobalFunctions.SaveCfgFile(data);
            GlobalFunctions.SaveTagFile(data);
            return daq;
        }

        // The event editor's editor of event Idx in the row named Row (m_Setpoint, m_Type, ...).
        internal static T Event<T>(object page, string row, int idx)
        {
            // Each row of the event editor is an array with one editor per event; idx selects the
            // event.
            return ((T[])Get<object>(Get<EventEditor>(page, "m_Events"), row))[idx];
        }

        // A click on the tree applies the page it leaves, as MainForm does.
        internal static void ClickTree(MainForm form)
        {
            // The click handler is private, so it is invoked through reflection with the tree as
            // the sender.
            form.GetType().GetMethod("treeView1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form.treeView1, EventArgs.Empty });
        }

        internal static void Save(MainForm form)
        {
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
        }

        internal static void Reopen(MainForm form, string daq)
        {
            // Opening the project asks a question, which is answered Yes.
            Answer("Yes", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
        }

        [Fact]
        public void AIPageEditsTheChannelAndItsEventsAndSavesThem()
        {
            string daq = MakeChannelProject("AIJob");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            ChannelForm page = RecorderGlobal.m_ChannelForm;
            Assert.Equal(3, page.tabControl1.TabCount);
            Assert.Equal("AI1", Get<TextBox>(page, "ChName").Text);
            Assert.Equal("20.0", Event<TextBox>(page, "m_Setpoint", 2).Text);
            // This moves to the second channel (AI2), so the edits below land on AI2.
            Get<ToolStripButton>(form, "ForwardButton").PerformClick();
            Get<TextBox>(page, "ChName").Text = "Flow";
            Get<ComboBox>(page, "LogSpeed").SelectedIndex = 3;
            Get<TextBox>(page, "ChScaleHigh").Text = "250";
            Event<TextBox>(page, "m_Setpoint", 2).Text = "42.5";
            Event<TextBox>(page, "m_Msg", 1).Text = "Too hot";
            // Job 20 with parameter 1 is shown after the reopen as "Flow MaxMinAve", so the
            // parameter list names the channel by its new name.
            Event<JobPicker>(page, "m_Job1", 0).m_Job.SelectedIndex = 20;
            Event<JobPicker>(page, "m_Job1", 0).m_Param.SelectedIndex = 1;
            // the step buttons apply the channel shown and load the next one
            Get<ToolStripButton>(form, "FastForwardButton").PerformClick();
            Assert.Equal("AI3", Get<TextBox>(page, "ChName").Text);
            Get<ToolStripButton>(form, "BackwardButton").PerformClick();
            Assert.Equal("Flow", Get<TextBox>(page, "ChName").Text);
            Save(form);
            Reopen(form, daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            page.tabControl1.SelectedIndex = 1;
            Assert.Equal("Flow", page.tabControl1.TabPages[1].Text);
            Assert.Equal(3, Get<ComboBox>(page, "LogSpeed").SelectedIndex);
            // "250" comes back as "250.0" because the channel keeps one decimal.
            Assert.Equal("250.0", Get<TextBox>(page, "ChScaleHigh").Text);
            Assert.Equal("42.5", Event<TextBox>(page, "m_Setpoint", 2).Text);
            Assert.Equal("Too hot", Event<TextBox>(page, "m_Msg", 1).Text);
            Assert.Equal(20, Event<JobPicker>(page, "m_Job1", 0).m_Job.SelectedIndex);
            Assert.Equal("Flow MaxMinAve", Event<JobPicker>(page, "m_Job1", 0).m_Param.Text);
            Close(form);
        }

        // The channels have names of their own; the expression names them by their codes.
        [Fact]
        public void MathPageEditsTheChannelAndSavesIt()
        {
            // The seven names replace the codes of AI1..AI3, Math1..Math2 and DI1..DI2 in that
            // order. In naming mode 0 the expression still reads "AI1+AI2".
            string daq = MakeChannelProject("MathJob", "Oven", "Flue", "Water", "Heat", "Loss", "Door", "Lid");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Math");
            ChannelForm page = RecorderGlobal.m_ChannelForm;
            Assert.Equal(2, page.tabControl1.TabCount);
            Assert.Equal("AI1+AI2", Get<TextBox>(page, "ChExpression").Text);
            Get<TextBox>(page, "ChName").Text = "Sum";
            Get<TextBox>(page, "ChExpression").Text = "AI1+AI3";
            Get<ComboBox>(page, "LogTrigger").SelectedIndex = 2;
            Get<TextBox>(page, "LogTolerance").Text = "0.25";
            Event<TextBox>(page, "m_Setpoint", 0).Text = "5.5";
            Event<JobPicker>(page, "m_Job2", 1).m_Job.SelectedIndex = 1;
            Event<JobPicker>(page, "m_Job2", 1).m_Param.SelectedIndex = 2;
            // Leaving the page applies it; Save alone would not take in edits that were never
            // applied.
            ClickTree(form);
            Save(form);
            Reopen(form, daq);
            form.treeView1.SelectedNode = Node(form, "Math");
            Assert.Equal("Sum", Get<TextBox>(page, "ChName").Text);
            Assert.Equal("AI1+AI3", Get<TextBox>(page, "ChExpression").Text);
            Assert.Equal(2, Get<ComboBox>(page, "LogTrigger").SelectedIndex);
            Assert.Equal("0.25", Get<TextBox>(page, "LogTolerance").Text);
            Assert.Equal("5.5", Event<TextBox>(page, "m_Setpoint", 0).Text);
            Assert.Equal(1, Event<JobPicker>(page, "m_Job2", 1).m_Job.SelectedIndex);
            Assert.Equal(2, Event<JobPicker>(page, "m_Job2", 1).m_Param.SelectedIndex);
            Close(form);
        }

        // Naming mode 1 (Instrument page): the switch rewrites the expressions' codes to the
        // channels' names, an expression names the channels by their names, and the switch back to
        // codes rewrites the names to codes.
        [Fact]
        public void MathExpressionsNameTheChannelsInNamingMode1()
        {
            string daq = MakeChannelProject("NamingJob", "Oven", "Flue", "Water");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Instrument");
            // Index 1 selects naming mode 1; the switch shows a message, which is answered OK.
            Get<ComboBox>(RecorderGlobal.m_InstrumentForm, "InsMathExpression").SelectedIndex = 1;
            Answer("OK", () => { ClickTree(form); form.treeView1.SelectedNode = Node(form, "Math"); });
            Assert.Equal("Oven+Flue", Get<TextBox>(RecorderGlobal.m_ChannelForm, "ChExpression").Text);
            Get<TextBox>(RecorderGlobal.m_ChannelForm, "ChExpression").Text = "Oven+Water";
            ClickTree(form);
            Save(form);
            Reopen(form, daq);
            Assert.Equal(1, GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr);
            // m_TagCfg[3] and [4] are Math1 and Math2, because the three AI channels come first.
            // Math2's "AI3*2" was rewritten to "Water*2" by the switch.
            Assert.Equal(new[] { "Oven+Water", "Water*2" }, new[] { RecorderGlobal.m_TagCfg[3].m_Tag.m_MathExpr, RecorderGlobal.m_TagCfg[4].m_Tag.m_MathExpr });
            form.treeView1.SelectedNode = Node(form, "Instrument");
            Get<ComboBox>(RecorderGlobal.m_InstrumentForm, "InsMathExpression").SelectedIndex = 0;
            Answer("OK", () => { ClickTree(form); form.treeView1.SelectedNode = Node(form, "Math"); });
            // Switching back to codes turns "Oven+Water" into "AI1+AI3".
            Assert.Equal(new[] { "AI1+AI3", "AI3*2" }, new[] { RecorderGlobal.m_TagCfg[3].m_Tag.m_MathExpr, RecorderGlobal.m_TagCfg[4].m_Tag.m_MathExpr });
            Close(form);
        }

        [Fact]
        public void MathPageRefusesAnInvalidExpression()
        {
            MainForm form = OpenProject(MakeChannelProject("ExprJob"));
            form.treeView1.SelectedNode = Node(form, "Math");
            Get<TextBox>(RecorderGlobal.m_ChannelForm, "ChExpression").Text = "AI1+";
            List<string> seen = Answer("OK", () => { ClickTree(form); form.treeView1.SelectedNode = Node(form, "DI"); });
            Assert.Contains("Expression", string.Join("|", seen));
            // The refused expression keeps the Math page shown and leaves the stored expression
            // unchanged.
            Assert.Equal(RecorderGlobal.PRConfigureDisplayForm.DispMathForm, RecorderGlobal.m_PRDisplayForm);
            Assert.Equal("AI1+AI2", RecorderGlobal.m_TagCfg[3].m_Tag.m_MathExpr);
            // A valid expression is restored so the page can be left when the form closes.
            Get<TextBox>(RecorderGlobal.m_ChannelForm, "ChExpression").Text = "AI1";
            Close(form);
        }

        // 007 Cfg_Math asks before a type change turns off the jobs that point at the channel.
        [Fact]
        public void MathTypeChangeIsRefusedWhileJobsPointAtTheChannel()
        {
            MainForm form = OpenProject(MakeChannelProject("TypeJob"));
            form.treeView1.SelectedNode = Node(form, "AI");
            ChannelForm page = RecorderGlobal.m_ChannelForm;
            // Job 21 with parameter 3 points AI1's first event at Math1.
            Event<JobPicker>(page, "m_Job1", 0).m_Job.SelectedIndex = 21;
            Event<JobPicker>(page, "m_Job1", 0).m_Param.SelectedIndex = 3;
            Assert.Equal("Math1", Event<JobPicker>(page, "m_Job1", 0).m_Param.Text);
            ClickTree(form);
            form.treeView1.SelectedNode = Node(form, "Math");
            Get<ComboBox>(page, "ChType").SelectedIndex = 2;
            // Answering No refuses the type change with a single question; answering Yes changes
            // the type and clears AI1's job that pointed at Math1.
            List<string> seen = Answer("No", () => Assert.False(page.ApplyPenData()));
            Assert.Single(seen);
            Assert.Equal(1, RecorderGlobal.m_TagCfg[3].m_Tag.m_ChType);
            Answer("Yes", () => Assert.True(page.ApplyPenData()));
            Assert.Equal(2, RecorderGlobal.m_TagCfg[3].m_Tag.m_ChType);
            Assert.Equal(0, RecorderGlobal.m_TagCfg[0].m_Alm[0].m_Job1);
            Close(form);
        }

        [Fact]
        public void DIPageEditsTheChannelAndSavesIt()
        {
            string daq = MakeChannelProject("DIJob");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "DI");
            DIForm page = RecorderGlobal.m_DIForm;
            Assert.Equal(2, page.tabControl1.TabCount);
            Assert.Equal("DI1", Get<TextBox>(page, "DIName").Text);
            Get<TextBox>(page, "DIName").Text = "Door";
            Get<TextBox>(page, "DIFrequency").Text = "50";
            Event<ComboBox>(page, "m_Type", 1).SelectedIndex = 2;
            Event<JobPicker>(page, "m_Job1", 1).m_Job.SelectedIndex = 5;
            ClickTree(form);
            Save(form);
            Reopen(form, daq);
            form.treeView1.SelectedNode = Node(form, "DI");
            Assert.Equal("Door", Get<TextBox>(page, "DIName").Text);
            Assert.Equal("50", Get<TextBox>(page, "DIFrequency").Text);
            Assert.Equal(2, Event<ComboBox>(page, "m_Type", 1).SelectedIndex);
            Assert.Equal(0.0, RecorderGlobal.m_DICfg[0].m_Alm[1].m_SetpointValue);
            Assert.Equal(5, Event<JobPicker>(page, "m_Job1", 1).m_Job.SelectedIndex);
            Close(form);
        }

        [Fact]
        public void DIPageRefusesANameAnotherChannelHas()
        {
            MainForm form = OpenProject(MakeChannelProject("DINameJob"));
            form.treeView1.SelectedNode = Node(form, "DI");
            // "DI2" is already DI2's name, so switching tab is refused with one message, the page
            // stays on tab 0, and DI1 keeps its name.
            Get<TextBox>(RecorderGlobal.m_DIForm, "DIName").Text = "DI2";
            List<string> seen = Answer("OK", () => RecorderGlobal.m_DIForm.tabControl1.SelectedIndex = 1);
            Assert.Single(seen);
            Assert.Equal(0, RecorderGlobal.m_DIForm.tabControl1.SelectedIndex);
            Assert.Equal("DI1", RecorderGlobal.m_DICfg[0].m_Tag.m_Name);
            // A unique name is restored so the page can be left when the form closes.
            Get<TextBox>(RecorderGlobal.m_DIForm, "DIName").Text = "DI1";
            Close(form);
        }

        // InstrumentForm's message button edits the memory event's message through ChannelForm.
        [Fact]
        public void EventMessageEditorEditsTheMemoryEventsMessage()
        {
            string daq = MakeChannelProject("MessageJob");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            form.treeView1.SelectedNode = Node(form, "Instrument");
            Fill(f =>
            {
                // Returning false lets other forms go to the "OK" answer instead.
                if (!(f is EventMessageForm))
                    return false;
                ((EventMessageForm)f).txtMessage.Text = "Memory low";
                f.AcceptButton.PerformClick();
                return true;
            }, "OK", () => RecorderGlobal.m_InstrumentForm.GetType().GetMethod("InstMessage_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(RecorderGlobal.m_InstrumentForm, new object[] { null, EventArgs.Empty }));
            Save(form);
            Reopen(form, daq);
            Assert.Equal("Memory low", RecorderGlobal.m_MemoryEvent.m_Msg);
            Close(form);
        }

        // In security mode 1 each change goes to Change.ini under its audit path with its old value.
        [Fact]
        public void ChangesAreLoggedWithTheirAuditCodeAndOldValue()
        {
            string daq = MakeChannelProject("AuditJob");
            // Security mode 1 and a level 9 user are saved to the configuration before Start, so
            // the login below finds them.
            GlobalFunctions.Instrument.m_Security = 1;
            GlobalFunctions.Users = new SecurityData[] { new SecurityData { m_User = "admin", m_Password = "pw", m_SecurityLevel = 9 } };
            GlobalFunctions.SaveCfgFile(Path.Combine(Hist, "AuditJob", "_Data"));
            MainForm form = Start();
            SystemPagesTests.Open(form, daq, "admin", "pw");
            form.treeView1.SelectedNode = Node(form, "DI");
            Get<TextBox>(RecorderGlobal.m_DIForm, "DIName").Text = "Door";
            Event<TextBox>(RecorderGlobal.m_DIForm, "m_Msg", 1).Text = "Open";
            Save(form);
            // Change.ini is written as UTF-16, so it is read with Encoding.Unicode.
            string log = File.ReadAllText(Path.Combine(Hist, "AuditJob", "_Data", "Change.ini"), System.Text.Encoding.Unicode);
            Assert.Contains("TreeItemDI1.Name: DI1", log);
            // Events are numbered from 1 in the log, so event index 1 appears as FormMessageNo.2.
            // Its old message was empty, so nothing follows ": ".
            Assert.Contains("TreeItemDI1.Events.FormMessageNo.2.TreeItemMessage: ", log);
            Close(form);
        }
    }
}
