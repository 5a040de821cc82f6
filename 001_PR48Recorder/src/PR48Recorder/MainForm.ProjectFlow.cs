using System;
using System.IO;
using System.Text;
using System.Threading;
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
        /// exist ("StorageError"). Modbus_TCP: they are sent to the recorder at m_SourcePath
        /// ("CommError" when it does not answer or takes fewer than 3 files).
        /// </summary>
        private bool ExportProjectFlow(ref string ErrorType)
        {
            if (RecorderGlobal.m_ImportType == "Modbus_TCP")
            {
                ErrorType = DownloadProjectToEthernet(RecorderGlobal.m_SourcePath) ? "" : "CommError";
                return ErrorType == "";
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
        /// The twin of UploadPrjojectFromEthernet: after the same connection check, each file of
        /// the same list that the project's _Data holds is announced with the FileName frame and
        /// sent over FTP into the recorder's internal root (or its SD root, made when missing,
        /// when the internal one can't be had). A file goes up under a ".tmp" name and replaces
        /// the recorder's own only once it is whole. The ReadPathInfo frame ends the list. True
        /// when fewer than 3 files failed and at least 3 were sent.
        /// </summary>
        public bool DownloadProjectToEthernet(string ConnectIP)
        {
            string DataPath = RecorderGlobal.m_ProjectFolder + "\\_Data";
            byte[] CheckConnect = { 0, 0, 0, 0, 0, 6, 255, 3, 117, 51, 0, 1 };
            byte[] ReadPathInfo = { 0, 0, 0, 0, 0, 9, 255, 16, 117, 57, 0, 1, 2, 0, 3 };
            byte[] FileName = { 0, 0, 0, 0, 0, 6, 255, 16, 117, 55, 0, 0 };
            byte[] ReceiveBuffer = new byte[100];
            int FailCount = 0, SentCount = 0;
            string[] DownloadFileList = new string[11] {"PanelCfg.bin", "TagCfg.bin", "FileList.ini", "C0.dat","C1.dat","C2.dat",
                                                        "C3.dat","C4.dat","C5.dat","C6.dat","C7.dat"};
            int Port = Convert.ToInt32(Encoding.UTF8.GetString(RecorderGlobal.m_DllSetBuffer));
            System.Net.Sockets.TcpClient tcpConnect = new System.Net.Sockets.TcpClient();
            IAsyncResult result = tcpConnect.BeginConnect(ConnectIP, Port, null, null);
            result.AsyncWaitHandle.WaitOne(3000, true);
            try
            {
                if (!result.IsCompleted || !tcpConnect.Connected)
                    return false;
                Stream s = tcpConnect.GetStream();
                s.ReadTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                s.WriteTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                s.Write(CheckConnect, 0, CheckConnect.Length);
                s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
                if (ReceiveBuffer[8] != 2 || ReceiveBuffer[9] != 1)
                    return false;

                string Path = "ftp://" + ConnectIP + RecorderGlobal.m_FTPInternalRoot;
                if (FtpPathExists(Path, "Write") == false)
                {
                    Path = "ftp://" + ConnectIP + RecorderGlobal.m_FTPSDRoot;
                    if (DoesFtpDirectoryExist(Path) == false && FtpPathExists(Path, "Write") == false)
                        return false;
                }
                foreach (string FName in DownloadFileList)
                {
                    if (File.Exists(DataPath + "\\" + FName) == false)
                        continue;
                    byte[] Filed = Encoding.Unicode.GetBytes(FName);
                    FileName[11] = (byte)Filed.Length;
                    s.Write(FileName, 0, FileName.Length);
                    Thread.Sleep(100);
                    s.Write(Filed, 0, Filed.Length);
                    s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
                    if (Download(new Uri(Path + FName + ".tmp"), DataPath + "\\" + FName))
                    {
                        FtpDeleteFile(Path + FName);
                        if (RenameFtpDirectory(Path + FName + ".tmp", FName))
                        {
                            SentCount++;
                            continue;
                        }
                    }
                    if (++FailCount >= 3)
                        break;
                }
                s.Write(ReadPathInfo, 0, ReadPathInfo.Length);
                s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                tcpConnect.Close();
            }
            return FailCount < 3 && SentCount >= 3;
        }

        /// <summary>
        /// Sends the local file at filePath to connectUri (FTP upload, binary). False when the
        /// transfer fails.
        /// </summary>
        private bool Download(Uri connectUri, string filePath)
        {
            try
            {
                System.Net.FtpWebRequest ftp = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(connectUri);
                ftp.Method = System.Net.WebRequestMethods.Ftp.UploadFile;
                ftp.UseBinary = true;
                ftp.KeepAlive = false;
                ftp.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                ftp.Proxy = new System.Net.WebProxy();
                byte[] Data = File.ReadAllBytes(filePath);
                using (Stream FtpStream = ftp.GetRequestStream())
                    FtpStream.Write(Data, 0, Data.Length);
                ftp.GetResponse().Close();
            }
            catch (System.Net.WebException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The log speed of every channel a pen can draw: SourceMap holds the pen sources
        /// (PenData.m_Source: the position in m_TagCfg plus 1), SpeedList the speed at the same
        /// position.
        /// </summary>
        private void CreateSource()
        {
            RecorderGlobal.SourceMap.Clear();
            RecorderGlobal.SpeedList.Clear();
            for (int i = 0; i < RecorderGlobal.m_TagCfg.Length; i++)
            {
                RecorderGlobal.SourceMap.Add(i + 1);
                RecorderGlobal.SpeedList.Add(RecorderGlobal.m_TagCfg[i].m_Tag.m_Speed);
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
            // The memory alarm's tag, found by the name PR20_Lib gives it (PR20_Global.cs); its
            // alarm is found again by ConstructTagCfg, if this configuration has one.
            RecorderGlobal.m_MemoryEventIndex = GlobalFunctions.TagDictionary.IndexOf("MemoryAvailablePresent");
            RecorderGlobal.m_MemoryEvent = null;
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

        /// <summary>
        /// The page shown when it has one tab per entry (Edit > Copy and Paste); null otherwise.
        /// </summary>
        private PageForm EntryPage()
        {
            switch (RecorderGlobal.m_PRDisplayForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    return RecorderGlobal.m_ChannelForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    return RecorderGlobal.m_DIForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    return RecorderGlobal.m_AOForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    return RecorderGlobal.m_DOForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    return RecorderGlobal.m_ExternalTagForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    return RecorderGlobal.m_ControllerForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    return RecorderGlobal.m_ProfileForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    if (GlobalFunctions.Instrument.m_Batch_Runtime <= 1)
                        return RecorderGlobal.m_DisplayForm;
                    return RecorderGlobal.m_MultiBatchForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    return RecorderGlobal.m_TimerForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    return RecorderGlobal.m_BatchForm;
                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // users have tabs in security mode 1 only
                    if (GlobalFunctions.Instrument.m_Security == 1)
                        return RecorderGlobal.m_SecurityForm;
                    break;
            }
            return null;
        }

        /// <summary>
        /// File > Print: the page form shown in panel6, as it is on screen, scaled down to the
        /// printable area when it is larger. Mono's DrawToBitmap draws a control without its
        /// children, so each visible child is drawn over it in turn (on .NET the same again).
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            foreach (Control Page in panel6.Controls)
            {
                if (!(Page is Form) || !Page.Visible)
                    continue;
                using (System.Drawing.Bitmap Bmp = new System.Drawing.Bitmap(Page.Width, Page.Height))
                {
                    DrawControl(Page, Bmp, System.Drawing.Point.Empty);
                    float Scale = Math.Min(1f, Math.Min((float)e.MarginBounds.Width / Bmp.Width, (float)e.MarginBounds.Height / Bmp.Height));
                    e.Graphics.DrawImage(Bmp, e.MarginBounds.X, e.MarginBounds.Y, Bmp.Width * Scale, Bmp.Height * Scale);
                }
                break;
            }
        }

        private static void DrawControl(Control Ctrl, System.Drawing.Bitmap Bmp, System.Drawing.Point Origin)
        {
            Ctrl.DrawToBitmap(Bmp, new System.Drawing.Rectangle(Origin, Ctrl.Size));
            // the last child is the bottom one
            for (int i = Ctrl.Controls.Count - 1; i >= 0; i--)
                if (Ctrl.Controls[i].Visible)
                    DrawControl(Ctrl.Controls[i], Bmp, new System.Drawing.Point(Origin.X + Ctrl.Controls[i].Left, Origin.Y + Ctrl.Controls[i].Top));
        }
    }
}
