using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The DO page: one tab per channel of RecorderGlobal.m_DOCfg (audit group 4): the
    /// description and whether the output is reversed.
    /// </summary>
    public class DOForm : PageForm
    {
        private FieldPanel m_Fields = new FieldPanel();
        private TextBox DODesc = new TextBox();
        private ComboBox DOReverse = FieldPanel.NewList();

        public DOForm()
        {
            m_Fields.Add("S_TreeItemDesc", DODesc);
            m_Fields.Add("S_FormMessageReverse", DOReverse);
            m_Editor = m_Fields;
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDO");
            m_Fields.GetMultiLanguage();
            FieldPanel.SetItems(DOReverse, "Normal", "Reverse");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemDO"), RecorderGlobal.m_PR30_DO), RecorderGlobal.m_DOIdx);
        }

        public void GetDOData(int Idx)
        {
            SelectTab(Idx);
        }

        protected override void GetEntry(int Idx)
        {
            TagData Tag = RecorderGlobal.m_DOCfg[Idx].m_Tag;
            RecorderGlobal.m_DOIdx = Idx;
            DODesc.Text = Tag.m_Desc;
            FieldPanel.Select(DOReverse, Tag.m_Reverse);
        }

        protected override bool ApplyEntry()
        {
            return ApplyDOData();
        }

        /// <summary>
        /// Writes the channel shown back.
        /// </summary>
        public bool ApplyDOData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_DOIdx;
            if (tabControl1.TabCount == 0)
                return true;
            TagData Tag = RecorderGlobal.m_DOCfg[Idx].m_Tag;
            PageEdit.Text(ref Tag.m_Desc, DODesc, "4.1." + Idx.ToString());
            PageEdit.Combo(ref Tag.m_Reverse, DOReverse, "4.2." + Idx.ToString());
            return true;
        }
    }
}
