using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// The menu opened by the side bar's "Menu" key: a row of keys for the event page, the
    /// configuration, data logging, dump and login. The chosen key closes the menu with OK and
    /// DoBtnJob then runs it. FuncCall is the one way the library asks the host for a system
    /// function (SystemFunc); Login and Logout are handled here.
    /// </summary>
    public class HorzBar : DlgBase
    {
        static string[] BtnFuncs = { "Event", "Config", "DataLog", "DumpAlarmandData", "Login", "Back" };
        private static bool m_Logging = true;
        private MyButton[] m_Btns;
        private int m_BtnIdx = -1;

        public HorzBar()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            int w = RealtimePageCtrl.Btn_Width + 20, h = RealtimePageCtrl.Btn_Height;
            ClientSize = new Size(w * BtnFuncs.Length, h);
            Location = new Point(0, Screen.PrimaryScreen.Bounds.Height - h);
            m_Btns = new MyButton[BtnFuncs.Length];
            for (int i = 0; i < BtnFuncs.Length; i++)
            {
                m_Btns[i] = AddBtn(BtnFuncs[i], i * w, 0, Btn_Clicked);
                m_Btns[i].Size = new Size(w, h);
            }
            BtnCancel = m_Btns[BtnFuncs.Length - 1];
        }

        /// <summary>
        /// The keys that toggle show what they will do now.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_BtnIdx = -1;
            m_Btns[2].SetText(m_Logging ? "Stop Log" : "Start Log");
            m_Btns[4].SetText(IsLoggedIn() ? "Logout" : "Login");
        }

        void Btn_Clicked(Control sender)
        {
            m_BtnIdx = Array.IndexOf(m_Btns, sender as MyButton);
            DialogResult = sender == BtnCancel ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// Runs the key chosen in the last ShowDialog.
        /// </summary>
        public void DoBtnJob()
        {
            switch (m_BtnIdx)
            {
                case 0:
                    SystemUICtrl.GotoFuncPage(SystemUICtrl.FuncPages.Event);
                    break;
                case 1:
                    SystemUICtrl.GotoFuncPage(SystemUICtrl.FuncPages.Config);
                    break;
                case 2:
                    FuncCall(m_Logging ? "StopDataLog" : "StartDataLog");
                    break;
                case 3:
                    FuncCall("DumpAlarmandData");
                    break;
                case 4:
                    if (IsLoggedIn()) FuncCall("Logout");
                    else FuncCall("Login");
                    break;
            }
        }

        public static void FuncCall(string FuncName)
        {
            FuncCall(FuncName, null);
        }

        /// <summary>
        /// Every name goes to the host's SystemFunc. For "Login" the host may log in; if nobody is
        /// logged in then (the current-user tag is empty), the login dialog is shown once. Callers
        /// that need a user (IdleCtrl.Logout) call again until one is set.
        /// </summary>
        public static void FuncCall(string FuncName, object Param)
        {
            switch (FuncName)
            {
                case "Logout":
                    GlobalFunctions.Tags[(int)SystemTags.LOGOUT].ValueString = "";
                    SetSecurityLevel(0);
                    break;
                case "StopDataLog":
                case "StartDataLog":
                    m_Logging = FuncName == "StartDataLog";
                    break;
            }
            ControlsLib.GlobalFunctions.CallSysFunc(null, FuncName, Param, null);
            if (FuncName == "Login" && !IsLoggedIn())
            {
                using (LoginDlg Dlg = new LoginDlg())
                    Dlg.ShowDialog();
            }
        }

        static bool IsLoggedIn()
        {
            return GlobalFunctions.Tags[(int)SystemTags.LOGOUT].ValueString != "";
        }

        /// <summary>
        /// The controls check their SecurityLevel against the "CurrentSecurityLevel" tag.
        /// </summary>
        static void SetSecurityLevel(int Level)
        {
            int Idx = ControlsLib.GlobalFunctions.GetTagIndex("CurrentSecurityLevel");
            if (Idx >= 0) GlobalFunctions.Tags[Idx].ValueDouble = Level;
        }

        /// <summary>
        /// User list and password; OK logs the user in when the password matches
        /// (GlobalFunctions.Users).
        /// </summary>
        class LoginDlg : DlgBase
        {
            private ComboBox m_User;
            private System.Windows.Forms.TextBox m_Psw;
            private System.Windows.Forms.Label m_Msg;
            private MyButton BtnOK;

            public LoginDlg()
            {
                Text = "Login";
                ClientSize = new Size(340, 170);
                m_User = new ComboBox();
                m_User.DropDownStyle = ComboBoxStyle.DropDownList;
                m_User.Location = new Point(10, 10);
                m_User.Width = 320;
                if (GlobalFunctions.Users != null)
                    for (int i = 0; i < GlobalFunctions.Users.Length; i++)
                        m_User.Items.Add(GlobalFunctions.Users[i].m_User);
                if (m_User.Items.Count > 0) m_User.SelectedIndex = 0;
                Controls.Add(m_User);
                m_Psw = new System.Windows.Forms.TextBox();
                m_Psw.Location = new Point(10, 45);
                m_Psw.Width = 320;
                m_Psw.PasswordChar = '*';
                Controls.Add(m_Psw);
                m_Msg = new System.Windows.Forms.Label();
                m_Msg.Location = new Point(10, 80);
                m_Msg.Size = new Size(320, 25);
                Controls.Add(m_Msg);
                BtnOK = AddBtn("OK", 10, 110, Btn_Clicked);
            }

            void Btn_Clicked(Control sender)
            {
                SecurityData[] Users = GlobalFunctions.Users;
                int Idx = m_User.SelectedIndex;
                if (Idx >= 0 && Users[Idx].m_Password == m_Psw.Text)
                {
                    GlobalFunctions.Tags[(int)SystemTags.LOGOUT].ValueString = Users[Idx].m_User;
                    SetSecurityLevel(Users[Idx].m_SecurityLevel);
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    m_Msg.Text = "Wrong password!";
                    m_Psw.Text = "";
                }
            }
        }
    }
}
