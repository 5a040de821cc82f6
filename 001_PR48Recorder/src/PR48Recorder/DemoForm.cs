using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The demo page: the recorder's demo mode.
    /// </summary>
    public class DemoForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDemo");
        }

        public void GetDemoData()
        {
        }

        public bool ApplyDemoData()
        {
            return true;
        }
    }
}
