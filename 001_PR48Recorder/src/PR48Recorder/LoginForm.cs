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
        public TextBox UserName = new TextBox();
        public TextBox Password = new TextBox();

        public LoginForm(bool AskUser)
        {
            Label UserLabel = new Label();
            Label PasswordLabel = new Label();
            Button ButtonOk = new Button();
            Button ButtonCancel = new Button();
            UserLabel.SetBounds(12, 15, 110, 23);
            UserLabel.Text = LangFuncs.GetString("User");
            UserName.SetBounds(128, 12, 200, 23);
            PasswordLabel.SetBounds(12, 47, 110, 23);
            PasswordLabel.Text = LangFuncs.GetString("Password");
            Password.SetBounds(128, 44, 200, 23);
            Password.UseSystemPasswordChar = true;
            UserLabel.Visible = UserName.Visible = AskUser;
            ButtonOk.SetBounds(152, 80, 85, 28);
            ButtonOk.Text = LangFuncs.GetString("OK");
            ButtonOk.DialogResult = DialogResult.OK;
            ButtonCancel.SetBounds(243, 80, 85, 28);
            ButtonCancel.Text = LangFuncs.GetString("Cancel");
            ButtonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { UserLabel, UserName, PasswordLabel, Password, ButtonOk, ButtonCancel });
            AcceptButton = ButtonOk;
            CancelButton = ButtonCancel;
            Text = LangFuncs.GetString("Login");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 120);
        }
    }
}
