using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR48Recorder;
using Xunit;
using static Tests.PR48RecorderTests;

namespace Tests
{
    /// <summary>
    /// The Communication, Security, Password, Demo and System-info pages, driven through MainForm's
    /// tree, page controls and File menu.
    /// </summary>
    public class SystemPagesTests : IDisposable
    {
        /// <summary>
        /// Every test starts from the state a finished test leaves, so one test's leftovers in the
        /// static GlobalFunctions and RecorderGlobal fields cannot leak into the next.
        /// </summary>
        public SystemPagesTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            new PR48RecorderTests().Dispose();
        }

        /// <summary>
        /// MakeProject's project in security mode 1 with the users Admin and Op (level 9, password
        /// "pw"), or in mode 0 with no users.
        /// </summary>
        private static string MakeSecureProject(string name, byte security)
        {
            // MakeProject comes first; the instrument and user settings below overwrite what it
            // left in GlobalFunctions, and SaveCfgFile then writes them into the project's _Data
            // folder.
            string daq = MakeProject(name, "PR48Recorder");
            GlobalFunctions.Instrument.m_Security = security;
            // Mode 0 gets an empty user array, so the project is guarded by the instrument
            // password alone.
            GlobalFunctions.Users = new SecurityData[security == 0 ? 0 : 2];
            for (int i = 0; i < GlobalFunctions.Users.Length; i++)
            {
                GlobalFunctions.Users[i] = new SecurityData();
                GlobalFunctions.Users[i].m_User = (i == 0) ? "Admin" : "Op";
                GlobalFunctions.Users[i].m_Password = "pw";
                GlobalFunctions.Users[i].m_SecurityLevel = 9;
            }
            GlobalFunctions.SaveCfgFile(Path.Combine(Hist, name, "_Data"));
            return daq;
        }

        /// <summary>
        /// File > Open (Yes to closing the project open before), logging in as User with Password
        /// when asked; returns whether a login was asked for.
        /// </summary>
        internal static bool Open(MainForm form, string daq, string user, string password)
        {
            bool asked = false;
            // The handler claims only a LoginForm; "Yes" answers the question about closing the
            // project already open.
            Fill(f =>
            {
                if (!(f is LoginForm))
                    return false;
                // Set before filling the form, so a refused login still counts as asked.
                asked = true;
                ((LoginForm)f).UserName.Text = user;
                ((LoginForm)f).Password.Text = password;
                f.AcceptButton.PerformClick();
                return true;
            }, "Yes", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            return asked;
        }

        // A click on the tree applies the page shown; the messages it shows are answered OK.
        private static List<string> ApplyPage(MainForm form)
        {
            return Answer("OK", () => ChannelPagesTests.ClickTree(form));
        }

        private static void Save(MainForm form)
        {
            Answer("OK", () => Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick());
        }

        [Fact]
        public void CommunicationSettingsAreSavedAndReopened()
        {
            string daq = MakeProject("CommJob", "PR48Recorder");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Communication");
            CommunicationForm page = RecorderGlobal.m_CommunicationForm;
            Get<ComboBox>(page, "EthIP").SelectedIndex = 1;
            Get<TextBox>(page, "EthAddress").Text = "192.168.1.20";
            Get<ComboBox>(page, "SerialBaud").SelectedIndex = 3;
            Get<ComboBox>(page, "EmailEnable").SelectedIndex = 1;
            Get<TextBox[]>(page, "EmailTo")[1].Text = "ops@plant.example";
            // Selects the e-mail tab before its group button is clicked, as a user would.
            page.tabControl1.SelectedIndex = 3;
            Fill(f =>
            {
                ((SetEmailGroup)f).m_SetGroup[2].Checked = true;
                f.DialogResult = DialogResult.OK;
                return true;
            }, "OK", () => Get<Button[]>(page, "EmailSetGroup")[1].PerformClick());
            page.tabControl1.SelectedIndex = 2;
            Get<Button>(page, "ConnectionAdd").PerformClick();
            Get<TextBox>(page, "ConnectionName").Text = "PLC";
            Get<TextBox>(page, "ConnectionIP").Text = "10.0.0.5";
            Get<Button>(page, "CommandAdd").PerformClick();
            Get<ComboBox>(page, "CommandAction").SelectedIndex = 1;
            Save(form);
            // This project has no security, so no login is asked and the empty name and password
            // go unused.
            Open(form, daq, "", "");
            form.treeView1.SelectedNode = Node(form, "Communication");
            // Read again after the reopen, so the asserts look at the page shown now and not the
            // one filled in above.
            page = RecorderGlobal.m_CommunicationForm;
            Assert.Equal("192.168.1.20", Get<TextBox>(page, "EthAddress").Text);
            Assert.Equal(3, Get<ComboBox>(page, "SerialBaud").SelectedIndex);
            Assert.Equal("ops@plant.example", Get<TextBox[]>(page, "EmailTo")[1].Text);
            Assert.Equal("3", Get<Label[]>(page, "EmailGroup")[1].Text);
            Assert.Equal("PLC", Get<TextBox>(page, "ConnectionName").Text);
            Assert.Equal("10.0.0.5", Get<TextBox>(page, "ConnectionIP").Text);
            Assert.Equal(1, Get<ComboBox>(page, "CommandAction").SelectedIndex);
            Close(form);
        }

        [Fact]
        public void AMalformedIPAddressIsRefused()
        {
            MainForm form = OpenProject(MakeProject("BadIP", "PR48Recorder"));
            form.treeView1.SelectedNode = Node(form, "Communication");
            Get<ComboBox>(RecorderGlobal.m_CommunicationForm, "EthIP").SelectedIndex = 1;
            Get<TextBox>(RecorderGlobal.m_CommunicationForm, "EthAddress").Text = "192.168.1";
            // The messages are joined into one string so one Contains covers every message the
            // click showed.
            Assert.Contains("Invalid value!", string.Join("|", ApplyPage(form)));
            Assert.True(form.Cancel);
            Assert.Equal("", GlobalFunctions.Instrument.m_IPAddress);
            // Puts back the stored value (empty, per the assert above) so the refused text is not
            // left on the page when Close runs.
            Get<TextBox>(RecorderGlobal.m_CommunicationForm, "EthAddress").Text = "";
            Close(form);
        }

        // Security mode 1: the renamed user with Clock permission removed is refused the Clock page
        // after the next login, and Change.ini holds each change.
        [Fact]
        public void UserAccountsAreSavedAndTheirPermissionsApplied()
        {
            string daq = MakeSecureProject("UserJob", 1);
            MainForm form = Start();
            Open(form, daq, "Admin", "pw");
            form.treeView1.SelectedNode = Node(form, "Security");
            SecurityForm page = RecorderGlobal.m_SecurityForm;
            // One tab per user; tab 1 is user "Op".
            Assert.Equal(2, page.tabControl1.TabCount);
            page.tabControl1.SelectedIndex = 1;
            Get<TextBox>(page, "UserName").Text = "Operator";
            Get<ComboBox>(page, "UserPermission").SelectedIndex = 1;
            // The check box the test treats as the Clock permission, per the Change.ini and Clock
            // checks below.
            Get<CheckBox[]>(page, "UserPermissions")[6].Checked = false;
            Save(form);
            // Change.ini is read as UTF-16.
            string changes = File.ReadAllText(Path.Combine(Hist, "UserJob", "_Data", "Change.ini"), System.Text.Encoding.Unicode);
            // Each entry holds the value before the change: the old name "Op" and the Clock
            // permission as it was.
            Assert.Contains("FormMessageUserAccount2.User Name: Op", changes);
            Assert.Contains("FormMessageUserAccount2.FormMessagePermission.TreeItemClock: Enable", changes);
            Open(form, daq, "Operator", "pw");
            // The renamed second user, index 1, is the one logged in.
            Assert.Equal(1, RecorderGlobal.m_LoginIndex);
            Assert.Contains("ShowMessageYouHaveNo...", string.Join("|", Answer("OK", () => form.treeView1.SelectedNode = Node(form, "Clock"))));
            // The refused page must not become the page displayed.
            Assert.NotEqual(RecorderGlobal.PRConfigureDisplayForm.DispClockForm, RecorderGlobal.m_PRDisplayForm);
            form.treeView1.SelectedNode = Node(form, "Security");
            Assert.Equal("Operator", RecorderGlobal.m_SecurityForm.tabControl1.TabPages[1].Text);
            Close(form);
        }

        [Fact]
        public void AnEmptyOrRepeatedUserNameIsRefused()
        {
            string daq = MakeSecureProject("SameUser", 1);
            MainForm form = Start();
            Open(form, daq, "Admin", "pw");
            form.treeView1.SelectedNode = Node(form, "Security");
            RecorderGlobal.m_SecurityForm.tabControl1.SelectedIndex = 1;
            Get<TextBox>(RecorderGlobal.m_SecurityForm, "UserName").Text = "";
            // The empty name is refused first; the same page is then applied again with the name
            // of the other user.
            Assert.Contains("cannot be empty", string.Join("|", ApplyPage(form)));
            Get<TextBox>(RecorderGlobal.m_SecurityForm, "UserName").Text = "Admin";
            Assert.Contains("duplicated", string.Join("|", ApplyPage(form)));
            Assert.True(form.Cancel);
            // The refused name never reaches the stored user list.
            Assert.Equal("Op", GlobalFunctions.Users[1].m_User);
            // Back to the stored name so Close meets no refused name.
            Get<TextBox>(RecorderGlobal.m_SecurityForm, "UserName").Text = "Op";
            Close(form);
        }

        [Fact]
        public void ANewPasswordIsAskedForAtTheNextOpen()
        {
            string daq = MakeSecureProject("PswJob", 0);
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Security");
            Get<TextBox>(RecorderGlobal.m_SetPasswordForm, "NewPassword").Text = "4321";
            Get<TextBox>(RecorderGlobal.m_SetPasswordForm, "ConfirmPassword").Text = "4321";
            Save(form);
            // True only if the reopen asked for a login; in mode 0 the name is empty and only the
            // new password is checked.
            Assert.True(Open(form, daq, "", "4321"));
            Assert.Equal("PswJob", RecorderGlobal.m_ProjectName);
            Close(form);
        }

        [Fact]
        public void AMismatchedPasswordConfirmationIsRefused()
        {
            MainForm form = OpenProject(MakeSecureProject("PswTypo", 0));
            form.treeView1.SelectedNode = Node(form, "Security");
            Get<TextBox>(RecorderGlobal.m_SetPasswordForm, "NewPassword").Text = "4321";
            Get<TextBox>(RecorderGlobal.m_SetPasswordForm, "ConfirmPassword").Text = "4312";
            Assert.Contains(LangFuncs.GetString("PasswordConfirmMsg"), string.Join("|", ApplyPage(form)));
            Assert.True(form.Cancel);
            // The refused password is never stored.
            Assert.Equal("", GlobalFunctions.Instrument.m_Password);
            // Makes the pair match so Close meets no refused confirmation.
            Get<TextBox>(RecorderGlobal.m_SetPasswordForm, "ConfirmPassword").Text = "4321";
            Close(form);
        }

        // From firmware 123 on the demo flag is FileList.ini's Demo value.
        [Fact]
        public void TheDemoFlagIsSavedInTheFileList()
        {
            string daq = MakeProject("DemoJob", "PR48Recorder");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Demo");
            Get<ComboBox>(RecorderGlobal.m_DemoForm, "Demo").SelectedIndex = 1;
            Save(form);
            // A default of 0 makes a missing key fail the check, not pass it.
            Assert.Equal(1, new IniFile(Path.Combine(Hist, "DemoJob", "_Data", "FileList.ini")).ReadInteger("General", "Demo", 0));
            Open(form, daq, "", "");
            form.treeView1.SelectedNode = Node(form, "Demo");
            Assert.Equal(1, Get<ComboBox>(RecorderGlobal.m_DemoForm, "Demo").SelectedIndex);
            Close(form);
        }

        // No tree node shows the message page; MainForm shows it when m_PRDisplayForm asks for it.
        [Fact]
        public void TheMessagePageEditsTheMessagesEventsUse()
        {
            string daq = MakeProject("MsgJob", "PR48Recorder");
            GlobalFunctions.Alarms = new AlarmData[] { new AlarmData(), new AlarmData() };
            GlobalFunctions.Alarms[0].m_Tag = GlobalFunctions.Alarms[1].m_Tag = 42;
            // The count is kept equal to the two alarms in the array.
            GlobalFunctions.Header.AlarmDataCnt = 2;
            GlobalFunctions.SaveCfgFile(Path.Combine(Hist, "MsgJob", "_Data"));
            MainForm form = OpenProject(daq);
            // SetDisplayForm is private, so it is reached by reflection.
            MethodInfo show = form.GetType().GetMethod("SetDisplayForm", BindingFlags.Instance | BindingFlags.NonPublic);
            // Must be set before the call; SetDisplayForm picks the page from this field.
            RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMessageForm;
            show.Invoke(form, null);
            DataGridView grid = Get<DataGridView>(RecorderGlobal.m_PRMessageForm, "Messages");
            Assert.Equal(2, grid.RowCount);
            Assert.StartsWith("AI2", grid.Rows[1].Cells[0].Value.ToString());
            grid.Rows[1].Cells[1].Value = "Tank high";
            Save(form);
            Open(form, daq, "", "");
            // Set again after the reopen before the page is shown.
            RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMessageForm;
            show.Invoke(form, null);
            Assert.Equal("Tank high", Get<DataGridView>(RecorderGlobal.m_PRMessageForm, "Messages").Rows[1].Cells[1].Value);
            // The edit reaches the loaded tag configuration, not just the grid.
            Assert.Equal("Tank high", RecorderGlobal.m_TagCfg[1].m_Alm[1].m_Msg);
            Close(form);
        }

        [Fact]
        public void SystemInfoShowsTheRecorder()
        {
            MainForm form = OpenProject(MakeProject("InfoJob", "PR48Recorder"));
            form.treeView1.SelectedNode = Node(form, "SystemInfo");
            string info = Get<Label>(RecorderGlobal.m_SystemInfoForm, "Info").Text;
            Assert.Contains("Version: 170", info);
            // The comma stops a longer count such as "AI 20" from matching.
            Assert.Contains("AI 2,", info);
            Close(form);
        }
    }
}
