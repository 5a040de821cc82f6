using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The timer page: one tab per scheduler of GlobalFunctions.Schedulers.
    /// </summary>
    public class TimerForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemTimer");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemTimer"), (DataStore.GlobalFunctions.Schedulers == null) ? 0 : DataStore.GlobalFunctions.Schedulers.Length), RecorderGlobal.m_TimerIdx);
        }

        public void GetTimerData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyTimerData()
        {
            return true;
        }
    }
}
