using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The AO page: one tab per channel of RecorderGlobal.m_AOCfg.
    /// </summary>
    public class AOForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemAO");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemAO"), RecorderGlobal.m_PR30_AO), RecorderGlobal.m_AOIdx);
        }

        public void GetAOData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyAOData()
        {
            return true;
        }
    }
}
