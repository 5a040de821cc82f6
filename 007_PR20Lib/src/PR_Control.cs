/*
 * Static controller that starts the recorder and ties its parts together. Initial must run after
 * ScreenFmList and m_TitleBar are assigned. It sets the screen orientation, builds the tag
 * configuration, sizes the forms, loads defaults, clears alarm states, and sets up dialogs and
 * data processing; it then starts a background store thread and a one-second timer.
 * InitialDataStore maps each configured tag onto a data-log entry and a store pen, and
 * ApplyCfgChanges re-applies the same mapping after edits. Configuration is saved and loaded
 * through DataStore file calls or by marshalling structs to and from raw bytes, and each Init*Page
 * method hands a screen's controls to its page controller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using System.Threading;
using System.Drawing;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;


namespace PR20_Lib
{
    public partial class PR_Control
    {
        public static bool TempForDemo = false;
        #region Object
        public static TitleBar m_TitleBar = null;
        public static int MAX_TAGS = 436;
        public static int MAX_ALARMS = 540;
        public static Config_Main CfgDlg = null;
        public static List<ScreenFm> ScreenFmList = null;
        public static System.Threading.Timer IdleTimer = null; // screen save timer
        public static Thread StoreCfgThread = null;
        #endregion
        public static bool m_SaveDefCfg = false; //Default Configuration file changed, need to save it!!

        #region Variables
        public static bool m_Login = false;
        /// <summary>
        /// The index is a tag's m_Speed and the value is what its pen receives, so m_Speed 3 passes
        /// 50; valid m_Speed values are 0 to 9.
        /// </summary>
        static int[] SpeedTable = new int[10] { 1, 10, 20, 50, 100, 200, 300, 600, 3000, 6000 };
        /// <summary>
        /// The index is a tag's m_DataType, from 0 to 2; type 1 passes 4 to the pen.
        /// </summary>
        static int[] DataByteTable = new int[] { 2, 4, 8 };
        public static DataStore.DataStore TagDataStore = null;
        static public bool StopThread = false;
        static public DataStore.MyMsgDlg dlg = new DataStore.MyMsgDlg();
        public static bool SaveFlg = false;// for summer time save data
        #endregion
        #region Initial
        public static void Initial()
        {
            // Orientation is applied only when this folder exists. Registry values 0 to 3 select
            // rotations of 0, 90, 180 and 270 degrees, and any other value leaves the orientation
            // unchanged.
            if (Directory.Exists("\\ResidentFlash\\Armv4i"))
            {
                switch ((int)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\StartUp", "Orientation", 0))
                {
                    case 0:
                        SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
                        break;
                    case 1:
                        SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90;
                        break;
                    case 2:
                        SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180;
                        break;
                    case 3:
                        SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270;
                        break;
                    default:
                        break;
                }
            }

            if (DataStore.GlobalFunctions.Instrument.m_Security == (int)Login_Mode.FDA) PR20_Global.FDA_Flg = 1;

            // ms ends up holding the milliseconds spent in Initial, measured with TickCount.
            int ms = System.Environment.TickCount;
            // The tag configuration is built here, before anything below reads PR20_Global.TagCfg.
            PR20_Global.ConstructTagCfg(DataStore.GlobalFunctions.Tags, DataStore.GlobalFunctions.Alarms, DataStore.GlobalFunctions.Schedulers);
            ControlsLib.GlobalFunctions.m_MainForm.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            for (int i = 0; i < ScreenFmList.Count; i++)
                ScreenFmList[i].Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - 35);
            SystemUICtrl.Initial();
            // When the default configuration is in use, it is reloaded and m_SaveDefCfg marks it
            // for saving.
            if (PR20_Global.IsDefault())
            {
                PR20_Global.LoadDefaultCfg(true);
                m_SaveDefCfg = true;
            }
            // Every alarm starts inactive with status 0, whatever was loaded.
            for (int i = 0; i < DataStore.GlobalFunctions.Alarms.Length; i++)
            {
                DataStore.GlobalFunctions.Alarms[i].EventStatus = (Byte)AlarmStatus.inactive;	// init alarm status
                DataStore.GlobalFunctions.Alarms[i].AlarmStatus = 0;
            }
            RealtimePageCtrl.AdjustModel();
            if (DataStore.GlobalFunctions.m_Model == (int)Model.PR6000)
                PR20_Global.CfgFont = RealtimePageCtrl.m_StrFontB;
            m_TitleBar.Initial();
            RealtimePageCtrl.m_TitleBar = m_TitleBar;
            // Any press on the title bar logs the user out.
            RealtimePageCtrl.m_TitleBar.MouseDown += new MouseEventHandler(m_TitleBar_MouseDown);
            PR20_Global.InitialDialogs();
            CfgDlg = new Config_Main();
            // Math expressions name their tags by the default names (GetTagIndex with _default).
            LoadDefaultTagNames();
            DataProcessor.InitialAll();
            PR20_Global.Check_All_DOProcess();
            StoreCfgThread = new Thread(StoreCfg);
            StoreCfgThread.Priority = System.Threading.ThreadPriority.BelowNormal; //x450 thread high prior = low comm quality
            StoreCfgThread.Start();
            // The first tick fires at once and then every 1000 ms; IdleJob runs on a timer thread,
            // not on the UI thread.
            IdleTimer = new System.Threading.Timer(new TimerCallback(IdleJob), null, 0, 1000);

            ms = System.Environment.TickCount - ms;
            ControlsLib.GlobalFunctions.m_MainForm.Closing += new System.ComponentModel.CancelEventHandler(m_MainForm_Closing);
        }

        static void m_TitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            AllIdleCtrl.Logout();
        }

        /// <summary>
        /// Raises StopThread for code that polls it and stops title bar updates before the main
        /// form closes.
        /// </summary>
        static void m_MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StopThread = true;
            m_TitleBar.StopUpdate();
        }

        /// <summary>
        /// Tag.def keeps the default tag names. If it is missing, the current tag dictionary
        /// becomes the default list and is written out, so later starts load it from the file.
        /// </summary>
        public static void LoadDefaultTagNames()
        {
            if (File.Exists(PR20_Global.GetCurDir() + "\\Tag.def"))
                PR20_Global.LoadDefaultTagName(DataStore.GlobalFunctions.DefaultTagDic);
            else
            {
                DataStore.GlobalFunctions.DefaultTagDic.Clear();
                DataStore.GlobalFunctions.DefaultTagDic.AddRange(DataStore.GlobalFunctions.TagDictionary);
                PR20_Global.SaveDefaultTagName(DataStore.GlobalFunctions.DefaultTagDic);
            }
        }

        public static void InitialSystem()
        {
            Cfg_Math.UpdateJobParamList();
            SummerTimeCtrl.GetShiftHour();

            SummerTimeCtrl.InitialCfg(DataStore.GlobalFunctions.Instrument);
            AllIdleCtrl.Initial(); // initialize auto logout

            CfgDlg.InitialSystem();
            RealtimePageCtrl.UpdatePage(0);
            // Under FDA security, m_Login is set so that the first Do_1Sec call forces a logout.
            m_Login = DataStore.GlobalFunctions.Instrument.m_Security == (int)Login_Mode.FDA; // Must input password
        }

        public static void Do_1Sec()
        {
            // When the flag is set, it is cleared and Logout runs. It is set again while the
            // LOGOUT tag's string is empty, so a logout is forced every second until that tag
            // holds a value.
            if (m_Login)
            {
                m_Login = false;
                AllIdleCtrl.Logout();
                m_Login = DataStore.GlobalFunctions.Tags[(int)SystemTags.LOGOUT].ValueString == ""; // no enough password security
            }
            AllIdleCtrl.CheckIdle();
            SummerTimeCtrl.CheckTime();
        }

        public static void SetClock(DateTime dtTime)
        {
            DataStore.GlobalFunctions.SetClockAndProcessDataLog(dtTime);
            AllTempData.SetUpdatePage(); // may cause to much load therefore set flag to rewrite
        }

        /// <summary>
        /// The ref parameters receive the new store, the resized global data-log array, and a fresh
        /// value array with one slot per configured tag, which the store is built with.
        /// </summary>
        public static void InitialDataStore(ref DataStore.DataStore _TagDataStore, ref DataStore.DataLogData[] DataLogs, ref double[] RTV )
        {
            int nTags = PR20_Global.TagCfg.Length;

            RTV = new double[nTags];
            _TagDataStore = new DataStore.DataStore(DataStore.GlobalFunctions.DataStorePath, DataStore.GlobalFunctions.ExternalStorage, nTags, RTV, true,false);

            // Array.Resize keeps existing entries up to nTags, and the header count then follows
            // the new length.
            Array.Resize(ref DataStore.GlobalFunctions.DataLogs, nTags);
            DataLogs = DataStore.GlobalFunctions.DataLogs;

            DataStore.GlobalFunctions.Header.DataLogDataCnt = DataLogs.Length;

            TagDataStore = _TagDataStore;
            TagData td = null;
            for (int i = 0; i < PR20_Global.TagCfg.Length; i++)
            {
                td = PR20_Global.TagCfg[i].m_Tag;
                // m_Tag holds the dictionary index found from the tag's name, not the
                // configuration index i.
                DataLogs[i].m_Tag = ControlsLib.GlobalFunctions.GetTagIndex(td.m_Name, false);
                DataLogs[i].m_Trigger = td.m_Trigger;
                DataLogs[i].m_Method = td.m_Method;
                DataLogs[i].m_Speed = td.m_Speed;
                DataLogs[i].m_Tolerance = td.m_Tolerance;

                // Worked case: m_DataType 1 and m_Speed 3 give the pen 4 and 50; an index outside
                // either table throws IndexOutOfRangeException.
                TagDataStore.m_Pens[i].Init(i, td.m_ChType, DataByteTable[td.m_DataType], td.m_Trigger, td.m_Tolerance, SpeedTable[td.m_Speed], td.m_Method, td.m_Decimal);
            }
        }

        /// <summary>
        /// Re-applies each tag's settings to its existing pen, using the same table lookups as
        /// InitialDataStore. Pen sources are cleaned before page info is rebuilt, because
        /// GetPageInfo lists only pages whose display mode is still above zero.
        /// </summary>
        public static void ApplyCfgChanges()
        {
            TagData td = null;
            for (int i = 0; i < PR20_Global.TagCfg.Length; i++)
            {
                td = PR20_Global.TagCfg[i].m_Tag;
                TagDataStore.m_Pens[i].Reset(td.m_ChType, DataByteTable[td.m_DataType], td.m_Trigger, td.m_Tolerance, SpeedTable[td.m_Speed], td.m_Method, td.m_Decimal);
            }

            UpdateDispSources();
            VertBar.GetPageInfo();
            AllTempData.CheckChange();

            RealtimePageCtrl.UpdatePage(RealtimePageCtrl.PageIdx);
        }

        /// <summary>
        /// Pens are stored page by page: pen j of page i sits at i * m_nPen + j, so with 4 pens per
        /// page, page 2 pen 1 is entry 9.
        /// </summary>
        public static void UpdateDispSources()
        {
            int idxT;
            int bUsed;
            PenData pd = null;
            for (int i = 0; i < PR20_Global.m_nPage; i++)
            {
                bUsed = 0;
                for (int j = 0; j < PR20_Global.m_nPen; j++)
                {
                    pd = DataStore.GlobalFunctions.Pens[i * PR20_Global.m_nPen + j];
                    // m_Source is one-based, with 0 meaning no source; source 5 refers to
                    // TagCfg[4]. A source whose tag has channel type 0 is cleared.
                    idxT = pd.m_Source - 1;
                    if (idxT >= 0 && PR20_Global.TagCfg[idxT].m_Tag.m_ChType == 0)
                        pd.m_Source = 0;
                    if (pd.m_Source > 0)
                        bUsed = 1;
                }
                // A page left with no pen that has a source gets display mode 0, which drops it
                // from the page list VertBar builds.
                if (bUsed == 0)
                    DataStore.GlobalFunctions.Displays[i].m_Mode = 0;
            }
        }
        public static void Sampling(int Idx)
        {
            DataProcessor.ProcessTagValues(Idx);
        }
        public static void ClearDOProcess()
        {
            DataProcessor.ClearDOs();
        }
        public static void UpdateDOProcess()
        {
            DataProcessor.UpdateDOs();
        }
        #endregion

        public static void IdleJob(object state)
        {
            // While StopSound is false, each tick passes a "MouseDown" call to CallSysFunc.
            if (ControlsLib.GlobalFunctions.StopSound == false)
                ControlsLib.GlobalFunctions.CallSysFunc(null, "MouseDown", 1, null);
        }
        #region File Save/Load
        public static bool IsCfgFileExists()
        {
            return File.Exists(GetCfgFileName());
        }

        public static string GetCfgFileName()
        {
            return PR20_Global.GetCurDir() + @"\PR20.bin";
        }

        /// <summary>
        /// Marshals every object into one contiguous buffer and writes it in a single call. The
        /// size of Objs[0] is used for all elements, so every element must be the same struct type,
        /// and an empty array throws. Example: three 20-byte structs write 60 bytes.
        /// </summary>
        public static void Save(FileStream fs, object[] Objs)
        {
            // get data
            int nBytes = Marshal.SizeOf(Objs[0]);
            int ncnt = Objs.Length;
            byte[] data = new byte[nBytes * ncnt];

            for (int i = 0; i < ncnt; i++)
            {
                // Each struct goes through its own unmanaged buffer, which is freed right after
                // its bytes are copied out.
                IntPtr buffer = Marshal.AllocHGlobal(nBytes);
                Marshal.StructureToPtr(Objs[i], buffer, false);
                Marshal.Copy(buffer, data, nBytes * i, nBytes);
                Marshal.FreeHGlobal(buffer);
            }
            fs.Write(data, 0, data.Length);
        }

        public static void SaveConfig()
        {
            string path = PR20_Global.GetCurDir();
            SaveConfig(path);
        }

        public static void SaveConfig(string Path)
        {
            // A missing folder shows the USB-not-ready message, and nothing is saved.
            if (Directory.Exists(Path) == false)
            {
                DataStore.GlobalFunctions.ShowMsg(DataStore.DataStore.UsbNotReadyMsg, "Message", MessageBoxButtons.OK);
                return;
            }
            DataStore.GlobalFunctions.SaveCfgFile(Path);
            DataStore.GlobalFunctions.SaveTagFile(Path);
        }

        public static void LoadConfig(string Path)
        {
            string strInvalid = "";
            if (Directory.Exists(Path) == false) strInvalid = DataStore.DataStore.UsbNotReadyMsg;
            // This check runs after the folder check and overwrites its message, so a missing
            // folder also reports the missing-file message.
            if (File.Exists(Path + @"\PanelCfg.bin") == false || File.Exists(Path + @"\TagCfg.bin") == false)
                strInvalid = "Configuration file doesn't exist!";
            if (strInvalid != "")
            {
                DataStore.GlobalFunctions.ShowMsg(strInvalid, "Message", MessageBoxButtons.OK);
                return;
            }

            // The core is stopped and later restarted by reflection around the loads; a method the
            // core lacks is skipped without error.
            MethodInfo _method = DataStore.GlobalFunctions.m_Core.GetType().GetMethod("AppStop");
            if (_method != null) _method.Invoke(DataStore.GlobalFunctions.m_Core, null);

            DataStore.GlobalFunctions.LoadPanelCfg(Path);
            DataStore.GlobalFunctions.LoadTag(Path);
            // The tag dictionary is rebuilt after the tag file loads and before the core restarts.
            ControlsLib.GlobalFunctions.UpdateTagDictionary();

            _method = DataStore.GlobalFunctions.m_Core.GetType().GetMethod("AppStart");
            if (_method != null)
                _method.Invoke(DataStore.GlobalFunctions.m_Core, new object[] { false });

            DataProcessor.ApplyAllChange();
            AllTempData.SetUpdatePage();
        }

        /// <summary>
        /// Returns the marshalled bytes of Objs[i] alone, sized by Objs[0].
        /// </summary>
        public static byte[] ClassToByteArray(object[] Objs, int i)
        {
            // get data
            int nBytes = Marshal.SizeOf(Objs[0]);
            int ncnt = Objs.Length;
            byte[] data = new byte[nBytes];
            IntPtr buffer = Marshal.AllocHGlobal(nBytes);

            Marshal.StructureToPtr(Objs[i], buffer, false);
            Marshal.Copy(buffer, data, 0, nBytes);
            Marshal.FreeHGlobal(buffer);
            return data;
        }

        /// <summary>
        /// Compares byte by byte; arrays of different lengths are never equal.
        /// </summary>
        public static bool IsEqual(byte[] m1, byte[] m2)
        {
            if (m1.Length != m2.Length) return false;
            for (int i = 0; i < m1.Length; i++)
            {
                if (m1[i] != m2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one struct's worth of bytes and returns it as a new object of Objs[0]'s type; Objs
        /// itself is not changed.
        /// </summary>
        public static object Load(BinaryReader br, object[] Objs)
        {
            int n = Marshal.SizeOf(Objs[0]);
            byte[] data = br.ReadBytes(n);

            // The byte array is pinned so its address stays fixed while PtrToStructure reads it,
            // and it is unpinned right after.
            GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
            object t = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), Objs[0].GetType());
            gch.Free();

            return t;
        }
        /// <summary>
        /// Fills every slot of Objs in order with structs of Obj's type, read one after another
        /// from the stream.
        /// </summary>
        public static void Load(BinaryReader br, object[] Objs, object Obj)
        {
            int n = Marshal.SizeOf(Obj);
            int ncnt = Objs.Length;

            for (int i = 0; i < ncnt; i++)
            {
                byte[] data = br.ReadBytes(n);
                GCHandle gch = GCHandle.Alloc(data, GCHandleType.Pinned);
                Objs[i] = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), Obj.GetType());
                gch.Free();
            }
        }
        #endregion
        #region Page Specific

        public static void InitRealtimePage(ControlsLib.ScreenFm PageFm, ControlsLib.Button[] Btns, DigitalBox[] Dgs, RealtimeTrendBox RtTrend
            ,MultiBarBox _Bar, StatusBox _Status,AllDigitalBox _AllDigital)
        {
            RealtimePageCtrl.Initial(PageFm, Btns, Dgs, RtTrend, _Bar, _Status, _AllDigital);
            // Uses the title bar set in Initial; VertBar.SetBtns also places its menu under that
            // title bar.
            RealtimePageCtrl.m_TitleBar.ShowStatus((int)PanelFuncMode.LOCKED, RealtimePageCtrl.PageIdx); // for showing what page is
            RealtimePageCtrl.m_TitleBar.Show();
            VertBar.SetBtns(Btns);
        }


        public static void InitAlarmPage(
            ControlsLib.Button[] Btns, RealtimeAlarmBox AlarmBox)
        {
            RealtimePageCtrl.m_TitleBar.ShowStatus((int)PanelFuncMode.ALARM, 0);
            AlarmBtnCtrl.Initial(Btns, AlarmBox);
        }

        public static void InitHistoryPage(ControlsLib.ScreenFm PageFm, ControlsLib.Button[] Btns,
            DigitalBox[] Digits, HistoricalTrendBox HistTrend)
        {
            RealtimePageCtrl.m_TitleBar.ShowStatus((int)PanelFuncMode.HSTR, 0);
            HistoryPageCtrl.Initial(PageFm, Btns, Digits, HistTrend);
        }

        public static void InitEventPage(ControlsLib.ScreenFm PageFm,ControlsLib.Button[] Btns,
            TabCtrl TabCtrl, HistoricalAlarmBox AlarmBox,ReportBox Report)
        {
            EventPageCtrl.Initial(PageFm,Btns, TabCtrl,AlarmBox,Report);
        }
        #endregion
    }
}
