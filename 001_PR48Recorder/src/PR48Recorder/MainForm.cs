using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using PR20_Lib;
using CommonGlobal;
using Win32CommonGlobal;
using LanguageTool;
using DataStore;
using GroupLoopOperation;
using MathExpressOperation;
using MessageComunication;
using ModbusTcpClient;



namespace PR48Recorder
  {
    public partial class MainForm : System.Windows.Forms.Form
      {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripButton NewButton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem PrintMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem BankMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CfgHelpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
        private System.Windows.Forms.ToolStripButton OpenButton;
        private System.Windows.Forms.ToolStripButton SaveButton;
        private System.Windows.Forms.ToolStripButton DeleteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BankButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton PrintButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton FastBackwardButton;
        private System.Windows.Forms.ToolStripButton BackwardButton;
        private System.Windows.Forms.ToolStripButton ForwardButton;
        private System.Windows.Forms.ToolStripButton FastForwardButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton ReceiveCfgButton;
        private System.Windows.Forms.ToolStripButton SendCfgButton;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer OpenCfgTimer;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer FDATimer;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolStripButton CopyButton;
        private System.Windows.Forms.ToolStripButton PasteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        public System.Windows.Forms.TreeView treeView1;

        [DllImport ("msvcrt.dll", EntryPoint = "memcpy")]
        private static extern IntPtr memcpy (IntPtr dest, IntPtr src, int count);
        [DllImport ("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString (string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);
        [DllImport ("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString (string section, string key, string val, string filePath);

        private int RecordStopTime = 0;
        private int FDALogout = 0;
        private bool ChangeEventLimit = false;
        private bool ChangeCommSet = false;
        private bool SaveProject = true;
        private bool ReloadConfig = false;
        private string DeviceInstrument ="";
        internal string CurrentDemo = "";
        public System.Threading.Timer ConnectCheck = null;
        public int DeviceVersion = 0;
        public Boolean Cancel = false;
        private System.ComponentModel.IContainer components = null;
        public MainForm (string[] args)
          {
            string DefaultProject = "";
            string PathString = "";
      
            InitializeComponent();
            
            GlobalFunctions.IsPR20 = true;
            RecorderGlobal.m_MainForm = this;
            InitialSystemEvent();
            InitialSystemVariable();
            RecorderGlobal.m_CreateProjectType = "";
            
            CreateLanguageItem();
            
            RecorderGlobal.m_DefaultHistoricalFolder = Application.StartupPath + "\\Historical";
            if (Directory.Exists (RecorderGlobal.m_DefaultHistoricalFolder) == false)
              Directory.CreateDirectory (RecorderGlobal.m_DefaultHistoricalFolder);

            RecorderGlobal.m_DefaultCommFolder = Application.StartupPath + "\\BC_Common";
            if (Directory.Exists (RecorderGlobal.m_DefaultCommFolder) == false)
              Directory.CreateDirectory (RecorderGlobal.m_DefaultCommFolder);

            if (RecorderGlobal.m_HistoricalProductIni == null)
              {
                RecorderGlobal.m_HistoricalProductIni = new IniFile (RecorderGlobal.m_DefaultHistoricalFolder + "\\HistoricalProduct.ini");
                StringBuilder HistoricalProductString = new StringBuilder (255);
                // Values are read through a 255-character buffer, so longer entries come back cut
                // short.
                GetPrivateProfileString ("CurrentProject", "ProjectName", "", HistoricalProductString, 255, RecorderGlobal.m_DefaultHistoricalFolder + "\\HistoricalProduct.ini");
                DefaultProject = HistoricalProductString.ToString();
              }
                
            // args[0] has the form "Type^LoginIndex". For example, "RealTime^2" gives type
            // RealTime and login index 2, and an empty second part keeps the current login index.
            if (args.Length > 0)
              {
                RecorderGlobal.m_CreateProjectType = args[0];
                CCommonGlobal.CutSubString (RecorderGlobal.m_CreateProjectType, "^", ref CCommonGlobal.StringList);
                RecorderGlobal.m_CreateProjectType = CCommonGlobal.StringList[0];
                if (CCommonGlobal.StringList[1] != "")
                  RecorderGlobal.m_LoginIndex = Convert.ToInt32 (CCommonGlobal.StringList[1]);
                StringBuilder HistoricalProductString = new StringBuilder (255);
                GetPrivateProfileString ("CurrentProject", "ProjectPath", "", HistoricalProductString, 255, RecorderGlobal.m_DefaultHistoricalFolder + "\\HistoricalProduct.ini");
                PathString = HistoricalProductString.ToString();
                RecorderGlobal.m_ProjectPath = PathString + "\\" + DefaultProject + ".daq";
                // For any type other than New, a stored project path replaces the folder that New
                // and Open start from.
                if (PathString != "" && RecorderGlobal.m_CreateProjectType != "New")
                  RecorderGlobal.m_DefaultHistoricalFolder = PathString;
              }
                
            AddMouseMoveHandler (this);
            // Holds up to 60 math expression controls; every slot starts null.
            RecorderGlobal.m_MathExprs = new MathCtrl[60];
        }

        /// <summary>
        /// Attaches the handler to this control and, recursively, to every child present at this
        /// point. Controls added later get no handler.
        /// </summary>
        private void AddMouseMoveHandler (Control c)
          {
            c.MouseMove += new System.Windows.Forms.MouseEventHandler  (this.MouseMoveHandler);
            if (c.Controls.Count > 0)
              {
                foreach (Control ctrl in c.Controls)
                AddMouseMoveHandler(ctrl);
              }
          }

        /// <summary>
        /// Any mouse movement resets RecordStopTime. In RealTime mode it also posts
        /// POSTMESSAGE_RESET_FDA with the current login index.
        /// </summary>
        private void MouseMoveHandler (object sender, System.Windows.Forms.MouseEventArgs e)
          {
            RecordStopTime = 0;
            if (RecorderGlobal.m_CreateProjectType == "RealTime")
              RecorderGlobal.PostRealTimeMessage(Win32API_Process.PostMessagePR.POSTMESSAGE_RESET_FDA,RecorderGlobal.m_LoginIndex);
          }

        /// <summary>
        /// Dispatches on wParam for application messages (WM_USER and above). A value of 13 sets
        /// m_RealTimeLogout and closes the form; anything else gets the default handling.
        /// </summary>
        protected override void DefWndProc(ref Message m)
          {
            IntPtr wParam = m.WParam;
            int nWp = m.Msg >= Win32API_Process.WM_USER ? wParam.ToInt32() : 0;
          
            switch (nWp)
              {
                case 13:
                  RecorderGlobal.m_RealTimeLogout = true;
                  Close();
                  break;
                default:
                  base.DefWndProc(ref m);
                  break;
              }
          }
        private void MainForm_Shown(object sender, EventArgs e)
          {
            string strKeyName;
            strKeyName = "HKEY_CURRENT_USER\\SOFTWARE\\Historical Viewer";
           
            // Publishes this window's handle as a DWORD under HKCU\SOFTWARE\Historical Viewer.
            // MainForm_FormClosed deletes the value again.
            Microsoft.Win32.Registry.SetValue (strKeyName, "PR48ConfigureViewHandle", (Int32)this.Handle, Microsoft.Win32.RegistryValueKind.DWord);
            OpenCfgTimer.Enabled = true;
          }
        private void MainForm_Load(object sender, System.EventArgs e)
          {
            Application.ApplicationExit += new EventHandler (this.Application_ApplicationExit);
            CreateDisplayForm();
            // Fifteen colours are appended in a fixed order, from blue at index 0 to lime at index
            // 14.
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,0,255));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,128,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,255,255));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,255,0,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,255,0,255));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,255,255,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,128,128,128));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,0,139));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,100,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,139,139));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,139,0,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,139,0,139));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,128,128,0));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,169,169,169));
            RecorderGlobal.m_ColorMap.Add (Color.FromArgb (255,0,255,0));
          }
        
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
          {
            // A false result from CloseProjectFlow keeps the form open.
            e.Cancel = !CloseProjectFlow ();
          }
        
        private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
          {
            if (RecorderGlobal.m_HistoricalProductIni != null)
              {
                // For a New project that is not being saved, the Name entry is blanked. The file
                // is then flushed with UpdateFile before CloseFile.
                if (RecorderGlobal.m_CreateProjectType == "New" && !SaveProject)
                  RecorderGlobal.m_HistoricalProductIni.WriteString ("General", "Name", "");
              
                RecorderGlobal.m_HistoricalProductIni.UpdateFile();
                RecorderGlobal.m_HistoricalProductIni.CloseFile();
                RecorderGlobal.m_HistoricalProductIni = null;
              }
          
            if (RecorderGlobal.m_ModbusClient != null)
              RecorderGlobal.m_ModbusClient = null;
            if (RecorderGlobal.m_TagCfg != null)
              RecorderGlobal.m_TagCfg = null;
            if (RecorderGlobal.m_DICfg != null)
              RecorderGlobal.m_DICfg = null;
            if (RecorderGlobal.m_AOCfg != null)
              RecorderGlobal.m_AOCfg = null;
            if (RecorderGlobal.m_DOCfg != null)
              RecorderGlobal.m_DOCfg = null;
            if (RecorderGlobal.m_DisCfg != null)
              RecorderGlobal.m_DisCfg = null;
            Microsoft.Win32.RegistryKey regVersion = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Historical Viewer", true);
           
               
            if (regVersion != null)
              {
                if (regVersion.ValueCount != 0)
                   regVersion.DeleteValue ("PR48ConfigureViewHandle");
                regVersion.Close();
              }
              
                
            // Notifies the viewer of a created project for New with a name, a reload when
            // ReloadConfig is set, and otherwise an open of the historical project. RealTime
            // sessions post neither of the last two.
            if (RecorderGlobal.m_CreateProjectType == "New")
              {
                if (RecorderGlobal.m_ProjectName != null)
                  {
                    if (RecorderGlobal.m_CreateProjectType != "RealTime")  
                      RecorderGlobal.PostHistoricalMessage(Win32API_Process.PostMessagePR.POSTMESSAGE_CREATE_PR48,RecorderGlobal.m_LoginIndex);
                  }
              } 
            else
              {
                if (ReloadConfig)
                  {
                    if (RecorderGlobal.m_CreateProjectType != "RealTime")
                      RecorderGlobal.PostHistoricalMessage(Win32API_Process.PostMessagePR.POSTMESSAGE_RELOAD_PR48_CONFIGURE,RecorderGlobal.m_LoginIndex);
                  }
                else
                  {
                    if (RecorderGlobal.m_CreateProjectType != "RealTime")
                      RecorderGlobal.PostHistoricalMessage(Win32API_Process.PostMessagePR.POSTMESSAGE_OPEN_HISTORICAL,RecorderGlobal.m_LoginIndex);
                  }
              }
            FDATimer.Enabled = false;
          }
        
        private void NewMenuItem_Click(object sender, System.EventArgs e)
          {
            string retString="";
            
            // An open project is closed only after confirmation. Declining, or a refused close,
            // leaves it open and ends here.
            if (RecorderGlobal.m_ProjectName != null)
              {
                if (CCommonGlobal.MessageDialog (LangFuncs.GetString("S_ShowMessageAreYou3..."),LangFuncs.GetString("Information"),CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
                  {
                    ReloadConfig = false;
                    RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable;
                    SetDisplayForm();
                    if (!CloseProjectFlow())
                      return;
                    SetDisplayButton (false);
                  }
                else
                  return;
              }
          
            InitialSystemVariable();
            NewForm newform=new NewForm(false);
            // Cancelling this dialog, or declining the import afterwards, discards the new project
            // by clearing m_ProjectName.
            if (newform.ShowDialog() == DialogResult.Cancel)
              {
                RecorderGlobal.m_ProjectName = null;
                RecorderGlobal.m_ImportData = false;
                RecorderGlobal.m_Modified = false;
                newform=null;
              }
            else
              {
                newform = null;
                if (CCommonGlobal.MessageDialog (LangFuncs.GetString("S_ShowMessageDoYouWant1..."),LangFuncs.GetString("Information"),CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
                  {
                    // Security errors are cleared and m_CheckSerurity is raised only for this
                    // import; it is lowered again whatever the result.
                    Array.Clear (RecorderGlobal.m_CheckSecurityError,0,RecorderGlobal.m_CheckSecurityError.Length);
                    RecorderGlobal.m_CheckSerurity = true;
                    RecorderGlobal.m_LoginIndex=0;
                    RecorderGlobal.m_ProjectFolder = RecorderGlobal.m_DefaultHistoricalFolder+"\\"+RecorderGlobal.m_ProjectName;
                    // The form is disabled while the import runs so it takes no input.
                    Enabled = false;
                    ImportProjectFlow (ref retString,"NewProject",true);
                    Enabled = true;
                    // CommError also shows a message, TypeChange and NoConfigure drop the project
                    // silently, and any other result counts as success.
                    if (retString == "CommError")
                      {
                        CCommonGlobal.MessageDialog (LangFuncs.GetString("S_ShowMessageNoResponse..."),LangFuncs.GetString("Error"),CCommonGlobal.MessageIcon.Error);
                        ClearStructBuffer();
                        RecorderGlobal.m_ProjectName = null;
                        RecorderGlobal.m_Modified = false;
                        RecorderGlobal.m_ImportData = false;
                      }
                    else if (retString == "TypeChange" || retString == "NoConfigure")
                      {
                        ClearStructBuffer();
                        RecorderGlobal.m_ProjectName = null;
                        RecorderGlobal.m_Modified = false;
                        RecorderGlobal.m_ImportData = false;
                      }
                    else
                      SetDisplayButton (true);

                    RecorderGlobal.m_CheckSerurity = false;
                  }
                else
                  {
                    RecorderGlobal.m_Modified = false;
                    RecorderGlobal.m_ImportData = false;
                    RecorderGlobal.m_ProjectName = null;
                  }
              }
          
            GetMultiLanguage();
            Focus();
          }
        
        private void OpenMenuItem_Click(object sender, System.EventArgs e)
          {
            string DeviceType = null;
            string tempString = null;
            
            if (RecorderGlobal.m_ProjectName != null)
              {
                if (CCommonGlobal.MessageDialog (LangFuncs.GetString("S_ShowMessageAreYou3..."),LangFuncs.GetString("Information"),CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
                  {
                    ReloadConfig = false;
                    RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable;
                    SetDisplayForm();
                    if (!CloseProjectFlow())
                      return;
                    SetDisplayButton (false);
                  }
                else
                  return;
              }
          
            InitialSystemVariable();
            openFileDialog1.InitialDirectory = RecorderGlobal.m_DefaultHistoricalFolder;
            openFileDialog1.Filter = "Project files (*.daq)|*.daq";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
              {
                RecorderGlobal.m_ProjectPath = openFileDialog1.FileName;
                RecorderGlobal.m_ProjectIni = new IniFile (RecorderGlobal.m_ProjectPath);
                DeviceType = RecorderGlobal.m_ProjectIni.ReadString ("General", "DeviceType");
                // Only projects whose General/DeviceType is exactly "PR48Recorder" are accepted.
                // The localized message must contain a "^", where the model name is inserted.
                if (DeviceType != "PR48Recorder")
                  {
                    RecorderGlobal.m_ProjectIni.CloseFile();
                    RecorderGlobal.m_ProjectIni = null;
                    tempString = LangFuncs.GetString ("S_FormMessagePleaseSelectB...");
                    CCommonGlobal.CutSubString (tempString, "^", ref CCommonGlobal.StringList);
                    tempString = CCommonGlobal.StringList[0] + "'PR Recorder'" + CCommonGlobal.StringList[1];
                    CCommonGlobal.MessageDialog (tempString,LangFuncs.GetString("Error"),CCommonGlobal.MessageIcon.Error);
                    RecorderGlobal.m_ProjectName = null;
                    RecorderGlobal.m_ImportData = false;
                    RecorderGlobal.m_Modified = false;
                    return;
                  }
              
                StringBuilder retstring = new StringBuilder (255);
              
                RecorderGlobal.m_ImportType = RecorderGlobal.m_ProjectIni.ReadString ("General", "ImportType");
                GetPrivateProfileString ("General", "Name", "", retstring, 255, RecorderGlobal.m_ProjectPath);
                RecorderGlobal.m_ProjectName = retstring.ToString();
                GetPrivateProfileString ("General", "SourcePath", "", retstring, 255, RecorderGlobal.m_ProjectPath);
                RecorderGlobal.m_SourcePath = retstring.ToString();
                // TimeOut is stored in seconds and kept in milliseconds, so 3 becomes 3000.
                RecorderGlobal.m_Timeout = RecorderGlobal.m_ProjectIni.ReadInteger ("General", "TimeOut") * 1000;
                RecorderGlobal.m_DllDataLength = RecorderGlobal.m_ProjectIni.ReadInteger("General","DllDataLength");
                RecorderGlobal.m_GatewayNode = RecorderGlobal.m_ProjectIni.ReadInteger("General","GatewayNode");
                RecorderGlobal.m_UseGetway = RecorderGlobal.m_ProjectIni.ReadInteger("General","UseGetway");
                // The project folder sits beside the .daq file and is named by General/Name, not
                // by the file name. For example, C:\P\x.daq with Name "A" gives C:\P\A.
                RecorderGlobal.m_ProjectFolder = Path.GetDirectoryName (RecorderGlobal.m_ProjectPath)+"\\"+RecorderGlobal.m_ProjectName;
                RecorderGlobal.m_LoginIndex = 0;
              
                // Bank configuration is read before the Modbus setup, which is passed m_BankNum
                // and m_DllSetBuffer.
                RecorderGlobal.ReadBankConfigure (RecorderGlobal.m_ProjectFolder + "\\_Data");
              	
                // Storage_Media projects skip the network setup.
                if (RecorderGlobal.m_ImportType != "Storage_Media")
                  {
                    RecorderGlobal.m_ModbusClient.InitialModbus_TCP(RecorderGlobal.m_BankNum,RecorderGlobal.m_GatewayNode,RecorderGlobal.m_Timeout,RecorderGlobal.m_ImportType,RecorderGlobal.m_SourcePath);
                    RecorderGlobal.m_ModbusClient.TransmitDefaultBankCfg(RecorderGlobal.m_DllSetBuffer);
                  }

                RecorderGlobal.m_ProjectIni.CloseFile();
                RecorderGlobal.m_ProjectIni = null;
              
              
                // On a failed read, only m_ProjectName is cleared.
                if (ReadPRConfigure (RecorderGlobal.m_ProjectFolder + "\\_Data") == false)
                  {
                    CCommonGlobal.MessageDialog (LangFuncs.GetString("S_ShowMessageThisProject..."), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    RecorderGlobal.m_ProjectName = null;
                    return;
                  }

                RecorderGlobal.m_FirmWareVer = GlobalFunctions.Header.Version;

                // A failed import also disables ReceiveCfgButton and ImportMenuItem.
                if (DoImportData (false) == false)
                  {
                    RecorderGlobal.m_ProjectName = null;
                    RecorderGlobal.m_ImportData = false;
                    RecorderGlobal.m_Modified = false;
                    ReceiveCfgButton.Enabled = false;
                    ImportMenuItem.Enabled = false;
                    return;
                  }
                
                if (CheckPasswordFlow (false, false) == false)
                  {
                    RecorderGlobal.m_ProjectName = null;
                    RecorderGlobal.m_ImportData = false;
                    RecorderGlobal.m_Modified = false;
                    return;
                  }
                SetDisplayButton (true);
                RecorderGlobal.m_PRDisplayForm =  GetDisplayForm();
                CreateTree();
              }
          
            GetMultiLanguage();
          }
        
        private void SaveMenuItem_Click(object sender, System.EventArgs e)
          {
            // A negative ApplyAll result is the go-ahead here and in Import and Export; zero or
            // above leaves the project untouched.
            if (ApplyAll() < 0)
              {
                SaveAllKindConfigure ("SaveButton");
                RecorderGlobal.m_ImportData = false;
                RecorderGlobal.m_Modified = false;
              }
          }
        
        private void PrintMenuItem_Click(object sender, System.EventArgs e)
          {
            // The printer is picked first, then the page shown is printed on it. Mono's print dialog
            // answers OK when no printer is installed; printing then says so.
            if (printDialog1.ShowDialog() == DialogResult.OK)
              {
                try
                  {
                    printDocument1.Print();
                  }
                catch (System.Drawing.Printing.InvalidPrinterException err)
                  {
                    CCommonGlobal.MessageDialog (err.Message,LangFuncs.GetString("Error"),CCommonGlobal.MessageIcon.Error);
                  }
              }
          }
        
        private void ExitMenuItem_Click(object sender, System.EventArgs e)
          {
            Close();
          }
        

        private void ImportMenuItem_Click(object sender, System.EventArgs e)
          {
            if (ApplyAll() < 0)
              {
                DoImportData (true);
              }
          }
        
        private void ExportMenuItem_Click(object sender, System.EventArgs e)
          {
            string retString="";
            string tmpFile = "";
            Byte tmpSecurity=0;
            Byte tmpBR=0;
            Byte tmpDemo=0;
            Byte tmpPlus=0;
            Byte tmpAni=0;
            Byte tmpNaming=0;
            Int32 tmpModel=0;
            Int32 tmpVersion=0;
            Int32 tmpDeviceVersion=0;
            Int32 tmpBuild=0;
            int MsgRep=0;

            int flag=0;
            // The form stays disabled for the whole export, and every return below re-enables it
            // and calls Focus.
            Enabled = false;
            if (ApplyAll() < 0)
              {
                // Saves only when something changed, but both flags are cleared either way.
                if (RecorderGlobal.m_Modified || RecorderGlobal.m_ImportData)
                  SaveAllKindConfigure ("SaveButton");
                RecorderGlobal.m_Modified = false;
                RecorderGlobal.m_ImportData = false;
                if (RecorderGlobal.m_ImportType == "Modbus_TCP")
                  {
                    CreateSource();
                    // Sets flag for the first enabled display whose pens draw from sources with
                    // different speeds, found through SourceMap into SpeedList. For example, pens
                    // with speeds 1, 1 and 2 set flag to 1, while pens sharing one speed, or a
                    // single pen, leave it 0. Pens with m_Source 0 are ignored.
                    for (Int32 iCh=0; iCh < RecorderGlobal.m_PR30_DISPLAY; iCh++)
                      {
                        if (RecorderGlobal.m_DisCfg[iCh].m_DispData.m_Mode > 0)
                          {
                            Byte check = 0;
                            int speed = -1;
                            for (Int32 iPe=0; iPe < RecorderGlobal.m_PR30_MAXPAGEPEN; iPe++)
                              {
                                if (RecorderGlobal.m_DisCfg[iCh].m_Pen[iPe].m_Source > 0)
                                  {
                                    if (speed == -1)
                                      speed = RecorderGlobal.SpeedList[RecorderGlobal.SourceMap.IndexOf (RecorderGlobal.m_DisCfg[iCh].m_Pen[iPe].m_Source)];
                                    else
                                      {
                                        if (speed != RecorderGlobal.SpeedList[RecorderGlobal.SourceMap.IndexOf (RecorderGlobal.m_DisCfg[iCh].m_Pen[iPe].m_Source)])
                                          {
                                            check = 1;
                                            break;
                                          }
                                      }
                                  }
                              }
                            if (check == 1)
                              {
                                 flag = 1;
                                break;
                              }
                          }
                      }
            
                    if (CCommonGlobal.MessageDialog (LangFuncs.GetString ("Download to this IP")+" "+RecorderGlobal.m_SourcePath,LangFuncs.GetString ("Information"),CCommonGlobal.MessageIcon.Information) == DialogResult.No)
                      {
                        Enabled = true;
                        Focus();
                        return;
                      }

                    MessageForm messageform = new MessageForm();
                    messageform.Show();
                    messageform.Update();

                    if (!UploadPrjojectFromEthernet (RecorderGlobal.m_SourcePath))
                      {
                        messageform.Close();
                        messageform=null;
                        CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageConnectDevice..."),LangFuncs.GetString("Error"),CCommonGlobal.MessageIcon.Error);
                        Enabled = true;
                        Focus();
                        return;
                      }
                    tmpFile = RecorderGlobal.m_DefaultHistoricalFolder+"\\"+RecorderGlobal.m_ProjectName+"_Temp";

                    // The project's instrument values are captured before
                    // ReadPRConfigure(tmpFile), so that CheckSecurity and the version tests below
                    // compare them with what that read leaves in GlobalFunctions.Instrument. If
                    // Instrument is null, they all stay 0.
                    if (GlobalFunctions.Instrument != null)
                      {
                        tmpSecurity = GlobalFunctions.Instrument.m_Security;
                        tmpBR = GlobalFunctions.Instrument.m_Batch_Runtime;
                        tmpModel = GlobalFunctions.Instrument.m_Model;
                        // Below firmware version 123 the demo flag comes from the instrument
                        // record; from 123 on it is parsed from CurrentDemo.
                        if (GlobalFunctions.Instrument.m_Ver < 123)
                          tmpDemo = GlobalFunctions.Instrument.m_Demo;
                        else
                          tmpDemo = Convert.ToByte (CurrentDemo);
                          
                        tmpVersion = GlobalFunctions.Instrument.m_Ver;
                        tmpPlus = GlobalFunctions.Instrument.m_Plus;
                        tmpBuild = GlobalFunctions.Instrument.m_Beta;                          
                        tmpNaming = GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr;
                      }

                    if (ReadPRConfigure (tmpFile) == false)
                      {
                        messageform.Close();
                        messageform=null;
                        // A read that failed part-way leaves the device's configuration in
                        // memory, so the project's own _Data is read back.
                        if (Directory.Exists (RecorderGlobal.m_ProjectFolder + "\\_Data"))
                          ReadPRConfigure (RecorderGlobal.m_ProjectFolder + "\\_Data");
                        CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageCFNotReady..."), LangFuncs.GetString("Error"),CCommonGlobal.MessageIcon.Error);
                        Enabled = true;
                        Focus();
                        return;
                      }

                    // A failed check does the same restore as below: the temporary folder is
                    // deleted, the project's _Data is read again if it exists, and DeviceVersion
                    // is put back.
                    if (!CheckSecurity (tmpSecurity, tmpBR, tmpModel, tmpDemo, tmpPlus, tmpVersion, tmpBuild))
                      {
                        tmpDeviceVersion = DeviceVersion;
                        messageform.Close();
                        messageform=null;
                        Directory.Delete (tmpFile, true);
                        tmpFile = RecorderGlobal.m_ProjectFolder + "\\_Data";
                        if (Directory.Exists (tmpFile))
                          ReadPRConfigure (tmpFile);
                        Enabled = true;
                        Focus();
                        DeviceVersion = tmpDeviceVersion;
                        return;
                      }    
                                            
                    // Mixed pen speeds matter only when the project is at or below version 150 and
                    // the device is at or above it. Answering No stops the export, but only after
                    // the restore below.
                    if (tmpVersion <= 150 && GlobalFunctions.Instrument.m_Ver >= 150)
                      {    
                        if (flag == 1)
                          {
                            if (CCommonGlobal.MessageDialog (LangFuncs.GetString ("ChannelDisableMsg"),LangFuncs.GetString ("Information"),CCommonGlobal.MessageIcon.Information) == DialogResult.No)
                              MsgRep = 1;
                          }
                      }

                    // A device below version 161 with channel naming in math expressions always
                    // stops the export, with no option to continue.
                    if (GlobalFunctions.Instrument.m_Ver < 161 && tmpNaming == 1)
                      {
                        MessageBox.Show (LangFuncs.GetString("S_ShowMessageMathExpression..."),LangFuncs.GetString("Information"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                        MsgRep = 1;
                      }
                    
                    // Reading tmpFile replaced the in-memory configuration with the one taken from
                    // the device. So the temporary folder is removed and the project's own _Data
                    // is read back before exporting, and DeviceVersion is kept across that read so
                    // the value from the device survives it.
                    Directory.Delete (tmpFile, true);
                    tmpFile = RecorderGlobal.m_ProjectFolder + "\\_Data";
                    if (Directory.Exists (tmpFile))
                      {
                        tmpDeviceVersion = DeviceVersion;
                        ReadPRConfigure (tmpFile);
                        DeviceVersion = tmpDeviceVersion;
                      }
                    messageform.Close();
                    messageform=null;
                    Update();

                    // MsgRep is acted on only here, after the project configuration has been
                    // restored.
                    if (MsgRep == 1)
                      {
                        Enabled = true;
                        Focus();
                        return;
                      }

                  }
            
                // Only CommError and StorageError produce a message; any other failure ends
                // silently.
                if (ExportProjectFlow (ref retString) == false)
                  {
                    if (retString == "CommError")
                      CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageSendConfigure2..."),LangFuncs.GetString ("Error"),CCommonGlobal.MessageIcon.Error);
                    else if (retString == "StorageError")
                      CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageCFNotReady..."),LangFuncs.GetString ("Error"),CCommonGlobal.MessageIcon.Error);
                  }
                else
                  {
                    // Each notice is shown once, and its flag is cleared afterwards.
                    if (ChangeEventLimit)
                      {
                         CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageTheEvent..."),LangFuncs.GetString ("Information"),CCommonGlobal.MessageIcon.Asterisk);
                         ChangeEventLimit = false;
                      }
                    
                    CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageSendConfigure1..."),LangFuncs.GetString ("Information"),CCommonGlobal.MessageIcon.Asterisk);
                    if (ChangeCommSet)
                      {
                        CCommonGlobal.MessageDialog (LangFuncs.GetString ("S_ShowMessageTheCommunication..."),LangFuncs.GetString ("Information"),CCommonGlobal.MessageIcon.Asterisk);
                        ChangeCommSet = false;
                        // A changed communication setting leads straight into the bank dialog,
                        // called with null event args.
                        BankMenuItem_Click (this, null);
                      }
                  }
                Enabled=true;
                Focus();
              }
            else
              {
                Enabled=true;
                Focus();
              }   
          }


      }
  }
