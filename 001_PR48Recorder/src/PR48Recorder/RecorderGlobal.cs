using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using PR20_Lib;
using DataStore;
using LanguageTool;
using ModbusTcpClient;
using Win32CommonGlobal;

namespace PR48Recorder
{
    /// <summary>
    /// The program's shared state: the open project, the configuration buffers ConstructTagCfg
    /// builds (fields, because they are resized by ref), the page forms, the lists the pages show,
    /// and the security, audit and viewer-message helpers.
    /// </summary>
    public static class RecorderGlobal
    {
        #region "====== Types ======"
        /// <summary>
        /// The page shown in panel6; PRCfgDisplayDisable is no page.
        /// </summary>
        public enum PRConfigureDisplayForm
        {
            PRCfgDisplayDisable,
            DispAIForm,
            DispAOForm,
            DispAutoPrintForm,
            DispBatchForm,
            DispClockForm,
            DispCommForm,
            DispControllerForm,
            DispDIForm,
            DispDOForm,
            DispDemoForm,
            DispDisplayForm,
            DispExternalForm,
            DispInstrumentForm,
            DispMarkerForm,
            DispMathForm,
            DispMessageForm,
            DispProfileForm,
            DispSecurityForm,
            DispStartStopForm,
            DispSystemForm,
            DispTimerForm,
        }

        /// <summary>
        /// The page that refused its data (MainForm.ApplyAll); every value is 0 or more, because
        /// ApplyAll returns -1 when all is applied.
        /// </summary>
        public enum CFG_RET_Value
        {
            AI,
            AO,
            AutoPrint,
            Batch,
            Clock,
            Communication,
            Controller,
            DI,
            DO,
            Demo,
            Display,
            External,
            Instrument,
            Marker,
            Math,
            Message,
            Profile,
            Security,
            Timer,
        }

        /// <summary>
        /// One group of the audit tree (MainForm.GetMultiLanguage): its name and its parameter
        /// names, which a change code "group.leaf" (leaf counted from 1) points at.
        /// </summary>
        public class ParameterTree
        {
            public string m_NodeName;
            public List<string> m_NodeLeaf = new List<string>();
        }
        #endregion

        #region "====== Project ======"
        public static string m_CreateProjectType = "";
        public static int m_LoginIndex = 0;
        public static string m_DefaultHistoricalFolder;
        public static string m_DefaultCommFolder;
        public static string m_ProjectPath;
        public static string m_ProjectFolder;
        // The folder the configuration in memory was read from (ReadPRConfigure).
        public static string m_CfgFolder;
        // null while no project is open
        public static string m_ProjectName = null;
        public static string m_ImportType;
        public static string m_SourcePath;
        public static int m_Timeout;
        public static int m_DllDataLength;
        public static int m_GatewayNode;
        public static int m_UseGetway;
        public static int m_BankNum;
        public static int m_OnlyStatusMode;
        // The device's TCP port as decimal text (ReadBankConfigure).
        public static byte[] m_DllSetBuffer = Encoding.UTF8.GetBytes("502");
        public static bool m_Modified;
        public static bool m_ImportData;
        public static bool m_CheckSerurity;
        public static bool m_RealTimeLogout;
        public static bool m_CreateOLEServer;
        public static Mutex appMutex;
        public static MainForm m_MainForm;
        public static int m_FirmWareVer;
        public static byte m_FDA_ID;
        public static int m_DateCode;
        public static IniFile m_HistoricalProductIni = null;
        public static IniFile m_ProjectIni = null;
        public static List<Color> m_ColorMap = new List<Color>();
        public static MathCtrl[] m_MathExprs;
        #endregion

        #region "====== Configuration buffers (ConstructTagCfg) ======"
        public static PRTagCfg[] m_TagCfg;
        public static PRTagCfg[] m_DICfg;
        public static TAOCfg[] m_AOCfg;
        public static TDOCfg[] m_DOCfg;
        public static PRTagCfg[] m_ExtTagCfg;
        public static PRTagCfg[] m_ControllerTagCfg;
        public static TDisCfg[] m_DisCfg;
        public static TProCfg[] m_ProCfg;
        public static AlarmData m_MemoryEvent;
        // The tag of the memory alarm; -1 is none.
        public static int m_MemoryEventIndex = -1;
        public static List<int> m_TagSourceList = new List<int>();
        public static int m_PR30_AI;
        public static int m_PR30_MATH;
        public static int m_PR30_DI;
        public static int m_PR30_AO;
        public static int m_PR30_DO;
        public static int m_PR30_EXTERNAL;
        public static int m_PR30_CONTROLLER;
        public static int m_PR30_DISPLAY;
        public static int m_PR30_PROFILE;
        public static int m_PR30_MAXPAGEPEN;
        public static int m_ControllerCount;
        public static int MAX_CTRL = 6;
        public static TSecurityLevels m_SecurityLevels = new TSecurityLevels();
        #endregion

        #region "====== Lists and state of the pages ======"
        public static List<string> TolzSrcNameListforUI = new List<string>();
        // The job parameter lists (UpdateReportList, UpdateMaxMinAveList) and the jobs that point
        // at Math channels (UpdateJobOwners).
        public static List<string> ReportNameList = new List<string>(), ReportNameListforUI = new List<string>();
        public static List<string> MaxMinAveNameList = new List<string>(), MaxMinAveNameListforUI = new List<string>();
        public static List<string> ContNameList = new List<string>(), ContNameListforUI = new List<string>();
        public static List<string> TolzNameList = new List<string>(), TolzNameListforUI = new List<string>();
        public static List<int> ReportIdxList = new List<int>(), MaxMinAveIdxList = new List<int>(), ContIdxList = new List<int>(), TolzIdxList = new List<int>();
        public static List<JobOwnerData> JobsforMath = new List<JobOwnerData>(), JobsforCont = new List<JobOwnerData>(), JobsforTolz = new List<JobOwnerData>();
        // Every display page, and the ones the recorder shows (InstrumentForm's start page).
        public static List<string> PageNameList = new List<string>();
        public static List<string> PageNameListForUI = new List<string>();
        public static List<string> m_CustomPageList = new List<string>();
        // The display pages whose markers the marker page edits, one name per page.
        public static List<string> MarkerPageList = new List<string>();
        // Indexed by TInstrumentCfg.m_TimeZone.
        public static string[] TimeZones = new string[] {
            "GMT-12:00", "GMT-11:00", "GMT-10:00", "GMT-09:00", "GMT-08:00", "GMT-07:00", "GMT-06:00",
            "GMT-05:00", "GMT-04:00", "GMT-03:00", "GMT-02:00", "GMT-01:00", "GMT", "GMT+01:00",
            "GMT+02:00", "GMT+03:00", "GMT+04:00", "GMT+05:00", "GMT+06:00", "GMT+07:00", "GMT+08:00",
            "GMT+09:00", "GMT+10:00", "GMT+11:00", "GMT+12:00", "GMT+13:00" };
        public static List<int> SourceMap = new List<int>();
        public static List<int> SpeedList = new List<int>();
        public static List<ParameterTree> m_SignAuditList = new List<ParameterTree>();
        // Pending audit entries: a change code and the value it had before the change.
        public static List<string> ChangeTagList = new List<string>();
        public static List<string> LastData = new List<string>();
        public static List<string> ChangeDetial = new List<string>();
        public static int m_ChangeDetialIdx;
        // Edit > Copy: the kind of page and the values of its editors (PageForm.CopyEntry)
        public static PRConfigureDisplayForm m_CopyForm;
        public static List<object> m_CopyValues = null;
        public static PRConfigureDisplayForm m_PRDisplayForm;
        public static PRConfigureDisplayForm m_PRDeleteForm;
        // The tab each page shows.
        public static int m_AIIdx;
        public static int m_AOIdx;
        public static int m_DIIdx;
        public static int m_DOIdx;
        public static int m_MathIdx;
        public static int m_PageIdx;
        public static int m_MultiBatchPageIdx;
        public static int m_SecurityIdx;
        public static int m_TimerIdx;
        public static int m_BatchIdx;
        public static int m_ExternalTagIdx;
        public static int m_ControllerIdx;
        public static int m_ProfileIdx;
        #endregion

        #region "====== Page forms (created on first use by MainForm.SetDisplayForm) ======"
        public static ChannelForm m_ChannelForm;
        public static AOForm m_AOForm;
        public static ClockForm m_ClockForm;
        public static DemoForm m_DemoForm;
        public static DIForm m_DIForm;
        public static ExternalTagForm m_ExternalTagForm;
        public static DisplayForm m_DisplayForm;
        public static MultiBatchForm m_MultiBatchForm;
        public static MarkerForm m_MarkerForm;
        public static CommunicationForm m_CommunicationForm;
        public static DOForm m_DOForm;
        public static InstrumentForm m_InstrumentForm;
        public static PRMessageForm m_PRMessageForm;
        public static SetPasswordForm m_SetPasswordForm;
        public static SecurityForm m_SecurityForm;
        public static SystemInfoForm m_SystemInfoForm;
        public static TimerForm m_TimerForm;
        public static BatchForm m_BatchForm;
        public static AutoPrintForm m_AutoPrintForm;
        public static StartStopForm m_StartStopForm;
        public static ControllerForm m_ControllerForm;
        public static ProfileForm m_ProfileForm;
        #endregion

        #region "====== Device ======"
        public static ModbusClient m_ModbusClient = new ModbusClient();
        // The recorder's FTP folders: internal flash, and the SD card when the first is missing.
        public static string m_FTPInternalRoot = "/Internal/";
        public static string m_FTPSDRoot = "/SD/";
        // ms, for the device's TCP and FTP streams
        public const int MAX_WAIT_TIMEOUT = 3000;

        /// <summary>
        /// Reads the bank settings of the project being opened: the bank number from the project
        /// file (BankNumber, which MainForm.WriteProjectInfo writes; the callers hold it open in
        /// m_ProjectIni), and into m_DllSetBuffer the TCP port the recorder serves Modbus on, from
        /// the configuration in DataFolder (502 when there is none).
        /// </summary>
        public static void ReadBankConfigure(string DataFolder)
        {
            int Port = 0;

            if (m_ProjectIni != null)
                m_BankNum = m_ProjectIni.ReadInteger("General", "BankNumber", 0);
            // ReadPRConfigure loads the same folder right after; a folder without a configuration gives 0.
            if (GlobalFunctions.LoadPanelCfg(DataFolder))
                Port = GlobalFunctions.Instrument.m_TcpPort;
            m_DllSetBuffer = Encoding.UTF8.GetBytes((Port > 0 ? Port : 502).ToString());
        }

        /// <summary>
        /// Writes the configuration in memory into Folder (PanelCfg.bin, TagCfg.bin). FileList.ini
        /// and the custom pages C0..C7.dat are not held in memory: they are copied from the folder
        /// the configuration was read from (m_CfgFolder: the project's _Data, or _Temp after New or
        /// Import), so that Folder can be read back like a project. From firmware 123 on, the demo
        /// flag (MainForm's CurrentDemo) is written into FileList.ini's Demo value.
        /// </summary>
        public static void WritePRConfigure(string Folder)
        {
            string DataFolder = m_CfgFolder;

            GlobalFunctions.SaveCfgFile(Folder);
            GlobalFunctions.SaveTagFile(Folder);
            if (Folder != DataFolder)
            {
                if (File.Exists(DataFolder + "\\FileList.ini"))
                    File.Copy(DataFolder + "\\FileList.ini", Folder + "\\FileList.ini", true);
                for (int i = 0; i < 8; i++)
                {
                    if (File.Exists(DataFolder + "\\C" + i.ToString() + ".dat"))
                        File.Copy(DataFolder + "\\C" + i.ToString() + ".dat", Folder + "\\C" + i.ToString() + ".dat", true);
                }
            }
            if (GlobalFunctions.Instrument.m_Ver >= 123 && File.Exists(Folder + "\\FileList.ini"))
            {
                IniFile List = new IniFile(Folder + "\\FileList.ini");
                List.WriteString("General", "Demo", m_MainForm.CurrentDemo);
                List.UpdateFile();
                List.CloseFile();
            }
        }
        #endregion

        #region "====== Security ======"
        public static string m_SecutityLevel;
        public static byte[] m_CheckSecurityError = new byte[30];
        public static List<string> m_SecurityList = new List<string>();
        // Log message type of MainForm.SendPR48LogMessage: a user logged out.
        public const int PR_NETLOGOUT = 1;

        /// <summary>
        /// Whether the user at LoginIndex may use function Func, an index into
        /// TInstrumentCfg.m_SecurityLevels (2 clear/delete, 6 batch, 8 channel, 9 clock,
        /// 10 instrument, 11 user accounts): without user accounts (security 0), or with no
        /// configuration loaded, everything is allowed; an inactive user nothing. A user whose
        /// permission follows the security level must reach the level set for the function;
        /// otherwise the user's own permission for the function decides.
        /// </summary>
        public static bool IsFuncAllowed(int LoginIndex, int Func)
        {
            if (GlobalFunctions.Instrument == null || GlobalFunctions.Instrument.m_Security == 0)
                return true;
            if (GlobalFunctions.Users == null || LoginIndex < 0 || LoginIndex >= GlobalFunctions.Users.Length)
                return false;
            SecurityData User = GlobalFunctions.Users[LoginIndex];
            if (User.m_Active == 0)
                return false;
            if (User.m_Permission != 0)
                return User.m_Permissions[Func] != 0;
            return User.m_SecurityLevel >= GlobalFunctions.Instrument.m_SecurityLevels[Func];
        }

        /// <summary>
        /// Notes a change for the audit log (MainForm.CollectConfigureChange) in signature mode
        /// (security 1): the change code ("16.1": group 16, parameter 1) and the text the value had
        /// before. A parameter changed again before the log is written keeps its first old value.
        /// </summary>
        public static void WriteSecurityInfo(string ItemCode, string OldValue)
        {
            if (GlobalFunctions.Instrument == null || GlobalFunctions.Instrument.m_Security != 1)
                return;
            if (ChangeTagList.Contains(ItemCode))
                return;
            ChangeTagList.Add(ItemCode);
            LastData.Add(OldValue);
        }
        #endregion

        #region "====== Messages to the viewers ======"
        /// <summary>
        /// Posts Msg to the Historical Viewer, whose window handle is the registry value
        /// HKCU\SOFTWARE\Historical Viewer\HistoricalViewHandle (MainForm publishes its own handle
        /// beside it as PR48ConfigureViewHandle). Nothing is sent when there is no handle.
        /// </summary>
        public static void PostHistoricalMessage(Win32API_Process.PostMessagePR Msg, int LoginIndex)
        {
            PostViewerMessage("HistoricalViewHandle", Msg, LoginIndex);
        }

        /// <summary>
        /// The same for the real-time viewer (RealTimeViewHandle); called on every mouse move.
        /// </summary>
        public static void PostRealTimeMessage(Win32API_Process.PostMessagePR Msg, int LoginIndex)
        {
            PostViewerMessage("RealTimeViewHandle", Msg, LoginIndex);
        }

        private static void PostViewerMessage(string HandleName, Win32API_Process.PostMessagePR Msg, int LoginIndex)
        {
            try
            {
                int Handle = GlobalFunctions.GetRegistryValue("HKEY_CURRENT_USER\\SOFTWARE\\Historical Viewer", HandleName, 0);
                if (Handle != 0)
                    Win32API_Process.PostMessage((IntPtr)Handle, Win32API_Process.WM_USER, (IntPtr)(int)Msg, (IntPtr)LoginIndex);
            }
            catch (Exception)
            {
                // a viewer that cannot be reached gets nothing
            }
        }
        #endregion

        #region "====== Lists rebuilt after ConstructTagCfg ======"
        /// <summary>
        /// The channels an AI channel's F0 value can take its temperature from (m_F0_T): the AI
        /// and Math channels, by name.
        /// </summary>
        public static void UpdateTolzSrcList()
        {
            TolzSrcNameListforUI.Clear();
            for (int i = 0; i < m_TagCfg.Length; i++)
                TolzSrcNameListforUI.Add(m_TagCfg[i].m_Tag.m_Name);
        }

        /// <summary>
        /// One name per display page ("Page 1", ...); the pages whose mode is not 0 (no display)
        /// are also in PageNameListForUI, the start pages InstrumentForm offers.
        /// </summary>
        public static void UpdatePageList()
        {
            PageNameList.Clear();
            PageNameListForUI.Clear();
            for (int i = 0; i < m_PR30_DISPLAY; i++)
            {
                PageNameList.Add(LangFuncs.GetString("Page") + " " + (i + 1).ToString());
                if (m_DisCfg[i].m_DispData.m_Mode != 0)
                    PageNameListForUI.Add(PageNameList[i]);
            }
        }

        /// <summary>
        /// The parameter lists of the report, counter and totalizer jobs (JobPicker), as 007
        /// Cfg_Math builds them: ...NameList has a fixed slot per Math channel (an empty name and
        /// index -99 where the channel is not of the kind) plus an "All" entry, so a stored job
        /// parameter, an index into it, keeps its meaning; ...IdxList holds each slot's m_TagCfg
        /// index (-2 all counters, -3 all totalizers, -1 all channels); ...NameListforUI only
        /// the real names, which the parameter lists show. The report list holds the counters,
        /// the totalizers, then every AI and Math channel's "MaxMinAve".
        /// </summary>
        public static void UpdateReportList()
        {
            ReportNameList.Clear(); ReportIdxList.Clear(); ReportNameListforUI.Clear();
            ContNameList.Clear(); ContIdxList.Clear(); ContNameListforUI.Clear();
            TolzNameList.Clear(); TolzIdxList.Clear(); TolzNameListforUI.Clear();
            AddJobTargets(2, ContNameList, ContIdxList, ContNameListforUI, "All Counters", -2);
            AddJobTargets(3, TolzNameList, TolzIdxList, TolzNameListforUI, "All Totalizers", -3);
            for (int i = 0; i < m_PR30_AI + m_PR30_MATH; i++)
            {
                TagData Tag = m_TagCfg[i].m_Tag;
                bool Report = i < m_PR30_AI || Tag.m_ChType <= 1;
                ReportNameList.Add(Report ? Tag.m_Name + " MaxMinAve" : "");
                ReportIdxList.Add(Report ? i : -99);
                if (Report)
                    ReportNameListforUI.Add(Tag.m_Name + " MaxMinAve");
            }
            ReportNameList.Add(LangFuncs.GetString("All CH MaxMinAve"));
            ReportIdxList.Add(-1);
            ReportNameListforUI.Add(ReportNameList[ReportNameList.Count - 1]);
        }

        // One slot per Math channel (its name where its type is ChType), then the "All" entry,
        // into the kind's lists and the report lists; "All" is offered from two channels on.
        private static void AddJobTargets(int ChType, List<string> Names, List<int> Idxs, List<string> UINames, string All, int AllIdx)
        {
            int Count = 0;
            for (int i = 0; i < m_PR30_MATH; i++)
            {
                TagData Tag = m_TagCfg[m_PR30_AI + i].m_Tag;
                bool Kind = Tag.m_ChType == ChType;
                Names.Add(Kind ? Tag.m_Name : "");
                Idxs.Add(Kind ? m_PR30_AI + i : -99);
                if (Kind)
                {
                    Count++;
                    UINames.Add(Tag.m_Name);
                    ReportNameListforUI.Add(Tag.m_Name);
                }
            }
            Names.Add(LangFuncs.GetString(All));
            Idxs.Add(AllIdx);
            if (Count > 1)
            {
                UINames.Add(Names[Names.Count - 1]);
                ReportNameListforUI.Add(Names[Names.Count - 1]);
            }
            ReportNameList.AddRange(Names);
            ReportIdxList.AddRange(Idxs);
        }

        /// <summary>
        /// The parameter list of the max/min/average reset job: a slot per AI and Math channel (an
        /// empty name and -99 for counters and totalizers), then "All Channels" (-1).
        /// </summary>
        public static void UpdateMaxMinAveList()
        {
            MaxMinAveNameList.Clear(); MaxMinAveIdxList.Clear(); MaxMinAveNameListforUI.Clear();
            for (int i = 0; i < m_PR30_AI + m_PR30_MATH; i++)
            {
                TagData Tag = m_TagCfg[i].m_Tag;
                bool Kind = Tag.m_ChType <= 1;
                MaxMinAveNameList.Add(Kind ? Tag.m_Name : "");
                MaxMinAveIdxList.Add(Kind ? i : -99);
                if (Kind)
                    MaxMinAveNameListforUI.Add(Tag.m_Name);
            }
            MaxMinAveNameList.Add(LangFuncs.GetString("All Channels"));
            MaxMinAveIdxList.Add(-1);
            MaxMinAveNameListforUI.Add(MaxMinAveNameList[MaxMinAveNameList.Count - 1]);
        }

        /// <summary>
        /// The copy source (Edit > Copy) belongs to the configuration it was taken from: a new
        /// load leaves nothing to paste.
        /// </summary>
        public static void UpdateCopyPasteList()
        {
            m_CopyForm = PRConfigureDisplayForm.PRCfgDisplayDisable;
            m_CopyValues = null;
        }

        // The batch page's jobs take their parameter lists from JobPicker, which reads the lists
        // above when it shows a job: no list of the batch page's own to rebuild.
        public static void Batch_UpdateJobParamList() { }

        /// <summary>
        /// Which event or timer job points at which Math, counter or totalizer channel (as 007
        /// Cfg_Base.UpdateJobOwners): the jobs of the AI and Math events, the DI events and the
        /// timers, through the parameter lists above, so those must be current.
        /// </summary>
        public static void UpdateJobOwners()
        {
            JobsforMath.Clear(); JobsforCont.Clear(); JobsforTolz.Clear();
            for (int Tag = 0; Tag < m_TagCfg.Length; Tag++)
                AddAlarmJobs((int)eTagType.TYPE_AI, Tag, m_TagCfg[Tag].m_Alm);
            for (int Tag = 0; Tag < m_DICfg.Length; Tag++)
                AddAlarmJobs((int)eTagType.TYPE_DI, Tag, m_DICfg[Tag].m_Alm);
            for (int Timer = 0; GlobalFunctions.Schedulers != null && Timer < GlobalFunctions.Schedulers.Length; Timer++)
            {
                AddJobOwner((int)eTagType.TYPE_Timer, Timer, 0, (int)eAlmJob.Job1, GlobalFunctions.Schedulers[Timer].m_Job1, GlobalFunctions.Schedulers[Timer].m_Job1Parm1);
                AddJobOwner((int)eTagType.TYPE_Timer, Timer, 0, (int)eAlmJob.Job2, GlobalFunctions.Schedulers[Timer].m_Job2, GlobalFunctions.Schedulers[Timer].m_Job2Parm1);
            }
        }

        private static void AddAlarmJobs(int TagType, int Tag, List<AlarmData> Alarms)
        {
            for (int Alm = 0; Alm < Alarms.Count; Alm++)
            {
                AddJobOwner(TagType, Tag, Alm, (int)eAlmJob.Job1, Alarms[Alm].m_Job1, Alarms[Alm].m_Job1Parm1);
                AddJobOwner(TagType, Tag, Alm, (int)eAlmJob.Job2, Alarms[Alm].m_Job2, Alarms[Alm].m_Job2Parm1);
            }
        }

        // 007 Cfg_Base.AddAlmJob on this program's lists; a parameter outside its list points at
        // nothing.
        private static void AddJobOwner(int TagType, int Tag, int Alm, int Job, int JobType, int Param)
        {
            int ParamType = 0;
            int Target = -99;
            PR20_Lib.PR20_Global.GetJobParamType(ref ParamType, JobType);
            if (ParamType == (int)eParmType.tt && Param >= 0 && Param < TolzIdxList.Count)
                JobsforTolz.Add(new JobOwnerData(TagType, Tag, Alm, Job, TolzIdxList[Param]));
            else if (ParamType == (int)eParmType.rdis && Param >= 0 && Param < ContIdxList.Count)
                JobsforCont.Add(new JobOwnerData(TagType, Tag, Alm, Job, ContIdxList[Param]));
            else if (ParamType == (int)eParmType.rkeyPoint && Param >= 0 && Param < ReportIdxList.Count)
                Target = ReportIdxList[Param];
            else if (ParamType == (int)eParmType.rkeyPoint2 && Param >= 0 && Param < MaxMinAveIdxList.Count && MaxMinAveIdxList[Param] >= m_PR30_AI)
                JobsforMath.Add(new JobOwnerData(TagType, Tag, Alm, Job, MaxMinAveIdxList[Param]));
            if (Target < m_PR30_AI)
                return;
            switch (m_TagCfg[Target].m_Tag.m_ChType)
            {
                case (int)eAIType.Math: JobsforMath.Add(new JobOwnerData(TagType, Tag, Alm, Job, Target)); break;
                case (int)eAIType.Cont: JobsforCont.Add(new JobOwnerData(TagType, Tag, Alm, Job, Target)); break;
                case (int)eAIType.Tolz: JobsforTolz.Add(new JobOwnerData(TagType, Tag, Alm, Job, Target)); break;
            }
        }

        // The display page's speeds are the recorder's fixed list (007 Cfg_Display): nothing to rebuild.
        public static void UpdateFastModeList() { }

        /// <summary>
        /// The pages the marker page offers: every display page, by the names of PageNameList.
        /// </summary>
        public static void UpdateMarkerPageList()
        {
            MarkerPageList.Clear();
            MarkerPageList.AddRange(PageNameList);
        }
        #endregion
    }
}
