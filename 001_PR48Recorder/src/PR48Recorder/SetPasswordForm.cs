using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The password page (security mode 0): the instrument password, which NonSignatureLogin asks
    /// for when a project opens (none is asked while it is empty). It is typed twice.
    /// </summary>
    public class SetPasswordForm : PageForm
    {
        private EditorRows m_Rows = new EditorRows();
        private TextBox NewPassword = EditorRows.NewText(220);
        private TextBox ConfirmPassword = EditorRows.NewText(220);

        public SetPasswordForm()
        {
            tabControl1.TabPages.Add("");
            NewPassword.UseSystemPasswordChar = ConfirmPassword.UseSystemPasswordChar = true;
            m_Rows.Add(tabControl1.TabPages[0], "New password", NewPassword);
            m_Rows.Add(tabControl1.TabPages[0], "Confirm password", ConfirmPassword);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("Password");
            tabControl1.TabPages[0].Text = LangFuncs.GetString("Password");
            m_Rows.Translate();
        }

        public void GetSecurityData()
        {
            NewPassword.Text = ConfirmPassword.Text = GlobalFunctions.Instrument.m_Password;
        }

        /// <summary>
        /// The new password becomes the instrument's when its confirmation matches; otherwise it
        /// is refused.
        /// </summary>
        public bool ApplySecurityData()
        {
            if (NewPassword.Text != ConfirmPassword.Text)
            {
                PageEdit.Refuse(LangFuncs.GetString("PasswordConfirmMsg"), ConfirmPassword);
                return false;
            }
            if (GlobalFunctions.Instrument.m_Password != NewPassword.Text)
            {
                GlobalFunctions.Instrument.m_Password = NewPassword.Text;
                RecorderGlobal.m_Modified = true;
            }
            return true;
        }
    }
}
