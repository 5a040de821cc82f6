using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The password page (security mode 0): the instrument password.
    /// </summary>
    public class SetPasswordForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("Password");
        }

        public void GetSecurityData()
        {
        }

        public bool ApplySecurityData()
        {
            return true;
        }
    }
}
