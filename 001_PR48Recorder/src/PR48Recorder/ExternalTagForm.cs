using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The external (Modbus) tag page: one tab per tag of RecorderGlobal.m_ExtTagCfg.
    /// </summary>
    public class ExternalTagForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemExternal");
        }

        public void CreateTagList()
        {
            SetTabs(TagNames(RecorderGlobal.m_ExtTagCfg), RecorderGlobal.m_ExternalTagIdx);
        }

        public void GetExtTagData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyExtTagData()
        {
            return true;
        }
    }
}
