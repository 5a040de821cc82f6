using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PR48Recorder
{
    /// <summary>
    /// The layout the configuration pages share (as InstrumentForm and ClockForm): a borderless
    /// form with the title label1 on top and tabControl1, one tab per channel or entry, below.
    /// The editors of a tabbed page are one set, m_Editor, which moves into the tab shown.
    /// Switching tabs applies the entry shown (ApplyEntry), then loads the next one (GetEntry);
    /// a refused entry keeps its tab.
    /// </summary>
    public class PageForm : Form
    {
        protected Label label1;
        public TabControl tabControl1;
        protected Control m_Editor = null;
        // true while the page changes tabs itself: nothing is applied or loaded then
        protected bool m_Loading = false;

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
            // Deselecting comes while SelectedIndex is still the tab shown (Mono has moved it on by
            // Selecting, and does not repaint the tabs when Selecting is cancelled).
            tabControl1.Deselecting += new TabControlCancelEventHandler(tabControl1_Deselecting);
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
        }

        /// <summary>
        /// Writes the entry shown back; false (after a message) refuses it.
        /// </summary>
        protected virtual bool ApplyEntry()
        {
            return true;
        }

        /// <summary>
        /// Fills the editors from entry Idx.
        /// </summary>
        protected virtual void GetEntry(int Idx)
        {
        }

        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (!m_Loading && !ApplyEntry())
                e.Cancel = true;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Editor != null && tabControl1.SelectedTab != null)
                tabControl1.SelectedTab.Controls.Add(m_Editor);
            if (!m_Loading && tabControl1.SelectedIndex >= 0)
                GetEntry(tabControl1.SelectedIndex);
        }

        /// <summary>
        /// One tab per name, then the tab at Idx (the first when Idx is out of range) is selected.
        /// </summary>
        protected void SetTabs(string[] Names, int Idx)
        {
            m_Loading = true;
            tabControl1.TabPages.Clear();
            foreach (string Name in Names)
                tabControl1.TabPages.Add(Name);
            m_Loading = false;
            SelectTab(Idx);
        }

        /// <summary>
        /// Shows tab Idx (the first when Idx is out of range) and loads its entry, without
        /// applying the entry shown before.
        /// </summary>
        protected void SelectTab(int Idx)
        {
            if (Idx < 0 || Idx >= tabControl1.TabCount)
                Idx = 0;
            if (tabControl1.TabCount == 0)
                return;
            m_Loading = true;
            tabControl1.SelectedIndex = Idx;
            m_Loading = false;
            tabControl1_SelectedIndexChanged(tabControl1, EventArgs.Empty);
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

        /// <summary>
        /// The editors that make an entry itself (its name): Edit > Paste leaves them as they are.
        /// </summary>
        protected virtual Control[] PasteKeeps()
        {
            return new Control[0];
        }

        /// <summary>
        /// Edit > Copy: the values of the editors of the entry shown, in their order in m_Editor;
        /// null on a page without entry editors.
        /// </summary>
        public List<object> CopyEntry()
        {
            if (m_Editor == null || tabControl1.TabCount == 0)
                return null;
            List<object> Values = new List<object>();
            foreach (Control Ctrl in Editors(m_Editor, new List<Control>()))
            {
                if (Ctrl is ComboBox) Values.Add(((ComboBox)Ctrl).SelectedIndex);
                else if (Ctrl is NumericUpDown) Values.Add(((NumericUpDown)Ctrl).Value);
                else if (Ctrl is CheckBox) Values.Add(((CheckBox)Ctrl).Checked);
                else Values.Add(Ctrl.Text);
            }
            return Values;
        }

        /// <summary>
        /// Edit > Paste: Values (CopyEntry of the same page) go into the editors of the entry shown,
        /// but for PasteKeeps, and the page's own Apply writes them, as for a hand edit. False when
        /// nothing fits or the page refuses.
        /// </summary>
        public bool PasteEntry(List<object> Values)
        {
            List<Control> Ctrls = (m_Editor == null) ? new List<Control>() : Editors(m_Editor, new List<Control>());
            if (Values == null || tabControl1.TabCount == 0 || Values.Count != Ctrls.Count)
                return false;
            List<Control> Keeps = new List<Control>(PasteKeeps());
            // twice: a list whose items follow an editor before it is filled by the first pass
            for (int Pass = 0; Pass < 2; Pass++)
                for (int i = 0; i < Ctrls.Count; i++)
                {
                    if (Keeps.Contains(Ctrls[i])) continue;
                    if (Ctrls[i] is ComboBox) ((ComboBox)Ctrls[i]).SelectedIndex = Math.Min((int)Values[i], ((ComboBox)Ctrls[i]).Items.Count - 1);
                    else if (Ctrls[i] is NumericUpDown) ((NumericUpDown)Ctrls[i]).Value = (decimal)Values[i];
                    else if (Ctrls[i] is CheckBox) ((CheckBox)Ctrls[i]).Checked = (bool)Values[i];
                    else Ctrls[i].Text = (string)Values[i];
                }
            return ApplyEntry();
        }

        /// <summary>
        /// The text boxes, lists, number boxes and check boxes in Parent, in order, into Found.
        /// </summary>
        private static List<Control> Editors(Control Parent, List<Control> Found)
        {
            foreach (Control Ctrl in Parent.Controls)
            {
                if (Ctrl is TextBox || Ctrl is ComboBox || Ctrl is NumericUpDown || Ctrl is CheckBox)
                    Found.Add(Ctrl);
                else
                    Editors(Ctrl, Found);
            }
            return Found;
        }

        /// <summary>
        /// A caption Width wide at X, Y in m_Editor.
        /// </summary>
        protected Label AddLabel(int X, int Y, int Width)
        {
            Label Text = new Label();
            Text.SetBounds(X, Y, Width, 24);
            m_Editor.Controls.Add(Text);
            return Text;
        }

        /// <summary>
        /// A drop-down list at X, Y in m_Editor.
        /// </summary>
        protected ComboBox AddCombo(int X, int Y)
        {
            ComboBox Box = FieldPanel.NewList();
            Box.SetBounds(X, Y, 200, 27);
            m_Editor.Controls.Add(Box);
            return Box;
        }

        protected TextBox AddText(int X, int Y, int Width)
        {
            TextBox Box = new TextBox();
            Box.SetBounds(X, Y, Width, 27);
            m_Editor.Controls.Add(Box);
            return Box;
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
