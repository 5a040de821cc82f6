using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The DI page: one tab per channel of RecorderGlobal.m_DICfg, audit group 1: name,
    /// description, type, frequency and the 2 events. A name another channel has is refused (007
    /// Cfg_DI).
    /// </summary>
    public class DIForm : PageForm
    {
        private Panel m_Panel = new Panel();
        private GroupBox m_BasicGroup = new GroupBox();
        private GroupBox m_EventGroup = new GroupBox();
        private Label[] m_Labels = new Label[4];
        private static string[] m_Keys = { "Name", "S_TreeItemDesc", "Type", "S_FormMessageFrequency" };
        private static string[] m_Types = { "Disable", "Input" };
        private TextBox DIName = new TextBox();
        private TextBox DIDesc = new TextBox();
        private ComboBox DIType = FieldPanel.NewList();
        private TextBox DIFrequency = new TextBox();
        private EventEditor m_Events = new EventEditor(2, false);

        public DIForm()
        {
            Control[] Editors = { DIName, DIDesc, DIType, DIFrequency };
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.AutoScroll = true;
            m_Editor = m_Panel;
            // A channel name is held to at most 18 characters here.
            DIName.MaxLength = 18;
            for (int i = 0; i < Editors.Length; i++)
            {
                m_Labels[i] = new Label();
                // Four fields in two columns and two rows (column i % 2, row i / 2). For example,
                // i = 3 puts the label at (405, 59) and the editor at (590, 56).
                m_Labels[i].SetBounds(10 + (i % 2) * 395, 27 + (i / 2) * 32, 180, 24);
                Editors[i].SetBounds(195 + (i % 2) * 395, 24 + (i / 2) * 32, 200, Editors[i].Height);
                m_BasicGroup.Controls.Add(m_Labels[i]);
                m_BasicGroup.Controls.Add(Editors[i]);
            }
            // A height of 98 fits exactly the two rows of fields.
            m_BasicGroup.SetBounds(8, 4, 800, 98);
            m_EventGroup.Location = new Point(8, 108);
            m_Events.PutInGroup(m_EventGroup);
            m_Panel.Controls.Add(m_BasicGroup);
            m_Panel.Controls.Add(m_EventGroup);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDI");
            m_BasicGroup.Text = LangFuncs.GetString("S_FormMessageBasic");
            m_EventGroup.Text = LangFuncs.GetString("Events");
            for (int i = 0; i < m_Labels.Length; i++)
                m_Labels[i].Text = LangFuncs.GetString(m_Keys[i]);
            FieldPanel.SetItems(DIType, m_Types);
            m_Events.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            SetTabs(TagNames(RecorderGlobal.m_DICfg), RecorderGlobal.m_DIIdx);
        }

        public void GetDIData(int Idx)
        {
            SelectTab(Idx);
        }

        /// <summary>
        /// Writes the channel shown back; false, after a message, for a refused entry.
        /// </summary>
        public bool ApplyDIData()
        {
            return ApplyEntry();
        }

        protected override Control[] PasteKeeps()
        {
            // A paste leaves the name alone, because ApplyEntry refuses a name that another
            // channel already has.
            return new Control[] { DIName };
        }

        protected override void GetEntry(int Idx)
        {
            // ApplyEntry writes back to this index, not to the tab that is selected when it runs.
            RecorderGlobal.m_DIIdx = Idx;
            TagData Tag = RecorderGlobal.m_DICfg[Idx].m_Tag;
            DIName.Text = Tag.m_Name;
            DIDesc.Text = Tag.m_Desc;
            FieldPanel.Select(DIType, Tag.m_ChType);
            DIFrequency.Text = Tag.m_Frequency.ToString();
            m_Events.GetEvents(RecorderGlobal.m_DICfg[Idx].m_Alm, 0);
        }

        protected override bool ApplyEntry()
        {
            // With no channels there is nothing to write, so the apply counts as accepted.
            if (tabControl1.TabCount == 0)
                return true;
            // the entry GetEntry showed (Mono's Selecting has SelectedIndex at the next tab already)
            int Idx = RecorderGlobal.m_DIIdx;
            TagData Tag = RecorderGlobal.m_DICfg[Idx].m_Tag;
            string Ch = "." + Idx.ToString();
            // Every check runs before any write, so a refused entry leaves the channel unchanged.
            if (!PageEdit.IsNameFree(Tag, DIName) || !PageEdit.IsNumber(DIFrequency, m_Labels[3].Text, true) || !m_Events.CheckEvents())
                return false;
            // The tab caption follows the name only when PageEdit.Text reports a write.
            if (PageEdit.Text(ref Tag.m_Name, DIName, "1.1" + Ch))
                tabControl1.TabPages[Idx].Text = Tag.m_Name;
            PageEdit.Text(ref Tag.m_Desc, DIDesc, "1.2" + Ch);
            PageEdit.Combo(ref Tag.m_ChType, DIType, "1.3" + Ch);
            PageEdit.Number(ref Tag.m_Frequency, DIFrequency, "1.4" + Ch);
            // Event audit codes stay in group 1 after the four fields 1.1 to 1.4, with the same
            // channel suffix.
            m_Events.ApplyEvents("1", 5, Ch);
            // This runs on every accepted apply, even when no field changed.
            RecorderGlobal.UpdateJobOwners();
            return true;
        }
    }
}
