using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The user-account page (security mode other than 0, audit group 17): one tab per user of
    /// GlobalFunctions.Users (at most PR20_Global.MAX_SECUR). GetEntry and ApplyEntry are the one
    /// path that reads and writes a user.
    /// </summary>
    public class SecurityForm : PageForm
    {
        // The permissions in the order of their audit leaves (17.3-17.14), and the index of each
        // in TInstrumentCfg.m_SecurityLevels and SecurityData.m_Permissions.
        private static string[] s_PermissionKeys = new string[] { "S_FormMessageLoginFromPC", "S_FormMessageDump", "Clear", "S_FormMessageOperator", "Config", "S_TreeItemChannel",
            "S_TreeItemClock", "S_TreeItemInstrument", "S_FormMessageUserAccount", "Pause", "S_FormMessageShotdown", "S_TreeItemBatch" };
        private static int[] s_PermissionFuncs = new int[] { 0, 1, 2, 3, 4, 8, 9, 10, 11, 5, 7, 6 };

        private EditorRows m_Rows = new EditorRows();
        private TextBox UserName = EditorRows.NewText(220);
        private CheckBox UserActive = new CheckBox();
        private ComboBox UserLevel = EditorRows.NewList(100);
        private ComboBox UserPermission = EditorRows.NewList(220);
        private CheckBox[] UserPermissions = new CheckBox[12];
        // The user shown (-1: none). Mono's TabControl has already moved SelectedIndex to the
        // next tab when Selecting asks ApplyEntry to write this one back.
        private int m_Shown = -1;

        public SecurityForm()
        {
            Panel Editor = new Panel();
            Editor.Dock = DockStyle.Fill;
            Editor.AutoScroll = true;
            m_Editor = Editor;
            m_Rows.Add(Editor, "User Name", UserName);
            m_Rows.Add(Editor, "S_FormMessageActive", UserActive);
            m_Rows.Add(Editor, "Security Level", UserLevel);
            m_Rows.Add(Editor, "S_FormMessagePermission", UserPermission);
            for (int i = 0; i < UserPermissions.Length; i++)
            {
                UserPermissions[i] = new CheckBox();
                m_Rows.Add(Editor, s_PermissionKeys[i], UserPermissions[i]);
            }
            UserLevel.SelectedIndexChanged += new EventHandler(UserPermission_SelectedIndexChanged);
            UserPermission.SelectedIndexChanged += new EventHandler(UserPermission_SelectedIndexChanged);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_FormMessageUserAccount");
            m_Rows.Translate();
            FieldPanel.SetItems(UserLevel, Cfg_Base.LevelTable);
            FieldPanel.SetItems(UserPermission, "Security Level", "User Define");
        }

        /// <summary>
        /// One tab per user, named after the user (or numbered), then user Idx is shown.
        /// </summary>
        public void GetSecurityData(int Idx)
        {
            string[] Names = new string[(GlobalFunctions.Users == null) ? 0 : Math.Min(GlobalFunctions.Users.Length, PR20_Lib.PR20_Global.MAX_SECUR)];
            for (int i = 0; i < Names.Length; i++)
                Names[i] = TabName(i);
            m_Shown = -1;
            SetTabs(Names, Idx);
        }

        public bool ApplySecurityData()
        {
            return ApplyEntry();
        }

        private static string TabName(int Idx)
        {
            string Name = GlobalFunctions.Users[Idx].m_User;
            return (Name == "") ? LangFuncs.GetString("User") + (Idx + 1).ToString() : Name;
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { UserName };
        }

        protected override void GetEntry(int Idx)
        {
            SecurityData User = GlobalFunctions.Users[Idx];
            RecorderGlobal.m_SecurityIdx = m_Shown = Idx;
            UserName.Text = User.m_User;
            UserActive.Checked = (User.m_Active != 0);
            FieldPanel.Select(UserLevel, User.m_SecurityLevel - 1);
            FieldPanel.Select(UserPermission, User.m_Permission);
            if (User.m_Permission != 0)
                for (int i = 0; i < UserPermissions.Length; i++)
                    UserPermissions[i].Checked = (User.m_Permissions[s_PermissionFuncs[i]] != 0);
        }

        /// <summary>
        /// With the security level deciding, the permissions show what the level allows and are
        /// not edited; with "User Define" they are the user's own.
        /// </summary>
        private void UserPermission_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool Own = (UserPermission.SelectedIndex == 1);
            for (int i = 0; i < UserPermissions.Length; i++)
            {
                UserPermissions[i].Enabled = Own;
                if (!Own)
                    UserPermissions[i].Checked = (UserLevel.SelectedIndex + 1 >= GlobalFunctions.Instrument.m_SecurityLevels[s_PermissionFuncs[i]]);
            }
        }

        /// <summary>
        /// Writes the user shown back. An active user needs a name that no other active user has.
        /// </summary>
        protected override bool ApplyEntry()
        {
            int Idx = m_Shown;
            if (Idx < 0)
                return true;
            SecurityData User = GlobalFunctions.Users[Idx];
            string Code = "." + Idx.ToString();
            if (UserActive.Checked)
            {
                string Error = null;
                if (UserName.Text == "")
                    Error = "EmptyMsg";
                for (int i = 0; i < tabControl1.TabCount && Error == null; i++)
                    if (i != Idx && GlobalFunctions.Users[i].m_Active != 0 && GlobalFunctions.Users[i].m_User == UserName.Text)
                        Error = "DuplicatedMsg";
                if (Error != null)
                {
                    PageEdit.Refuse(LangFuncs.GetString(Error).Replace("__", LangFuncs.GetString("User Name")), UserName);
                    return false;
                }
            }
            PageEdit.Text(ref User.m_User, UserName, "17.1" + Code);
            ApplyCheck("17.2" + Code, UserActive, ref User.m_Active);
            int Level = User.m_SecurityLevel - 1;
            PageEdit.Combo(ref Level, UserLevel, "17.15" + Code);
            User.m_SecurityLevel = (short)(Level + 1);
            PageEdit.Combo(ref User.m_Permission, UserPermission, "17.16" + Code);
            if (User.m_Permission != 0)
                for (int i = 0; i < UserPermissions.Length; i++)
                    ApplyCheck("17." + (3 + i).ToString() + Code, UserPermissions[i], ref User.m_Permissions[s_PermissionFuncs[i]]);
            tabControl1.TabPages[Idx].Text = TabName(Idx);
            return true;
        }

        private static void ApplyCheck(string Code, CheckBox Check, ref byte Value)
        {
            if ((Value != 0) == Check.Checked)
                return;
            RecorderGlobal.WriteSecurityInfo(Code, LangFuncs.GetString(Cfg_Base.EnableTable[(Value != 0) ? 1 : 0]));
            Value = (byte)(Check.Checked ? 1 : 0);
            RecorderGlobal.m_Modified = true;
        }
    }
}
