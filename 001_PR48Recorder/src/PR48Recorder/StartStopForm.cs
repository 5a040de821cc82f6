using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The start/stop page: the jobs run when recording starts and stops.
    /// </summary>
    public class StartStopForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemStart");
        }

        public void GetStartStopData(int Idx)
        {
        }
    }
}
