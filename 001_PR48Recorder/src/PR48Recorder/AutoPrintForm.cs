using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The auto-print page: printout and report settings.
    /// </summary>
    public class AutoPrintForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemAutoPrint");
        }

        public void GetAutoPrint()
        {
        }

        public bool ApplyAutoPrint()
        {
            return true;
        }
    }
}
