using System;
using System.IO;
using System.Windows.Forms;
using CommonGlobal;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Everything that needs a project starts switched off.
        /// </summary>
        private void InitialSystemEvent()
        {
            SetDisplayButton(false);
        }

        /// <summary>
        /// No project is loaded afterwards: the name is cleared, the flags are down, the tree is
        /// emptied and hidden, and the next CheckSecurity is again the first of a session.
        /// m_ProjectFolder and m_ProjectPath are kept (DeleteMenuItem_Click deletes them after this).
        /// </summary>
        private void InitialSystemVariable()
        {
            RecorderGlobal.m_ProjectName = null;
            RecorderGlobal.m_Modified = false;
            RecorderGlobal.m_ImportData = false;
            RecorderGlobal.m_FirmWareVer = 0;
            RecorderGlobal.ChangeTagList.Clear();
            RecorderGlobal.LastData.Clear();
            treeView1.SelectedNode = null;     // Mono keeps a cleared node selected
            treeView1.Nodes.Clear();
            treeView1.Visible = false;
        }

        /// <summary>
        /// The page forms belong to this window: SetDisplayForm creates each one on first use.
        /// </summary>
        private void CreateDisplayForm()
        {
            RecorderGlobal.m_ChannelForm = null;
            RecorderGlobal.m_AOForm = null;
            RecorderGlobal.m_ClockForm = null;
            RecorderGlobal.m_DemoForm = null;
            RecorderGlobal.m_DIForm = null;
            RecorderGlobal.m_ExternalTagForm = null;
            RecorderGlobal.m_DisplayForm = null;
            RecorderGlobal.m_MultiBatchForm = null;
            RecorderGlobal.m_MarkerForm = null;
            RecorderGlobal.m_CommunicationForm = null;
            RecorderGlobal.m_DOForm = null;
            RecorderGlobal.m_InstrumentForm = null;
            RecorderGlobal.m_PRMessageForm = null;
            RecorderGlobal.m_SetPasswordForm = null;
            RecorderGlobal.m_SecurityForm = null;
            RecorderGlobal.m_SystemInfoForm = null;
            RecorderGlobal.m_TimerForm = null;
            RecorderGlobal.m_BatchForm = null;
            RecorderGlobal.m_AutoPrintForm = null;
            RecorderGlobal.m_StartStopForm = null;
            RecorderGlobal.m_ControllerForm = null;
            RecorderGlobal.m_ProfileForm = null;
            RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable;
            RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable;
        }

        /// <summary>
        /// Started by the viewer ("" or RealTime with a project in HistoricalProduct.ini): that
        /// project is opened as OpenConfigure opens it, New and Open staying available. "New" starts
        /// the new-project dialog. Without a project file the window stays empty.
        /// </summary>
        private void OpenProjectFlow()
        {
            if (RecorderGlobal.m_CreateProjectType == "New")
                NewMenuItem_Click(this, EventArgs.Empty);
            else if (RecorderGlobal.m_ProjectPath != null && File.Exists(RecorderGlobal.m_ProjectPath))
            {
                AutoLoadConfigure();
                NewButton.Enabled = NewMenuItem.Enabled = OpenButton.Enabled = OpenMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// FromSource true (Edit > Import): the configuration is taken again from the project's
        /// source (the device or the storage folder) and counts as imported until it is saved.
        /// FromSource false (Open): the project's own _Data, already read, stands.
        /// </summary>
        private bool DoImportData(bool FromSource)
        {
            string retString = "";

            if (!FromSource)
                return true;
            Enabled = false;
            bool Result = ImportProjectFlow(ref retString, "Import", true);
            Enabled = true;
            if (Result)
            {
                RecorderGlobal.m_ImportData = true;
                GetMultiLanguage();
            }
            else if (retString == "CommError")
                CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageNoResponse..."), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
            return Result;
        }

        /// <summary>
        /// Writes the project file and the configuration into the project's _Data folder; in
        /// security mode 1 the pending changes go to Change.ini. The viewer reloads the project
        /// when this window closes. False (after a message) when the files cannot be written.
        /// </summary>
        private bool SaveAllKindConfigure(string WhoCall)
        {
            try
            {
                WriteProjectInfo();
                Directory.CreateDirectory(RecorderGlobal.m_ProjectFolder + "\\_Data");
                RecorderGlobal.WritePRConfigure(RecorderGlobal.m_ProjectFolder + "\\_Data");
                if (GlobalFunctions.Instrument.m_Security == 1 && RecorderGlobal.ChangeTagList.Count > 0)
                    CollectConfigureChange();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                return false;
            }
            ReloadConfig = true;
            return true;
        }

        /// <summary>
        /// Storage_Media: the project's _Data files are copied into the storage folder, which must
        /// exist ("StorageError"). Sending to the device over Ethernet is not part of this program
        /// yet ("CommError").
        /// </summary>
        private bool ExportProjectFlow(ref string ErrorType)
        {
            if (RecorderGlobal.m_ImportType != "Storage_Media")
            {
                ErrorType = "CommError";
                return false;
            }
            if (!Directory.Exists(RecorderGlobal.m_SourcePath))
            {
                ErrorType = "StorageError";
                return false;
            }
            RecorderGlobal.WritePRConfigure(RecorderGlobal.m_SourcePath);
            ErrorType = "";
            return true;
        }

        /// <summary>
        /// The log speed of every channel a pen can draw: SourceMap holds the tag numbers
        /// (PenData.m_Source), SpeedList the speed at the same position.
        /// </summary>
        private void CreateSource()
        {
            RecorderGlobal.SourceMap.Clear();
            RecorderGlobal.SpeedList.Clear();
            foreach (PRTagCfg[] Cfgs in new PRTagCfg[][] { RecorderGlobal.m_TagCfg, RecorderGlobal.m_ExtTagCfg, RecorderGlobal.m_ControllerTagCfg })
                foreach (PRTagCfg Cfg in Cfgs)
                {
                    RecorderGlobal.SourceMap.Add(Cfg.m_TagIdx);
                    RecorderGlobal.SpeedList.Add(Cfg.m_Tag.m_Speed);
                }
        }

        /// <summary>
        /// The channel counts of the loaded configuration. Each channel group has a fixed block in
        /// Tags (see ConstructTagCfg); its channels are the named tags from the start of the block.
        /// Displays and pens come from the panel configuration.
        /// </summary>
        private void GetIOInfo()
        {
            RecorderGlobal.m_PR30_AI = CountChannels(41, PR20_Lib.PR20_Global.MAX_AI);
            RecorderGlobal.m_PR30_MATH = CountChannels(89, PR20_Lib.PR20_Global.MAX_MATH);
            RecorderGlobal.m_PR30_DI = CountChannels(149, 24);
            RecorderGlobal.m_PR30_AO = CountChannels(173, 12);
            RecorderGlobal.m_PR30_DO = CountChannels(185, 35);
            RecorderGlobal.m_PR30_EXTERNAL = CountChannels(220, 96);
            RecorderGlobal.m_PR30_CONTROLLER = CountChannels(316, 8);
            RecorderGlobal.m_ControllerCount = RecorderGlobal.m_PR30_CONTROLLER;
            RecorderGlobal.m_PR30_DISPLAY = (GlobalFunctions.Displays == null) ? 0 : GlobalFunctions.Displays.Length;
            RecorderGlobal.m_PR30_MAXPAGEPEN = (RecorderGlobal.m_PR30_DISPLAY == 0 || GlobalFunctions.Pens == null) ? 0 : GlobalFunctions.Pens.Length / RecorderGlobal.m_PR30_DISPLAY;
            RecorderGlobal.m_PR30_PROFILE = (GlobalFunctions.Profiles == null) ? 0 : GlobalFunctions.Profiles.Length;
            // The memory alarm's tag, found by the name PR20_Lib gives it (PR20_Global.cs).
            RecorderGlobal.m_MemoryEventIndex = GlobalFunctions.TagDictionary.IndexOf("MemoryAvailablePresent");
        }

        private int CountChannels(int First, int Max)
        {
            int Count = 0;
            while (Count < Max && First + Count < GlobalFunctions.Tags.Length && GlobalFunctions.Tags[First + Count].m_Name != "")
                Count++;
            return Count;
        }

        /// <summary>
        /// Folder\FileList.ini, written with the configuration: [General] Device names the kind of
        /// recorder ("PR"), Demo its demo flag (firmware 123 on), and [CustomPage] C0..C7 the
        /// names of the custom pages C0.dat..C7.dat. A missing file gives no device.
        /// </summary>
        private void ReadCustomPage(string Folder)
        {
            IniFile ini = new IniFile(Folder + "\\FileList.ini");
            DeviceInstrument = ini.ReadString("General", "Device");
            CurrentDemo = ini.ReadInteger("General", "Demo", 0).ToString();
            RecorderGlobal.m_CustomPageList.Clear();
            for (int i = 0; i < 8; i++)
                if (ini.ReadString("CustomPage", "C" + i.ToString()) != "")
                    RecorderGlobal.m_CustomPageList.Add(ini.ReadString("CustomPage", "C" + i.ToString()));
            ini.CloseFile();
        }

        /// <summary>
        /// Security mode 1: asks for an active user of the configuration and that user's password,
        /// at most three times. The user becomes m_LoginIndex; m_SecutityLevel is "Administrator" for the
        /// highest level (9) and "User" otherwise.
        /// </summary>
        private bool SignatureLogin(bool Is_Delete, bool ConfirmPassword)
        {
            for (int Try = 0; Try < 3; Try++)
            {
                LoginForm Dlg = new LoginForm(true);
                if (Dlg.ShowDialog() != DialogResult.OK)
                    return false;
                for (int i = 0; i < GlobalFunctions.Users.Length; i++)
                {
                    if (GlobalFunctions.Users[i] != null && GlobalFunctions.Users[i].m_User == Dlg.UserName.Text && GlobalFunctions.Users[i].m_Password == Dlg.Password.Text && GlobalFunctions.Users[i].m_Active != 0)
                    {
                        RecorderGlobal.m_LoginIndex = i;
                        RecorderGlobal.m_SecutityLevel = (GlobalFunctions.Users[i].m_SecurityLevel >= 9) ? "Administrator" : "User";
                        return true;
                    }
                }
                CCommonGlobal.MessageDialog(LangFuncs.GetString("SecurityMsg"), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Security mode 0: asks for the instrument password, at most three times.
        /// </summary>
        private bool NonSignatureLogin(string Password, bool Is_Delete)
        {
            for (int Try = 0; Try < 3; Try++)
            {
                LoginForm Dlg = new LoginForm(false);
                if (Dlg.ShowDialog() != DialogResult.OK)
                    return false;
                if (Dlg.Password.Text == Password)
                    return true;
                CCommonGlobal.MessageDialog(LangFuncs.GetString("SecurityMsg"), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// A log entry for the recorder's own event log (PR_NETLOGOUT: the PC user logged out). The
        /// recorder's frame for it is not known here, so nothing is sent.
        /// </summary>
        private void SendPR48LogMessage(int LogType, string Message)
        {
        }
    }
}
