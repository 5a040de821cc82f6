using System;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The controller page: one tab per controller tag of RecorderGlobal.m_ControllerTagCfg.
    /// </summary>
    public class ControllerForm : PageForm
    {
        public TabControl ControllertabControl { get { return tabControl1; } }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemController");
        }

        public void CreateTagList()
        {
            SetTabs(TagNames(RecorderGlobal.m_ControllerTagCfg), RecorderGlobal.m_ControllerIdx);
        }

        public void GetControllerData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyControllerData()
        {
            return true;
        }
    }
}
