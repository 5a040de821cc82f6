using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The DO page: one tab per channel of RecorderGlobal.m_DOCfg.
    /// </summary>
    public class DOForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDO");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemDO"), RecorderGlobal.m_PR30_DO), RecorderGlobal.m_DOIdx);
        }

        public void GetDOData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyDOData()
        {
            return true;
        }
    }
}
