using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using PR20_Lib;
using DataStore;

namespace PR48Recorder
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Switches all project actions together. When the create type is "OpenConfigure", Delete
        /// is left as it was.
        /// </summary>
        private void SetDisplayButton(bool EnableButton)
        {
            SaveMenuItem.Enabled = EnableButton;
            PrintMenuItem.Enabled = EnableButton;
            ImportMenuItem.Enabled = EnableButton;
            ExportMenuItem.Enabled = EnableButton;
            CopyMenuItem.Enabled = EnableButton;
            PasteMenuItem.Enabled = EnableButton;
            BankMenuItem.Enabled = EnableButton;

            SaveButton.Enabled = EnableButton;
            BankButton.Enabled = EnableButton;
            CopyButton.Enabled = EnableButton;
            PrintButton.Enabled = EnableButton;
            PasteButton.Enabled = EnableButton;
            FastBackwardButton.Enabled = EnableButton;
            BackwardButton.Enabled = EnableButton;
            ForwardButton.Enabled = EnableButton;
            FastForwardButton.Enabled = EnableButton;
            ReceiveCfgButton.Enabled = EnableButton;
            SendCfgButton.Enabled = EnableButton;
            editToolStripMenuItem.Enabled = EnableButton;
            if (RecorderGlobal.m_CreateProjectType != "OpenConfigure")
            {
                DeleteMenuItem.Enabled = EnableButton;
                DeleteButton.Enabled = EnableButton;
            }
        }

        /// <summary>
        /// Returns true only when the configuration loaded, passed CheckSecurity and passed any
        /// required login. On success ErrorType is "". The load failures set "NoConfigure" only
        /// when DoUpdate is true, and otherwise leave it unchanged. "TypeChange" is set regardless
        /// of DoUpdate.
        /// </summary>
        private bool ImportProjectFlow(ref string ErrorType, string ImportDataType, bool DoUpdate)
        {
            string SourcePath, FileName, DesPath;
            byte Security = 0, Batch = 0, Demo = 0, Plus = 0;
            int MachineType = 0;
            MessageForm AlertForm = new MessageForm();

            AlertForm.Show();
            AlertForm.Update();
            if (RecorderGlobal.m_ImportType == "Modbus_TCP")
            {
                if (this.UploadPrjojectFromEthernet(RecorderGlobal.m_SourcePath) == false)
                {
                    AlertForm.Close(); AlertForm = null;
                    if (DoUpdate == true)
                    {
                        ErrorType = "NoConfigure";
                        CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageConnectDevice..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    }
                    return false;
                }
                SourcePath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + "_Temp";
            }
            else
            {
                SourcePath = RecorderGlobal.m_SourcePath;
                DesPath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + "_Temp";
                if (Directory.Exists(SourcePath) == false)
                {
                    AlertForm.Close(); AlertForm = null;
                    if (DoUpdate == true)
                    {
                        ErrorType = "NoConfigure";
                        CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageCFNotReady..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    }
                    return false;
                }
                // An existing _Temp folder is reused as it is. Files are copied only when the
                // folder is new and the source has FileList.ini, and each C0 to C7 .dat file is
                // copied only if present.
                if (Directory.Exists(DesPath) == false)
                {
                    Directory.CreateDirectory(DesPath);
                    if (File.Exists(SourcePath + "\\FileList.ini") == true)
                    {
                        File.Copy(SourcePath + "\\FileList.ini", DesPath + "\\FileList.ini", true);
                        for (int i = 0; i < 8; i++)
                        {
                            FileName = "C" + i.ToString() + ".dat";
                            if (File.Exists(SourcePath + "\\" + FileName) == true)
                                File.Copy(SourcePath + "\\" + FileName, DesPath + "\\" + FileName, true);
                        }
                        if (File.Exists(SourcePath + "\\PanelCfg.bin") == true)
                            File.Copy(SourcePath + "\\PanelCfg.bin", DesPath + "\\PanelCfg.bin", true);
                        if (File.Exists(SourcePath + "\\TagCfg.bin") == true)
                            File.Copy(SourcePath + "\\TagCfg.bin", DesPath + "\\TagCfg.bin", true);
                    }
                }
            }
            // The old instrument's values are captured before ReadPRConfigure replaces them. They
            // stay 0 when no instrument was loaded. The current configuration is saved under
            // _Temp\Check so it can be restored if the new one is rejected.
            if (GlobalFunctions.Instrument != null)
            {
                Security = GlobalFunctions.Instrument.m_Security;
                Batch = GlobalFunctions.Instrument.m_Batch_Runtime;
                MachineType = Convert.ToInt32(GlobalFunctions.Instrument.m_Model);
                // Below firmware 123 the demo flag comes from the device. From 123 on it comes
                // from CurrentDemo.
                if (GlobalFunctions.Instrument.m_Ver < 123)
                    Demo = GlobalFunctions.Instrument.m_Demo;
                else
                    Demo = Convert.ToByte(CurrentDemo);
                Plus = GlobalFunctions.Instrument.m_Plus;

                SourcePath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName
                                                 + "_Temp\\Check";
                Directory.CreateDirectory(SourcePath);
                RecorderGlobal.WritePRConfigure(SourcePath);
                // From here the import reads from _Temp whenever an instrument was loaded.
                // Otherwise a folder import reads straight from the source folder.
                SourcePath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + "_Temp";
            }

            if (ReadPRConfigure(SourcePath) == false)
            {
                AlertForm.Close();
                AlertForm = null;
                if (DoUpdate == true)
                {
                    ErrorType = "NoConfigure";
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageCFNotReady..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                }
                // A read that failed part-way leaves part of the new configuration in memory, so
                // the project's own _Data is read back, as after a rejected type below.
                if (Directory.Exists(RecorderGlobal.m_ProjectFolder + "\\_Data") == true)
                    this.ReadPRConfigure(RecorderGlobal.m_ProjectFolder + "\\_Data");
                // Only a network import removes _Temp on failure. A folder import keeps its copied
                // files.
                if (RecorderGlobal.m_ImportType == "Modbus_TCP" && Directory.Exists(SourcePath) == true)
                    Directory.Delete(SourcePath, true);
                return false;
            }
            else
            {
                // The captured old values are checked against the version and beta of the
                // instrument that was just loaded.
                if (CheckSecurity(Security, Batch, MachineType, Demo, Plus, GlobalFunctions.Instrument.m_Ver,
                                                           GlobalFunctions.Instrument.m_Beta) == false)
                {
                    ErrorType = "TypeChange";
                    AlertForm.Close();
                    AlertForm = null;
                    if (RecorderGlobal.m_ImportType == "Modbus_TCP" && Directory.Exists(SourcePath) == true)
                    {
                        // Check sits inside _Temp, so it must be read back before _Temp is deleted
                        // below.
                        SourcePath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName
                                                 + "_Temp\\Check";
                        if (Directory.Exists(SourcePath) == true)
                            this.ReadPRConfigure(SourcePath);
                        SourcePath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + "_Temp";
                        Directory.Delete(SourcePath, true);
                    }
                    // This path is the _Data subfolder of the project folder, not a sibling of it
                    // like _Temp. Reloading it puts the open project's configuration back in
                    // memory.
                    SourcePath = RecorderGlobal.m_ProjectFolder + "\\_Data";
                    if (Directory.Exists(SourcePath) == true)
                        this.ReadPRConfigure(SourcePath);

                    return false;
                }
                else
                {
                    AlertForm.Close();
                    AlertForm = null;
                    this.Update();
                    // The login is asked at most once per set flag. Success clears the flag.
                    // Failure drops the project name and import flags, so nothing counts as loaded
                    // or modified.
                    if (RecorderGlobal.m_CheckSerurity == true)
                    {
                        if (CheckPasswordFlow(false, false) == false)
                        {
                            ErrorType = "NoConfigure";
                            RecorderGlobal.m_ProjectName = null;
                            RecorderGlobal.m_ImportData = false;
                            RecorderGlobal.m_Modified = false;
                            if (RecorderGlobal.m_ImportType == "Modbus_TCP" && Directory.Exists(SourcePath) == true)
                                Directory.Delete(SourcePath, true);

                            return false;
                        }
                        RecorderGlobal.m_CheckSerurity = false;
                    }
                    if (DoUpdate == true)
                    {
                        // The page must be chosen before CreateTree builds the tree.
                        RecorderGlobal.m_PRDisplayForm = GetDisplayForm();
                        CreateTree();
                        if (RecorderGlobal.m_SecurityList.Count != 0)
                            RecorderGlobal.m_SecurityList.Clear();
                    }

                    this.Focus();
                    ErrorType = "";
                }
            }
            return true;
        }

        /// <summary>
        /// First a default page is chosen. Without function 8 for the current login index it is the
        /// display page. Otherwise it is the first non-empty group in the order AI, DI, Math, AO,
        /// DO, External (only when m_Plus is not 0 or 2), Controller. The current page is then kept
        /// if the loaded configuration still supports it, and otherwise the default is used.
        /// </summary>
        private RecorderGlobal.PRConfigureDisplayForm GetDisplayForm()
        {
            RecorderGlobal.PRConfigureDisplayForm DisplayForm;
            if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8) == false)
                DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm;
            else
            {
                if (RecorderGlobal.m_PR30_AI != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAIForm;
                else if (RecorderGlobal.m_PR30_DI != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDIForm;
                else if (RecorderGlobal.m_PR30_MATH != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMathForm;
                else if (RecorderGlobal.m_PR30_AO != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAOForm;
                else if (RecorderGlobal.m_PR30_DO != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDOForm;
                else if (RecorderGlobal.m_PR30_EXTERNAL != 0 &&
                    GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispExternalForm;
                else if (RecorderGlobal.m_PR30_CONTROLLER != 0)
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispControllerForm;
                else
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm;
            }

            switch (RecorderGlobal.m_PRDisplayForm)
            {
                // The disabled, message, controller and profile pages always fall back to the
                // default.
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    if (RecorderGlobal.m_PR30_AI != 0)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAIForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    if (RecorderGlobal.m_PR30_AO != 0)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAOForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispClockForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDemoForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    if (RecorderGlobal.m_PR30_DI != 0)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDIForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    if (RecorderGlobal.m_PR30_DO != 0)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDOForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    // Keeping the Math page also needs m_Plus other than 0 and 2, which the
                    // default choice above does not check.
                    if (RecorderGlobal.m_PR30_MATH != 0 &&
                        GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMathForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispCommForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispSystemForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispTimerForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    if (GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispBatchForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    if (RecorderGlobal.m_PR30_EXTERNAL != 0 &&
                    GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2)
                        DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispExternalForm;
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    DisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm;
                    break;
            }
            return DisplayForm;
        }

        /// <summary>
        /// ReLogin false means an explicit logout. It stops FDATimer and resets RecordStopTime, and
        /// in mode 1 it also sends the network logout and clears the login level and index. A login
        /// is then requested. Each failed attempt calls this method again with ReLogin true, so it
        /// repeats until a login succeeds, one call level deeper per failure.
        /// </summary>
        private void LogOutFlow(bool ReLogin)
        {
            if (ReLogin == false && GlobalFunctions.Instrument.m_Security == 1)
            {
                FDATimer.Enabled = false;
                RecordStopTime = 0;
                SendPR48LogMessage(RecorderGlobal.PR_NETLOGOUT, "");
                RecorderGlobal.m_SecutityLevel = null;
                RecorderGlobal.m_LoginIndex = 0;
            }
            if (ReLogin == false && GlobalFunctions.Instrument.m_Security == 0)
            {
                FDATimer.Enabled = false;
                RecordStopTime = 0;
            }

            if (GlobalFunctions.Instrument.m_Security == 1)
            {
                if (CheckPasswordFlow(false, false) == true)
                    return;
                else
                    LogOutFlow(true);
            }
            else
            {
                // With an empty password no prompt is shown and the method returns.
                if (GlobalFunctions.Instrument.m_Password != "")
                {
                    if (NonSignatureLogin(GlobalFunctions.Instrument.m_Password, false) == false)
                        LogOutFlow(true);
                }
            }
        }

        public bool UploadPrjojectFromEthernet(string ConnectIP)
        {
            bool Result = true;

            // The temp folder is always emptied and recreated first, so files from an earlier
            // import cannot mix with this download.
            string DataPath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + "_Temp";
            if (Directory.Exists(DataPath) == true)
                Directory.Delete(DataPath, true);
            if (Directory.Exists(DataPath) == false)
                Directory.CreateDirectory(DataPath);
            byte[] CheckPath = { 0, 0, 0, 0, 0, 6, 255, 3, 117, 51, 0, 120 };
            byte[] CheckConnect = { 0, 0, 0, 0, 0, 6, 255, 3, 117, 51, 0, 1 };
            byte[] ReadPathInfo = { 0, 0, 0, 0, 0, 9, 255, 16, 117, 57, 0, 1, 2, 0, 3 };
            byte[] FileName = { 0, 0, 0, 0, 0, 6, 255, 16, 117, 55, 0, 0 };
            byte[] Filed = null;

            byte[] ReceiveBuffer = new byte[100];
            byte[] SendBuffer = new byte[100];
            int ReceiveSize = 0, ReceiveCount = 0, FileCount = 0, CorrectCount = 0;

            // These are the same 11 files that the folder import copies: the two .bin files,
            // FileList.ini and C0 to C7.
            string[] UploadFileList = new string[11] {"PanelCfg.bin", "TagCfg.bin", "FileList.ini", "C0.dat","C1.dat","C2.dat",
                                                      "C3.dat","C4.dat","C5.dat","C6.dat","C7.dat"};
            // The port is read as UTF-8 decimal text. Text that is not a number throws here,
            // before any connection is tried.
            int i = Convert.ToInt32(Encoding.UTF8.GetString(RecorderGlobal.m_DllSetBuffer));
            var tcpConnect = new System.Net.Sockets.TcpClient();
            var result = tcpConnect.BeginConnect(ConnectIP, i, null, null);
            // The connect is given at most 3000 ms. Anything that has not completed or is not
            // connected by then counts as no device.
            result.AsyncWaitHandle.WaitOne(3000, true);
            if (!result.IsCompleted || !tcpConnect.Connected)
            {
                ReceiveBuffer = null;
                SendBuffer = null;
                tcpConnect.Close();
                Result = false;
            }
            else
            {
                FileCount = UploadFileList.Length;
                Stream s = tcpConnect.GetStream();
                try
                {
                    s.ReadTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                    s.WriteTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                    s.Write(CheckConnect, 0, CheckConnect.Length);
                    ReceiveSize = s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
                }
                catch
                {
                    ReceiveBuffer = null;
                    SendBuffer = null;
                    tcpConnect.Close();
                    return false;
                }

                // Only this reply is checked before the FTP transfer. The replies read later into
                // the same buffer are not inspected.
                if (ReceiveBuffer[8] == 2 && ReceiveBuffer[9] == 1)
                {
                    string Path = RecorderGlobal.m_FTPInternalRoot;
                    // If the internal root cannot be read over FTP, the SD root is used for every
                    // file in this upload.
                    if (this.FtpPathExists("ftp://" + ConnectIP + Path, "Read") == false)
                        Path = RecorderGlobal.m_FTPSDRoot;
                    for (int x = 0; x < FileCount; x++)
                    {
                        string FName = UploadFileList[x];
                        // A file missing on the device is skipped and not counted as a failure.
                        if (this.FtpCheckFileExit("ftp://" + ConnectIP + Path + FName) == false)
                            continue;

                        Filed = Encoding.Unicode.GetBytes(FName);
                        // The name goes out as UTF-16 bytes, and its byte count is stored in the
                        // single last header byte. For example, "PanelCfg.bin" is 12 characters,
                        // so 24 goes into FileName[11]. The header must go before the name because
                        // it carries that length.
                        FileName[11] = (byte)Filed.Length;
                        try
                        {
                            s.Write(FileName, 0, FileName.Length);
                            Thread.Sleep(100);
                            s.Write(Filed, 0, Filed.Length);
                            s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
                        }
                        catch
                        {
                            // A socket failure sets the count straight to 3, so the check at the
                            // end fails the whole upload and no further files are tried.
                            ReceiveCount = 3;
                            break;
                        }

                        if (this.Upload(new Uri("ftp://" + ConnectIP + Path + FName), DataPath + "\\" + FName, FName) == false)
                            ReceiveCount++;
                        if (ReceiveCount >= 3)
                        {
                            Result = false;
                            break;
                        }
                    }
                    //---Check file list is ok---
                    try
                    {
                        // The file-list request only fails the upload if the write or read throws.
                        // Its reply contents are not used.
                        s.Write(ReadPathInfo, 0, ReadPathInfo.Length);
                        s.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);
                    }
                    catch
                    {
                        Result = false;
                    }

                    if (Result == true)
                    {
                        // Only files that now exist in the temp folder are counted. A download
                        // that returned no bytes still leaves a zero-length file, because the
                        // local file is created first, and that file is counted too.
                        for (int x = 0; x < FileCount; x++)
                        {
                            string FName = UploadFileList[x];
                            if (File.Exists(DataPath + "\\" + FName) == false)
                                continue;
                            CorrectCount++;
                        }
                    }
                }
                else
                    Result = false;

                // At least 3 of the 11 files must be present. CorrectCount stays 0 when the reply
                // check fails or the file-list request throws, so those paths also end as false.
                if (ReceiveCount >= 3 || CorrectCount < 3)
                    Result = false;
                ReceiveBuffer = null;
                SendBuffer = null;
                tcpConnect.Close();
            }
            // On any failure the whole temp folder is removed, so a partial download is never read
            // by ReadPRConfigure.
            if (Result == false)
                Directory.Delete(DataPath, true);
            return Result;
        }

        /// <summary>
        /// Copies one device file to filePath, overwriting any local file. Returns false on an
        /// exception or when the first read returns no bytes. The caller counts false toward its
        /// three-failure limit.
        /// </summary>
        private bool Upload(Uri connectUri, string filePath, string fileName)
        {
            System.Net.FtpWebRequest ftp = null;
            System.Net.FtpWebResponse reader = null;
            FileStream writer = null;
            Stream FtpStream = null;

            try
            {
                // Reads in 16384-byte chunks with a 10 ms pause after each, so a 40000-byte file
                // takes 3 reads with data.
                int length = 16384;
                Byte[] buffer = new Byte[length];
                int bytes = 0;

                ftp = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(connectUri);
                ftp.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                ftp.UseBinary = true;
                ftp.KeepAlive = false;
                ftp.Credentials = new System.Net.NetworkCredential(
                "<FTP_USER>", "<FTP_PASSWORD>");
                ftp.Proxy = new System.Net.WebProxy();
                reader = (System.Net.FtpWebResponse)ftp.GetResponse();
                writer = new FileStream(filePath, FileMode.Create);
                FtpStream = reader.GetResponseStream();
                FtpStream.ReadTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                FtpStream.WriteTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                bytes = FtpStream.Read(buffer, 0, length);
                if (bytes == 0)
                {
                    if (FtpStream != null)
                        FtpStream.Close();
                    if (writer != null)
                        writer.Close();
                    if (reader != null)
                        reader.Close();
                    // DoEvents lets the form repaint between files, because the transfer runs on
                    // the UI thread.
                    Application.DoEvents();
                    return false;
                }

                while (bytes > 0)
                {
                    writer.Write(buffer, 0, bytes);
                    bytes = FtpStream.Read(buffer, 0, length);
                    Thread.Sleep(10);
                }
                if (FtpStream != null)
                    FtpStream.Close();
                if (writer != null)
                    writer.Close();
                if (reader != null)
                    reader.Close();
                Application.DoEvents();
            }
            catch (Exception err)
            {
                if (FtpStream != null)
                    FtpStream.Close();
                if (writer != null)
                    writer.Close();
                if (reader != null)
                    reader.Close();
                MessageBox.Show(err.ToString());
                Application.DoEvents();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each page gets its language text before its data is loaded.
        /// </summary>
        private void UpdateDisplayForm()
        {
            switch (RecorderGlobal.m_PRDisplayForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    RecorderGlobal.m_ChannelForm.GetMultiLanguage();
                    RecorderGlobal.m_ChannelForm.GetPenData(RecorderGlobal.m_AIIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    RecorderGlobal.m_AOForm.GetMultiLanguage();
                    RecorderGlobal.m_AOForm.GetAOData(RecorderGlobal.m_AOIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    RecorderGlobal.m_ClockForm.GetMultiLanguage();
                    RecorderGlobal.m_ClockForm.GetClockData();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    RecorderGlobal.m_DemoForm.GetMultiLanguage();
                    RecorderGlobal.m_DemoForm.GetDemoData();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    RecorderGlobal.m_DIForm.GetMultiLanguage();
                    RecorderGlobal.m_DIForm.GetDIData(RecorderGlobal.m_DIIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    // A batch runtime of 0 or 1 uses the single display page. Higher values use
                    // the multi-batch page.
                    if (GlobalFunctions.Instrument.m_Batch_Runtime <= 1)
                    {
                        RecorderGlobal.m_DisplayForm.GetMultiLanguage();
                        RecorderGlobal.m_DisplayForm.GetDisplayData(RecorderGlobal.m_PageIdx);
                    }
                    else
                    {
                        RecorderGlobal.m_MultiBatchForm.GetMultiLanguage();
                        RecorderGlobal.m_MultiBatchForm.GetDisplayData(RecorderGlobal.m_MultiBatchPageIdx);
                    }
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    RecorderGlobal.m_MarkerForm.GetMultiLanguage();
                    RecorderGlobal.m_MarkerForm.GetMarkerData();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    RecorderGlobal.m_DOForm.GetMultiLanguage();
                    RecorderGlobal.m_DOForm.GetDOData(RecorderGlobal.m_DOIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    RecorderGlobal.m_InstrumentForm.GetMultiLanguage();
                    RecorderGlobal.m_InstrumentForm.GetInstruData();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    // The Math page shares the channel form with AI and differs only in the index
                    // it passes.
                    RecorderGlobal.m_ChannelForm.GetMultiLanguage();
                    RecorderGlobal.m_ChannelForm.GetPenData(RecorderGlobal.m_MathIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    RecorderGlobal.m_PRMessageForm.GetMultiLanguage();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    // Initial is true only while the language text is applied, and is false again
                    // before the data is loaded.
                    RecorderGlobal.m_CommunicationForm.Initial = true;
                    RecorderGlobal.m_CommunicationForm.GetMultiLanguage();
                    RecorderGlobal.m_CommunicationForm.Initial = false;
                    RecorderGlobal.m_CommunicationForm.GetCommData();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // Security mode 0 shows the single password page. Any other mode shows the
                    // per-user security page at m_SecurityIdx.
                    if (GlobalFunctions.Instrument.m_Security == 0)
                    {
                        RecorderGlobal.m_SetPasswordForm.GetMultiLanguage();
                        RecorderGlobal.m_SetPasswordForm.GetSecurityData();
                    }
                    else
                    {
                        RecorderGlobal.m_SecurityForm.GetMultiLanguage();
                        RecorderGlobal.m_SecurityForm.GetSecurityData(RecorderGlobal.m_SecurityIdx);
                    }
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    RecorderGlobal.m_SystemInfoForm.GetMultiLanguage();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    RecorderGlobal.m_TimerForm.GetMultiLanguage();
                    RecorderGlobal.m_TimerForm.GetTimerData(RecorderGlobal.m_TimerIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    RecorderGlobal.m_BatchForm.GetMultiLanguage();
                    RecorderGlobal.m_BatchForm.GetBatchData(RecorderGlobal.m_BatchIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    RecorderGlobal.m_AutoPrintForm.GetMultiLanguage();
                    RecorderGlobal.m_AutoPrintForm.GetAutoPrint();
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    RecorderGlobal.m_ExternalTagForm.GetMultiLanguage();
                    RecorderGlobal.m_ExternalTagForm.GetExtTagData(RecorderGlobal.m_ExternalTagIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    RecorderGlobal.m_StartStopForm.GetMultiLanguage();
                    // The start/stop page always loads entry 0.
                    RecorderGlobal.m_StartStopForm.GetStartStopData(0);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    RecorderGlobal.m_ControllerForm.GetMultiLanguage();
                    RecorderGlobal.m_ControllerForm.GetControllerData(RecorderGlobal.m_ControllerIdx);
                    break;

                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    RecorderGlobal.m_ProfileForm.GetMultiLanguage();
                    RecorderGlobal.m_ProfileForm.GetProfileData(RecorderGlobal.m_ProfileIdx, false);
                    break;
            }
        }

        /// <summary>
        /// Only WebException becomes false. Other exceptions reach the caller.
        /// </summary>
        public bool RenameFtpDirectory(string dirPath, string NewFolderName)
        {
            try
            {
                System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create((dirPath));
                ftpWebRequest.Proxy = new System.Net.WebProxy();
                ftpWebRequest.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.Rename;
                ftpWebRequest.RenameTo = NewFolderName;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse();
                response.Close();
                return true;
            }
            catch (System.Net.WebException)
            {
                return false;
            }
        }

        public bool DoesFtpDirectoryExist(string dirPath)
        {
            try
            {
                System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create((dirPath));
                ftpWebRequest.Proxy = new System.Net.WebProxy();
                ftpWebRequest.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse();
                response.Close();
                return true;
            }
            catch (System.Net.WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// In "Read" mode this only asks for the working directory. In any other mode a missing
        /// path is created, so true means it exists or was just made. The internal root on
        /// m_SourcePath is only queried and never created.
        /// </summary>
        private bool FtpPathExists(string dirPath, string Mode)
        {
            bool Result = true;

            try
            {
                System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create((dirPath));
                ftpWebRequest.Proxy = new System.Net.WebProxy();
                ftpWebRequest.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                if (Mode == "Read")
                    ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.PrintWorkingDirectory;
                else
                {
                    if (dirPath == "ftp://" + RecorderGlobal.m_SourcePath + RecorderGlobal.m_FTPInternalRoot)
                        ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.PrintWorkingDirectory;
                    else
                        ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.MakeDirectory;
                }
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse();
                response.Close();
            }
            catch (System.Net.WebException)
            {
                Result = false;
            }
            return Result;
        }

        private bool FtpDeleteFile(string dirPath)
        {
            bool Result = true;

            try
            {
                System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create((dirPath));
                ftpWebRequest.Proxy = new System.Net.WebProxy();
                ftpWebRequest.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse();
                response.Close();
            }
            catch (System.Net.WebException)
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Starts a download and closes the response unread. Any FTP error, not only a missing
        /// file, returns false.
        /// </summary>
        private bool FtpCheckFileExit(string dirPath)
        {
            bool Result = true;

            try
            {
                System.Net.FtpWebRequest ftpWebRequest = (System.Net.FtpWebRequest)System.Net.WebRequest.Create((dirPath));
                ftpWebRequest.Proxy = new System.Net.WebProxy();
                ftpWebRequest.Credentials = new System.Net.NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse();
                response.Close();
            }
            catch (System.Net.WebException)
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Returns false when the custom page does not name a "PR" device, when either .bin file is
        /// missing, when the panel configuration fails to load, or when loading throws.
        /// </summary>
        public bool ReadPRConfigure(string SourcePath)
        {
            string FileName = "";

            try
            {
                ReadCustomPage(SourcePath);
                if (DeviceInstrument != "PR")
                    return false;

                FileName = SourcePath + "\\PanelCfg.bin";
                if (File.Exists(FileName) == false)
                    return false;
                FileName = SourcePath + "\\TagCfg.bin";
                if (File.Exists(FileName) == false)
                    return false;
                if (GlobalFunctions.LoadPanelCfg(SourcePath) == false)
                    return false;
                RecorderGlobal.m_CfgFolder = SourcePath;
                // Firmware newer than this library's version only shows a notice, and loading
                // continues.
                if (GlobalFunctions.Instrument.m_Ver > PR20.FirmwareVer)
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessagePleaseUpdate..."), LanguageTool.LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Asterisk);
                DeviceVersion = GlobalFunctions.Instrument.m_Ver;
                // Tags are loaded after the panel configuration. The I/O info, tag configuration
                // and math array are then rebuilt from them in this order.
                GlobalFunctions.LoadTag(SourcePath);
                GetIOInfo();
                this.ConstructTagCfg();
                InitialMathArray();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every math entry is replaced by a new MathCtrl, so any earlier math settings are
        /// dropped.
        /// </summary>
        private void InitialMathArray()
        {
            int I;
            int j;

            for (I = 0; I < RecorderGlobal.m_MathExprs.Length; I++)
            {
                j = PR20_Lib.PR20_Global.m_StMath + I;
                RecorderGlobal.m_MathExprs[I] = new MathCtrl();
            }
        }
    }
}
