using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The DI page: one tab per channel of RecorderGlobal.m_DICfg.
    /// </summary>
    public class DIForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDI");
        }

        public void CreateTagList()
        {
            SetTabs(TagNames(RecorderGlobal.m_DICfg), RecorderGlobal.m_DIIdx);
        }

        public void GetDIData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyDIData()
        {
            return true;
        }
    }
}
