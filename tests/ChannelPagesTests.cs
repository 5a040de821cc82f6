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
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        /// <summary>
        /// MakeProject's configuration with AI1..AI3, Math1 (AI1+AI2) and Math2, DI1 and DI2, five
        /// events per AI and Math channel and two per DI.
        /// </summary>
        internal static string MakeChannelProject(string name)
        {
            string daq = MakeProject(name, "PR48Recorder");
            TagData[] tags = new TagData[160];
            for (int i = 0; i < tags.Length; i++)
                tags[i] = i < GlobalFunctions.Tags.Length ? GlobalFunctions.Tags[i] : new TagData();
            List<AlarmData> alarms = new List<AlarmData>();
            foreach (int tag in new[] { 41, 42, 43, 89, 90, 149, 150 })
            {
                tags[tag].m_Name = (tag < 89 ? "AI" + (tag - 40) : tag < 149 ? "Math" + (tag - 88) : "DI" + (tag - 148));
                tags[tag].m_ChType = 1;
                tags[tag].m_Decimal = 1;
                for (int e = 0; e < (tag < 149 ? 5 : 2); e++)
                    alarms.Add(new AlarmData { m_Tag = tag, m_Type = e, m_Active = 1, m_SetpointValue = 10 * e });
            }
            tags[89].m_MathExpr = "AI1+AI2";
            tags[90].m_MathExpr = "AI3*2";
            GlobalFunctions.Tags = tags;
            GlobalFunctions.Alarms = alarms.ToArray();
            GlobalFunctions.Header.AlarmDataCnt = alarms.Count;
            string data = Path.Combine(Hist, name, "_Data");
            GlobalFunctions.SaveCfgFile(data);
            GlobalFunctions.SaveTagFile(data);
            return daq;
        }

        internal static T Field<T>(object page, string name)
        {
            return (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        // The event editor's editor of event Idx in the row named Row (m_Setpoint, m_Type, ...).
        internal static T Event<T>(object page, string row, int idx)
        {
            return ((T[])Field<object>(Field<EventEditor>(page, "m_Events"), row))[idx];
        }

        // A click on the tree applies the page it leaves, as MainForm does.
        internal static void ClickTree(MainForm form)
        {
            form.GetType().GetMethod("treeView1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form.treeView1, EventArgs.Empty });
        }

        [Fact]
        public void AIPageEditsNameAndEventsAndSavesThem()
        {
            string daq = MakeChannelProject("AIJob");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            ChannelForm page = RecorderGlobal.m_ChannelForm;
            Assert.Equal(3, page.tabControl1.TabCount);
            Assert.Equal("AI1", Field<TextBox>(page, "ChName").Text);
            Assert.Equal("20.0", Event<TextBox>(page, "m_Setpoint", 2).Text);
            page.tabControl1.SelectedIndex = 1;
            Field<TextBox>(page, "ChName").Text = "Flow";
            Event<TextBox>(page, "m_Setpoint", 2).Text = "42.5";
            Event<JobPicker>(page, "m_Job1", 0).m_Job.SelectedIndex = 20;
            Event<JobPicker>(page, "m_Job1", 0).m_Param.SelectedIndex = 1;
            ClickTree(form);
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            Answer("Yes", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            page.tabControl1.SelectedIndex = 1;
            Assert.Equal("Flow", page.tabControl1.TabPages[1].Text);
            Assert.Equal("42.5", Event<TextBox>(page, "m_Setpoint", 2).Text);
            Assert.Equal(20, Event<JobPicker>(page, "m_Job1", 0).m_Job.SelectedIndex);
            Assert.Equal("Flow MaxMinAve", Event<JobPicker>(page, "m_Job1", 0).m_Param.Text);
            Close(form);
        }
    }
}
