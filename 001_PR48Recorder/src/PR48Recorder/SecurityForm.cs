using System;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The user-account page (security mode other than 0): one tab per user of GlobalFunctions.Users.
    /// </summary>
    public class SecurityForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_FormMessageUserAccount");
        }

        public void GetSecurityData(int Idx)
        {
            string[] Names = new string[(GlobalFunctions.Users == null) ? 0 : GlobalFunctions.Users.Length];
            for (int i = 0; i < Names.Length; i++)
                Names[i] = (GlobalFunctions.Users[i] == null) ? "" : GlobalFunctions.Users[i].m_User;
            SetTabs(Names, Idx);
        }

        public bool ApplySecurityData()
        {
            return true;
        }
    }
}
