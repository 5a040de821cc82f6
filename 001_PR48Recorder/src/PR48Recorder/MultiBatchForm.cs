using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The display page with batch runtime 2 or more: one tab per display of RecorderGlobal.m_DisCfg.
    /// </summary>
    public class MultiBatchForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDisplay");
        }

        public void CreatePageList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemDisplay"), RecorderGlobal.m_PR30_DISPLAY), RecorderGlobal.m_MultiBatchPageIdx);
        }

        public void GetDisplayData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyDisplayData()
        {
            return true;
        }
    }
}
