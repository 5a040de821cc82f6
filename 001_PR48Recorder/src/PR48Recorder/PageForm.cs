using System;
using System.Drawing;
using System.Windows.Forms;

namespace PR48Recorder
{
    /// <summary>
    /// The layout the configuration pages share (as InstrumentForm and ClockForm): a borderless
    /// form with the title label1 on top and tabControl1, one tab per channel or entry, below.
    /// The pages built on it show their entries; they edit nothing, so their Apply methods accept.
    /// </summary>
    public class PageForm : Form
    {
        protected Label label1;
        public TabControl tabControl1;

        public PageForm()
        {
            Panel panel1 = new Panel();
            label1 = new Label();
            tabControl1 = new TabControl();
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Dock = DockStyle.Top;
            panel1.Height = 37;
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label1.ForeColor = SystemColors.ActiveCaption;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            panel1.Controls.Add(label1);
            tabControl1.Dock = DockStyle.Fill;
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Font = new Font("Tahoma", 12F);
            FormBorderStyle = FormBorderStyle.None;
            ClientSize = new Size(959, 658);
        }

        /// <summary>
        /// One tab per name, then the tab at Idx (the first when Idx is out of range) is selected.
        /// </summary>
        protected void SetTabs(string[] Names, int Idx)
        {
            tabControl1.TabPages.Clear();
            foreach (string Name in Names)
                tabControl1.TabPages.Add(Name);
            SelectTab(Idx);
        }

        protected void SelectTab(int Idx)
        {
            if (Idx >= 0 && Idx < tabControl1.TabCount)
                tabControl1.SelectedIndex = Idx;
        }

        /// <summary>
        /// The tag names of a channel group, for SetTabs.
        /// </summary>
        protected static string[] TagNames(PRTagCfg[] Cfgs)
        {
            string[] Names = new string[(Cfgs == null) ? 0 : Cfgs.Length];
            for (int i = 0; i < Names.Length; i++)
                Names[i] = Cfgs[i].m_Tag.m_Name;
            return Names;
        }

        protected static string[] Numbered(string Text, int Count)
        {
            string[] Names = new string[Count];
            for (int i = 0; i < Count; i++)
                Names[i] = Text + (i + 1).ToString();
            return Names;
        }
    }
}
