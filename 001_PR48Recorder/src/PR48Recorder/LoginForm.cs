using System;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The login prompt of SignatureLogin (user and password) and NonSignatureLogin (password only).
    /// </summary>
    public class LoginForm : Form
    {
        /// <summary>
        /// Public so the caller can read both entries after the dialog closes.
        /// </summary>
        public TextBox UserName = new TextBox();
        public TextBox Password = new TextBox();

        public LoginForm(bool AskUser)
        {
            Label UserLabel = new Label();
            Label PasswordLabel = new Label();
            UserLabel.SetBounds(12, 15, 110, 23);
            UserLabel.Text = LangFuncs.GetString("User");
            UserName.SetBounds(128, 12, 200, 23);
            PasswordLabel.SetBounds(12, 47, 110, 23);
            PasswordLabel.Text = LangFuncs.GetString("Password");
            Password.SetBounds(128, 44, 200, 23);
            Password.UseSystemPasswordChar = true;
            // The user row is hidden, not removed, so the password row stays at the same place in
            // both kinds of login.
            UserLabel.Visible = UserName.Visible = AskUser;
            DialogFrame.Finish(this, new Control[] { UserLabel, UserName, PasswordLabel, Password }, 328, 80, "Login", new Size(340, 120), true);
        }
    }
}
