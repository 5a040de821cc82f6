using System;
using System.Windows.Forms;
using DataStore;
using PR48Recorder;
using Xunit;
using static Tests.ChannelPagesTests;
using static Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// Edit > Copy and Paste, through MainForm's menu items, on the AI page.
    /// </summary>
    public class CopyPasteTests : IDisposable
    {
        /// <summary>
        /// Runs PR48RecorderTests' cleanup before the test as well as after, so state left by an
        /// earlier failed test cannot carry over.
        /// </summary>
        public CopyPasteTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        static void Click(MainForm form, string item)
        {
            Get<ToolStripMenuItem>(form, item).PerformClick();
        }

        [Fact]
        public void PastedChannelTakesTheCopiedSettingsAndKeepsItsName()
        {
            string daq = MakeChannelProject("CopyJob");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "AI");
            ChannelForm page = RecorderGlobal.m_ChannelForm;
            Get<TextBox>(page, "ChUnit").Text = "bar";
            Get<TextBox>(page, "ChScaleHigh").Text = "777";
            Click(form, "CopyMenuItem");
            // The paste lands on the channel read back below as m_TagCfg[2]. It keeps its own name
            // AI3 but takes the copied unit and scale.
            Get<ToolStripButton>(form, "FastForwardButton").PerformClick();
            Click(form, "PasteMenuItem");
            Save(form);
            // The asserts read the project back from disk, so they check what Save wrote and not
            // the page's controls.
            Reopen(form, daq);
            TagData third = RecorderGlobal.m_TagCfg[2].m_Tag;
            Assert.Equal("AI3", third.m_Name);
            Assert.Equal("bar", third.m_Unit);
            Assert.Equal(777, third.m_ScaleHigh);
            Close(form);
        }

        // Paste with nothing copied, or onto another kind of page, changes nothing.
        [Fact]
        public void PasteWithNothingCopiedOrFromAnotherPageChangesNothing()
        {
            MainForm form = OpenProject(MakeChannelProject("EmptyPasteJob"));
            // A copy made on the Math page is a different kind of page from AI, so the first paste
            // has nothing usable.
            form.treeView1.SelectedNode = Node(form, "Math");
            Click(form, "CopyMenuItem");
            form.treeView1.SelectedNode = Node(form, "AI");
            Click(form, "PasteMenuItem");
            // The second paste follows UpdateCopyPasteList, which covers the nothing-copied case.
            RecorderGlobal.UpdateCopyPasteList();
            Click(form, "PasteMenuItem");
            // An empty m_MathExpr on all three AI tags shows the Math copy never landed.
            // m_Modified shows that neither paste marked the project changed.
            for (int i = 0; i < 3; i++)
                Assert.Equal("", RecorderGlobal.m_TagCfg[i].m_Tag.m_MathExpr);
            Assert.False(RecorderGlobal.m_Modified);
            Close(form);
        }
    }
}
