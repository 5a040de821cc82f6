using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The message page (no tree node opens it).
    /// </summary>
    public class PRMessageForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemMessage");
        }

        public bool ApplyInstruData()
        {
            return true;
        }
    }
}
