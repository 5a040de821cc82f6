using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The AI and Math page (m_FormStyle "AI" or "Math"): one tab per channel of
    /// RecorderGlobal.m_TagCfg (AI from 0, Math from m_PR30_AI), audit group 0 (AI) or 2 (Math).
    /// </summary>
    public class ChannelForm : PageForm
    {
        public string m_FormStyle = "AI";
        private Panel m_Panel = new Panel();
        private GroupBox m_BasicGroup = new GroupBox();
        private GroupBox m_EventGroup = new GroupBox();
        private TextBox ChName = new TextBox();
        private TextBox ChDesc = new TextBox();
        private EventEditor m_Events = new EventEditor(5, true);
        private List<Label> m_Labels = new List<Label>();
        private List<string> m_Keys = new List<string>();

        public ChannelForm()
        {
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.AutoScroll = true;
            m_Editor = m_Panel;
            ChName.MaxLength = 18;
            m_BasicGroup.SetBounds(8, 4, 800, 30);
            Field(m_BasicGroup, "Name", ChName);
            Field(m_BasicGroup, "S_TreeItemDesc", ChDesc);
            m_EventGroup.SetBounds(8, m_BasicGroup.Bottom + 6, m_Events.Width + 16, m_Events.Height + 30);
            m_Events.Location = new Point(8, 24);
            m_EventGroup.Controls.Add(m_Events);
            m_Panel.Controls.Add(m_BasicGroup);
            m_Panel.Controls.Add(m_EventGroup);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString((m_FormStyle == "AI") ? "S_TreeItemAI" : "S_TreeItemMath");
            for (int i = 0; i < m_Labels.Count; i++)
                m_Labels[i].Text = LangFuncs.GetString(m_Keys[i]);
            m_BasicGroup.Text = LangFuncs.GetString("S_FormMessageBasic");
            m_EventGroup.Text = LangFuncs.GetString("Events");
            m_Events.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            PRTagCfg[] Cfgs = new PRTagCfg[(m_FormStyle == "AI") ? RecorderGlobal.m_PR30_AI : RecorderGlobal.m_PR30_MATH];
            Array.Copy(RecorderGlobal.m_TagCfg, Base(), Cfgs, 0, Cfgs.Length);
            SetTabs(TagNames(Cfgs), (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx);
        }

        public void GetPenData(int Idx)
        {
            SelectTab(Idx);
        }

        /// <summary>
        /// Writes the channel shown back; false, after a message, for a refused entry.
        /// </summary>
        public bool ApplyPenData()
        {
            return ApplyEntry();
        }

        /// <summary>
        /// The event-message editor: edits the message of Alarm (event Idx of the channel the
        /// calling page shows; Caller names that page: "Instrument" for its memory event, "AI",
        /// "Math", "DI", "External", "Controller"), logging the old text under that page's
        /// message leaf.
        /// </summary>
        public void ApplyEventMessage(object sender, AlarmData Alarm, int Idx, string Caller)
        {
            string Code = "";
            switch (Caller)
            {
                case "Instrument": Code = "16.33"; break;
                case "AI": Code = "0." + (61 + Idx).ToString() + "." + RecorderGlobal.m_AIIdx.ToString(); break;
                case "Math": Code = "2." + (61 + Idx).ToString() + "." + RecorderGlobal.m_MathIdx.ToString(); break;
                case "DI": Code = "1." + (9 + Idx).ToString() + "." + RecorderGlobal.m_DIIdx.ToString(); break;
                case "External": Code = "5." + (34 + Idx).ToString() + "." + RecorderGlobal.m_ExternalTagIdx.ToString(); break;
                case "Controller": Code = "6." + (30 + Idx).ToString() + "." + RecorderGlobal.m_ControllerIdx.ToString(); break;
            }
            Control Owner = sender as Control;
            EventMessageForm.Edit((Owner == null) ? null : Owner.FindForm(), Alarm, Code);
        }

        protected override void GetEntry(int Idx)
        {
            if (m_FormStyle == "AI")
                RecorderGlobal.m_AIIdx = Idx;
            else
                RecorderGlobal.m_MathIdx = Idx;
            PRTagCfg Cfg = RecorderGlobal.m_TagCfg[Base() + Idx];
            ChName.Text = Cfg.m_Tag.m_Name;
            ChDesc.Text = Cfg.m_Tag.m_Desc;
            m_Events.GetEvents(Cfg.m_Alm, Cfg.m_Tag.m_Decimal);
        }

        protected override bool ApplyEntry()
        {
            // the entry GetEntry showed (Mono's Selecting has SelectedIndex at the next tab already)
            int Idx = (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx;
            if (tabControl1.TabCount == 0)
                return true;
            PRTagCfg Cfg = RecorderGlobal.m_TagCfg[Base() + Idx];
            TagData Tag = Cfg.m_Tag;
            string Group = (m_FormStyle == "AI") ? "0" : "2";
            string Ch = "." + Idx.ToString();
            if (!PageEdit.IsNameFree(Tag, ChName) || !m_Events.CheckEvents())
                return false;
            if (PageEdit.Text(ref Tag.m_Name, ChName, Group + ".1" + Ch))
                tabControl1.TabPages[Idx].Text = Tag.m_Name;
            PageEdit.Text(ref Tag.m_Desc, ChDesc, Group + ".2" + Ch);
            m_Events.ApplyEvents(Group, 41, Ch);
            RecorderGlobal.UpdateReportList();
            RecorderGlobal.UpdateMaxMinAveList();
            RecorderGlobal.UpdateTolzSrcList();
            RecorderGlobal.UpdateJobOwners();
            return true;
        }

        // The first m_TagCfg entry of the page's channels.
        private int Base()
        {
            return (m_FormStyle == "AI") ? 0 : RecorderGlobal.m_PR30_AI;
        }

        // A caption (language key Key) and its editor, two pairs a row; the group grows to hold them.
        private void Field(GroupBox Group, string Key, Control Editor)
        {
            int n = Group.Controls.Count / 2;
            int x = 10 + (n % 2) * 395, y = 24 + (n / 2) * 32;
            Label Caption = new Label();
            Caption.SetBounds(x, y + 3, 180, 24);
            Editor.SetBounds(x + 185, y, 200, Editor.Height);
            Group.Controls.Add(Caption);
            Group.Controls.Add(Editor);
            Group.Height = y + 42;
            m_Labels.Add(Caption);
            m_Keys.Add(Key);
        }
    }
}
