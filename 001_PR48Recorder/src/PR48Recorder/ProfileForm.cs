using System;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The set-point profile page: one tab per profile of RecorderGlobal.m_ProCfg.
    /// </summary>
    public class ProfileForm : PageForm
    {
        public TabControl ProfileTabControl { get { return tabControl1; } }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemProfile");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemProfile"), (RecorderGlobal.m_ProCfg == null) ? 0 : RecorderGlobal.m_ProCfg.Length), RecorderGlobal.m_ProfileIdx);
        }

        public void GetProfileData(int Idx, bool Reload)
        {
            SelectTab(Idx);
        }

        public bool ApplyProfileData()
        {
            return true;
        }
    }
}
