/*
 * Drives the PR48 recorder's MainForm in the test process, using reflection on private fields and
 * PerformClick on its menu items, against project folders made on disk. MakeProject writes a
 * stored project through DataStore's save methods, and Start resets the static RecorderGlobal
 * state before it builds and shows a form. Modal dialogs block the clicked action, so Fill starts
 * a WinForms timer first; each tick fills in a file dialog or presses a named button on a message
 * box, while Pump keeps messages flowing. The constructor and Dispose both delete the folders
 * beside the program, so every test begins and ends without them. Tests follow the order
 * MakeProject, Start or OpenProject, act on the form, then Close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR48Recorder;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's jobs, driven in-process through MainForm's own menu items and tree. Projects
    /// live in Historical/ beside the running program (Application.StartupPath), as the program
    /// makes them; modal dialogs are answered from a timer, as a user would.
    /// </summary>
    public class PR48RecorderTests : IDisposable
    {
        /// <summary>
        /// Built again from the program's folder on every read.
        /// </summary>
        internal static string Hist { get { return Path.Combine(Application.StartupPath, "Historical"); } }

        // Each test starts as a first start: no folders beside the program yet.
        public PR48RecorderTests()
        {
            // xUnit makes a new instance for each test, so this clears anything a previous test or
            // run left behind.
            Dispose();
        }

        public void Dispose()
        {
            // Only these three folders are removed; any other folder beside the program stays.
            foreach (string dir in new[] { "Historical", "BC_Common", "Language" })
                if (Directory.Exists(Path.Combine(Application.StartupPath, dir)))
                    Directory.Delete(Path.Combine(Application.StartupPath, dir), true);
        }

        internal static T Get<T>(object o, string name)
        {
            // Reads an instance field by name, public or not; a wrong name makes GetField return
            // null and the GetValue call throw.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        internal static void Pump(int ms)
        {
            // Processes queued messages for ms milliseconds, sleeping 10 ms between rounds, so
            // Load, timers and closes run on the test thread.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A Storage_Media project as the program stores one: Name.daq and Name/_Data with the
        /// configuration written by DataStore (two AI channels) and FileList.ini.
        /// </summary>
        internal static string MakeProject(string name, string deviceType, string device = "PR")
        {
            // The project layout is Hist/name/_Data for the configuration, with name.daq beside
            // the name folder.
            string data = Path.Combine(Hist, name, "_Data");
            Directory.CreateDirectory(data);
            // The globals set here are what SaveCfgFile and SaveTagFile write, and they replace
            // whatever an earlier test left.
            GlobalFunctions.Header = new CfgHeader();
            GlobalFunctions.Header.Version = 170;
            GlobalFunctions.Instrument = new TInstrumentCfg();
            GlobalFunctions.Instrument.m_Name = "Boiler";
            GlobalFunctions.Instrument.m_Ver = 170;
            GlobalFunctions.Instrument.m_DateStyle = 2;
            // summer time from 1/1 to 1/1 (month and day count from 1)
            GlobalFunctions.Instrument.m_SummmerMonthStart = GlobalFunctions.Instrument.m_SummmerDayStart = 1;
            // Month and day count from 1, so a start and end of 1 mean 1 January.
            GlobalFunctions.Instrument.m_SummmerMonthEnd = GlobalFunctions.Instrument.m_SummmerDayEnd = 1;
            GlobalFunctions.TagHeader = new TagCfgHeader();
            GlobalFunctions.Tags = new TagData[50];
            for (int i = 0; i < 50; i++)
                GlobalFunctions.Tags[i] = new TagData();
            // Only these two tags are named, and the summary counts them as the project's two AI
            // channels.
            GlobalFunctions.Tags[41].m_Name = "AI1";
            GlobalFunctions.Tags[42].m_Name = "AI2";
            GlobalFunctions.Alarms = new AlarmData[0];
            GlobalFunctions.Pens = new PenData[] { new PenData(), new PenData() };
            GlobalFunctions.Displays = new DispData[] { new DispData() };
            GlobalFunctions.Displays[0].m_Mode = 1;
            GlobalFunctions.Users = new SecurityData[0];
            GlobalFunctions.Schedulers = new ScheduleData[0];
            GlobalFunctions.Scales = new TScaleTable[0];
            GlobalFunctions.DataLogs = new DataLogData[0];
            GlobalFunctions.Profiles = new ProfileCfg[0];
            GlobalFunctions.Segments = new SegmentData[0];
            // Both files are written from the globals above into the _Data folder.
            GlobalFunctions.SaveCfgFile(data);
            GlobalFunctions.SaveTagFile(data);
            IniFile list = new IniFile(Path.Combine(data, "FileList.ini"));
            // The device name here is checked on opening; the default "PR" opens, while "PX" is
            // refused in OpenRefusesAConfigurationOfAnotherRecorder.
            list.WriteString("General", "Device", device);
            list.UpdateFile();
            string daq = Path.Combine(Hist, name + ".daq");
            IniFile ini = new IniFile(daq);
            // DeviceType has to be PR48Recorder to open; "PR20Recorder" is refused in
            // OpenRefusesAnotherDeviceType.
            ini.WriteString("General", "DeviceType", deviceType);
            ini.WriteString("General", "ImportType", "Storage_Media");
            ini.WriteString("General", "Name", name);
            // Points the project at its _Data folder.
            ini.WriteString("General", "SourcePath", data);
            ini.UpdateFile();
            // The .daq path is what the Open dialog is given.
            return daq;
        }

        /// <summary>
        /// Starts the program as Program.Main does; the shared state a previous window left is
        /// put back as a new process has it (each page shows its first entry).
        /// </summary>
        internal static MainForm Start(params string[] args)
        {
            RecorderGlobal.m_CreateOLEServer = true;
            // A null path and instrument mean that no project is loaded when the form starts.
            RecorderGlobal.m_ProjectPath = null;
            RecorderGlobal.m_ModbusClient = new ModbusTcpClient.ModbusClient();
            GlobalFunctions.Instrument = null;
            // The page indices go back to 0 so each page shows its first entry, as the summary
            // says.
            RecorderGlobal.m_AIIdx = RecorderGlobal.m_MathIdx = RecorderGlobal.m_DIIdx = RecorderGlobal.m_AOIdx = RecorderGlobal.m_DOIdx = 0;
            RecorderGlobal.m_ExternalTagIdx = RecorderGlobal.m_ControllerIdx = RecorderGlobal.m_ProfileIdx = RecorderGlobal.m_SecurityIdx = 0;
            RecorderGlobal.m_PageIdx = RecorderGlobal.m_MultiBatchPageIdx = RecorderGlobal.m_TimerIdx = RecorderGlobal.m_BatchIdx = 0;
            // args reach the form as command-line arguments, as
            // OpenConfigureOpensTheViewersProject uses.
            MainForm form = new MainForm(args);
            form.Show();
            // Lets the form finish loading before the test reads it.
            Pump(500);
            return form;
        }

        /// <summary>
        /// Runs act while a timer answers each modal dialog that opens: a file dialog gets the
        /// next path of files, any other dialog is closed with the button whose text is answer.
        /// Returns the captions and texts of the dialogs answered.
        /// </summary>
        internal static List<string> Answer(string answer, Action act, params string[] files)
        {
            return Fill(null, answer, act, files);
        }

        /// <summary>
        /// Answer, where fill first gets each modal dialog and returns true when it has answered it.
        /// </summary>
        internal static List<string> Fill(Func<Form, bool> fill, string answer, Action act, params string[] files)
        {
            // seen collects one "caption: text" line per message box answered; paths hands out one
            // file path per file dialog, in order.
            List<string> seen = new List<string>();
            Queue<string> paths = new Queue<string>(files);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // Each tick answers at most one dialog, so stacked dialogs are handled on later ticks.
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // OpenForms is copied first, because answering a dialog closes it and changes the
                // collection.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    // Only modal forms are answered; MainForm and its pages are left alone.
                    if (!f.Modal)
                        continue;
                    // A handled dialog ends this tick without the default answer.
                    if (fill != null && fill(f))
                        return;
                    List<Control> all = new List<Control>();
                    Collect(f, all);
                    // A file dialog shown as a form: its editable combo box takes the path, then
                    // its Open button is clicked; an empty queue makes Dequeue throw.
                    if (f.GetType().FullName.Contains("CommonDialog"))
                    {
                        all.Find(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = paths.Dequeue();
                        ((Button)all.Find(c => c is Button && c.Text.Replace("&", "") == "Open")).PerformClick();
                    }
                    else
                    {
                        // Message text is read from a private field when the form has one,
                        // otherwise the line shows only the caption.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        seen.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                        ((Button)all.Find(c => c is Button && c.Text.Replace("&", "") == answer)).PerformClick();
                    }
                    // Stops after the first modal form found in this tick.
                    return;
                }
            };
            // The timer starts before act, because act blocks in the dialog's modal loop, and the
            // ticks are still delivered inside that loop.
            timer.Start();
            act();
            // Answers dialogs that open after act returns, then stops the timer so it can't touch
            // later tests.
            Pump(300);
            timer.Stop();
            return seen;
        }

        /// <summary>
        /// Adds every nested control depth first, so buttons inside panels are found as well.
        /// </summary>
        internal static void Collect(Control c, List<Control> all)
        {
            foreach (Control child in c.Controls)
            {
                all.Add(child);
                Collect(child, all);
            }
        }

        internal static TreeNode Node(MainForm form, string name)
        {
            // Searches all levels by node name (key), not by the shown text, so a translated label
            // still matches.
            TreeNode[] found = form.treeView1.Nodes.Find(name, true);
            return found.Length == 0 ? null : found[0];
        }

        internal static MainForm OpenProject(string daq)
        {
            MainForm form = Start();
            // The daq path answers the Open dialog, and OK answers any message that follows.
            Answer("OK", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            return form;
        }

        internal static void Close(MainForm form)
        {
            // Yes answers any question that closing the form asks.
            Answer("Yes", () => form.Close());
        }

        [Fact]
        public void StartsEmptyAndExits()
        {
            MainForm form = Start();
            // The first start creates Historical and BC_Common beside the program.
            Assert.True(Directory.Exists(Hist));
            Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "BC_Common")));
            Assert.Equal(4, Get<MenuStrip>(form, "menuStrip1").Items.Count);
            Assert.True(Get<ToolStripMenuItem>(form, "languageToolStripMenuItem").DropDownItems.Count > 0);
            Assert.True(Get<ToolStrip>(form, "toolStrip1").Items.Count > 0);
            // With no project loaded, the tree is empty and Save is off.
            Assert.Empty(form.treeView1.Nodes);
            Assert.False(Get<ToolStripMenuItem>(form, "SaveMenuItem").Enabled);
            Get<ToolStripMenuItem>(form, "ExitMenuItem").PerformClick();
            Pump(200);
            Assert.True(form.IsDisposed);
        }

        // wParam 13 closes the window only in the viewer's message (WM_USER), not in a system
        // message such as the mouse over the top-left corner (WM_NCMOUSEMOVE, HTTOPLEFT).
        [Fact]
        public void OnlyTheViewersLogoutMessageClosesTheWindow()
        {
            MainForm form = Start();
            // DefWndProc is protected, so it is invoked through reflection with crafted messages.
            MethodInfo def = typeof(MainForm).GetMethod("DefWndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // 0xA0 with wParam 13 is the system message from the comment above, and the window
            // must stay open.
            def.Invoke(form, new object[] { Message.Create(form.Handle, 0xA0, (IntPtr)13, IntPtr.Zero) });
            Pump(200);
            Assert.False(form.IsDisposed);
            def.Invoke(form, new object[] { Message.Create(form.Handle, Win32CommonGlobal.Win32API_Process.WM_USER, (IntPtr)13, IntPtr.Zero) });
            Pump(200);
            Assert.True(form.IsDisposed);
            // The static flag is put back to false so later tests in this process don't start with
            // it.
            RecorderGlobal.m_RealTimeLogout = false;
        }

        [Fact]
        public void OpenShowsTheConfigurationPages()
        {
            MainForm form = OpenProject(MakeProject("OpenJob", "PR48Recorder"));
            Assert.Equal("OpenJob", RecorderGlobal.m_ProjectName);
            Assert.NotNull(Node(form, "AI"));
            // The project has no DI channels, so no DI node is built.
            Assert.Null(Node(form, "DI"));
            form.treeView1.SelectedNode = Node(form, "Instrument");
            Assert.Equal("Boiler", Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text);
            // The page is placed at the top-left of its host.
            Assert.Equal(System.Drawing.Point.Empty, RecorderGlobal.m_InstrumentForm.Location);
            form.treeView1.SelectedNode = Node(form, "Clock");
            Assert.True(RecorderGlobal.m_ClockForm.Visible);
            Assert.False(RecorderGlobal.m_InstrumentForm.Visible);
            // ClockDateStyle shows the m_DateStyle of 2 that MakeProject stored.
            Assert.Equal(2, Get<ComboBox>(RecorderGlobal.m_ClockForm, "ClockDateStyle").SelectedIndex);
            Close(form);
        }

        [Fact]
        public void OpenRefusesAnotherDeviceType()
        {
            MainForm form = Start();
            string daq = MakeProject("OtherDevice", "PR20Recorder");
            List<string> seen = Answer("OK", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            // The refusal message names the expected device, and no project or tree is loaded.
            Assert.Contains("'PR Recorder'", string.Join("|", seen));
            Assert.Null(RecorderGlobal.m_ProjectName);
            Assert.Empty(form.treeView1.Nodes);
            Close(form);
        }

        [Fact]
        public void OpenRefusesAConfigurationOfAnotherRecorder()
        {
            MainForm form = Start();
            string daq = MakeProject("OtherRecorder", "PR48Recorder", "PX");
            List<string> seen = Answer("OK", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            // The text that the refusal message shows when FileList.ini names another device.
            Assert.Contains("ShowMessageThisProject...", string.Join("|", seen));
            Assert.Null(RecorderGlobal.m_ProjectName);
            Close(form);
        }

        [Fact]
        public void EditedValuesAreSavedAndReopened()
        {
            string daq = MakeProject("EditJob", "PR48Recorder");
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Instrument");
            Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text = "Kiln";
            ChannelPagesTests.ClickTree(form);
            form.treeView1.SelectedNode = Node(form, "Clock");
            Get<ComboBox>(RecorderGlobal.m_ClockForm, "ClockDateStyle").SelectedIndex = 1;
            // Saves the edits to the project files, so reopening reads the new values from disk.
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            // Yes answers the question asked when opening while a project is already open.
            Answer("Yes", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), daq);
            Assert.Equal("EditJob", RecorderGlobal.m_ProjectName);
            form.treeView1.SelectedNode = Node(form, "Instrument");
            Assert.Equal("Kiln", Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text);
            form.treeView1.SelectedNode = Node(form, "Clock");
            Assert.Equal(1, Get<ComboBox>(RecorderGlobal.m_ClockForm, "ClockDateStyle").SelectedIndex);
            Close(form);
        }

        // A monthly synchronisation on day 31 whose stored month (April, kept from a yearly one)
        // has 30 days, and a summer start month stored as 0, are saved as shown.
        [Fact]
        public void ClockPageSavesTheStoredDayAndAZeroSummerMonth()
        {
            string daq = MakeProject("ClockDayJob", "PR48Recorder");
            GlobalFunctions.Instrument.m_SNTP_Sync = 3;
            GlobalFunctions.Instrument.m_SNTP_DayOfMonth = 31;
            GlobalFunctions.Instrument.m_SNTP_Month = 3;
            GlobalFunctions.Instrument.m_SummmerMonthStart = 0;
            // Writes the changed clock values over MakeProject's configuration before the project
            // is opened.
            GlobalFunctions.SaveCfgFile(Path.Combine(Hist, "ClockDayJob", "_Data"));
            MainForm form = OpenProject(daq);
            form.treeView1.SelectedNode = Node(form, "Clock");
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            Assert.Equal(31, GlobalFunctions.Instrument.m_SNTP_DayOfMonth);
            // A summer start month stored as 0 is saved as 1, while day 31 is kept even though the
            // stored month has 30 days.
            Assert.Equal(1, GlobalFunctions.Instrument.m_SummmerMonthStart);
            Close(form);
        }

        // A new project keeps the FileList.ini of the configuration it was made from, so that it
        // opens again after Save.
        [Fact]
        public void NewFromAStorageFolderIsSavedAndReopens()
        {
            // The path of MakeProject's Hist/Source/_Data folder, which the new project is made
            // from.
            string source = Path.Combine(Path.GetDirectoryName(MakeProject("Source", "PR48Recorder")), "Source", "_Data");
            MainForm form = Start();
            Fill(f =>
            {
                if (!(f is NewForm))
                    return false;
                Get<TextBox>(f, "ProjectName").Text = "NewKiln";
                ((NewForm)f).StoragePath.Text = source;
                // Accepting the new-project form creates NewKiln from the stored configuration.
                f.AcceptButton.PerformClick();
                return true;
            }, "Yes", () => Get<ToolStripMenuItem>(form, "NewMenuItem").PerformClick());
            Assert.Equal("NewKiln", RecorderGlobal.m_ProjectName);
            Get<ToolStripMenuItem>(form, "SaveMenuItem").PerformClick();
            // Reopening after Save only works when the new project kept the source's FileList.ini.
            Answer("Yes", () => Get<ToolStripMenuItem>(form, "OpenMenuItem").PerformClick(), Path.Combine(Hist, "NewKiln.daq"));
            Assert.Equal("NewKiln", RecorderGlobal.m_ProjectName);
            Assert.NotNull(Node(form, "AI"));
            form.treeView1.SelectedNode = Node(form, "Instrument");
            // The instrument name comes from the source configuration.
            Assert.Equal("Boiler", Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text);
            Close(form);
        }

        // Bank settings: the network choice points the Modbus client at the address entered.
        [Fact]
        public void BankSettingsSetTheClientToTheAddressEntered()
        {
            MainForm form = OpenProject(MakeProject("Banked", "PR48Recorder"));
            Fill(f =>
            {
                if (!(f is NewForm))
                    return false;
                ((NewForm)f).radioButton2.Checked = true;
                ((NewForm)f).IPAddress.Text = "127.0.0.1";
                // No answers any other question that the bank change asks.
                f.AcceptButton.PerformClick();
                return true;
            }, "No", () => Get<ToolStripMenuItem>(form, "BankMenuItem").PerformClick());
            // The address typed into NewForm becomes the client's m_SourcePath.
            Assert.Equal("127.0.0.1", RecorderGlobal.m_ModbusClient.m_SourcePath);
            Close(form);
        }

        [Fact]
        public void OpenConfigureOpensTheViewersProject()
        {
            MakeProject("AutoJob", "PR48Recorder");
            // The viewer's current-project entry, read at start to find the project.
            IniFile product = new IniFile(Path.Combine(Hist, "HistoricalProduct.ini"));
            product.WriteString("CurrentProject", "ProjectName", "AutoJob");
            product.WriteString("CurrentProject", "ProjectPath", Hist);
            product.UpdateFile();
            // With this argument the form opens the current project by itself, selects a node and
            // turns Open off.
            MainForm form = Start("OpenConfigure^0");
            Assert.Equal("AutoJob", RecorderGlobal.m_ProjectName);
            Assert.NotNull(form.treeView1.SelectedNode);
            Assert.False(Get<ToolStripMenuItem>(form, "OpenMenuItem").Enabled);
            Close(form);
        }

        [Fact]
        public void DeleteRemovesTheProject()
        {
            string daq = MakeProject("DeleteJob", "PR48Recorder");
            MainForm form = OpenProject(daq);
            // Yes confirms the deletion.
            Answer("Yes", () => Get<ToolStripMenuItem>(form, "DeleteMenuItem").PerformClick());
            Assert.False(File.Exists(daq));
            // Both the .daq file and the project folder are removed, and the form goes back to its
            // empty state.
            Assert.False(Directory.Exists(Path.Combine(Hist, "DeleteJob")));
            Assert.Empty(form.treeView1.Nodes);
            Assert.False(Get<ToolStripMenuItem>(form, "SaveMenuItem").Enabled);
            Close(form);
        }

        [Fact]
        public void LanguageChangeTranslatesAndRebuildsTheTree()
        {
            string lang = Path.Combine(Application.StartupPath, "Language");
            Directory.CreateDirectory(lang);
            // The file is written as Unicode text in sections of key and String, which the
            // language menu lists by file name.
            File.WriteAllText(Path.Combine(lang, "French.txt"), "[S_TreeItemInstrument]\r\nString=Appareil\r\n[Menu_Exit]\r\nString=Quitter\r\n", System.Text.Encoding.Unicode);
            MainForm form = OpenProject(MakeProject("LanguageJob", "PR48Recorder"));
            ToolStripMenuItem languages = Get<ToolStripMenuItem>(form, "languageToolStripMenuItem");
            ToolStripMenuItem french = null, english = null;
            foreach (ToolStripMenuItem item in languages.DropDownItems)
            {
                if (item.Text == "French") french = item;
                if (item.Text == "English") english = item;
            }
            french.PerformClick();
            Assert.Equal("Quitter", Get<ToolStripMenuItem>(form, "ExitMenuItem").Text);
            // The tree is rebuilt, so the Instrument node shows the translated text while keeping
            // its key.
            Assert.Equal("Appareil", Node(form, "Instrument").Text);
            // The selected node belongs to the form's tree, so a node is selected again after the
            // rebuild.
            Assert.Same(form.treeView1, form.treeView1.SelectedNode.TreeView);
            Assert.True(RecorderGlobal.m_ChannelForm.Visible);
            english.PerformClick();
            Close(form);
        }

        // Delete and the Clock/Instrument/channel pages ask IsFuncAllowed: with security off
        // everything is allowed, with it the user's level must reach the function's.
        [Fact]
        public void IsFuncAllowedComparesUserLevelWithFunctionLevel()
        {
            GlobalFunctions.Instrument = new TInstrumentCfg();
            // Function 2 needs level 5; user 0 has level 9 and user 1 has level 1.
            GlobalFunctions.Instrument.m_SecurityLevels[2] = 5;
            GlobalFunctions.Users = new SecurityData[] { new SecurityData(), new SecurityData() };
            GlobalFunctions.Users[0].m_SecurityLevel = 9;
            GlobalFunctions.Users[1].m_SecurityLevel = 1;
            // Security is off (m_Security 0), so even user 1 is allowed.
            Assert.True(RecorderGlobal.IsFuncAllowed(1, 2));
            GlobalFunctions.Instrument.m_Security = 1;
            // With security on, 9 reaches 5 and 1 doesn't.
            Assert.True(RecorderGlobal.IsFuncAllowed(0, 2));
            Assert.False(RecorderGlobal.IsFuncAllowed(1, 2));
        }
    }
}
