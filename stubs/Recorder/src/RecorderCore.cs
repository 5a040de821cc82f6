// Stand-in for the recorder's firmware program (see RecorderForm): its core, the object PR20Lib
// calls as DataStore.GlobalFunctions.m_Core.
using System;
using System.Collections.Generic;
using System.IO;
using DataStore;
using PR20_Lib;
using CGlobal = ControlsLib.GlobalFunctions;
using DGlobal = DataStore.GlobalFunctions;

namespace Recorder
{
    /// <summary>
    /// The recorder's core: the configuration it starts with, the scan (every tag through
    /// PR_Control.Sampling, the recording, the realtime trend buffers, the alarms and the DO
    /// process), the timers, and the realtime and historical alarm lists. PR_Control.LoadConfig
    /// stops and restarts it with AppStop and AppStart; the alarm page acknowledges with
    /// AcknowledgeAlarm.
    /// </summary>
    public class RecorderCore
    {
        /// <summary>
        /// The names PR20Lib and ControlsLib look system tags up by; Tags[1] is the current user
        /// (SystemTags.LOGOUT). There are 41 system tags, so the AI tags start at Tags[41] as in
        /// the configuration program (001).
        /// </summary>
        static string[] SystemTagNames = { "CurrentSecurityLevel", "CurrentUser", "MemoryAvailablePresent", "BeepVolume", "Backlight", "ScreenSaverTime" };
        const int SystemTagCnt = 41;
        public List<TAlmList> m_AlmList = new List<TAlmList>();
        public double[] m_RTV = null;
        public bool m_Logging = true;
        private bool m_Running = false;
        /// <summary>
        /// The realtime list entry of each raised alarm, by alarm index.
        /// </summary>
        private TAlmList[] m_Raised = null;
        private DateTime[] m_TimerDue = null;
        private DateTime m_LastCheck = DateTime.Now;

        /// <summary>
        /// Loads PanelCfg.bin and TagCfg.bin from Folder. Without them the configuration is an
        /// empty one of this model's size: its instrument model is 0, so PR_Control.Initial fills
        /// it with the factory defaults (PR20_Global.LoadDefaultCfg, demo mode).
        /// </summary>
        public void LoadConfig(string Folder)
        {
            if (File.Exists(Folder + "\\TagCfg.bin") && DGlobal.LoadPanelCfg(Folder))
            {
                DGlobal.LoadTag(Folder);
                return;
            }
            PR20_Global.IsDemo = 1;
            PR20_Global.GetModelData(SystemTagCnt);
            DGlobal.Header = new CfgHeader();
            DGlobal.Instrument = new TInstrumentCfg();
            DGlobal.TagHeader = new TagCfgHeader();
            DGlobal.TagHeader.UserTagCnt = PR20_Global.m_nAllTags - SystemTagCnt;
            DGlobal.Tags = New<TagData>(PR20_Global.m_nAllTags);
            for (int i = 0; i < SystemTagNames.Length; i++)
                DGlobal.Tags[i].m_Name = SystemTagNames[i];
            DGlobal.Tags[(int)SystemTags.LOGOUT].m_Type = 11;
            DGlobal.Alarms = New<AlarmData>(PR_Control.MAX_ALARMS);
            DGlobal.Header.AlarmDataCnt = DGlobal.Alarms.Length;
            DGlobal.Schedulers = New<ScheduleData>(PR20_Global.MAX_TIMER);
            DGlobal.Scales = New<TScaleTable>(PR20_Global.MAX_MATH);
            DGlobal.DataLogs = New<DataLogData>(PR20_Global.MAX_CHANNELS);
            DGlobal.Displays = New<DispData>(PR20_Global.m_nPage + 1);
            DGlobal.Pens = New<PenData>(DGlobal.Displays.Length * PR20_Global.m_nPen);
            DGlobal.Users = new SecurityData[0];
            DGlobal.Profiles = new ProfileCfg[0];
            DGlobal.Segments = new SegmentData[0];
            ControlsLib.GlobalFunctions.UpdateTagNames();
        }

        static T[] New<T>(int Count) where T : new()
        {
            T[] Items = new T[Count];
            for (int i = 0; i < Count; i++)
                Items[i] = new T();
            return Items;
        }

        public void AppStop()
        {
            m_Running = false;
        }

        /// <summary>
        /// Starts the scan. After PR_Control.LoadConfig (Cold false) the channels are built again
        /// over the configuration just loaded, and its instrument settings applied.
        /// </summary>
        public void AppStart(bool Cold)
        {
            if (!Cold)
            {
                PR20_Global.ConstructTagCfg(DGlobal.Tags, DGlobal.Alarms, DGlobal.Schedulers);
                DataProcessor.InitialAll();
                PR_Control.CfgDlg.InitialSystem();
            }
            lock (DGlobal.AlmListLock)
                m_AlmList.Clear();
            m_Raised = new TAlmList[DGlobal.Alarms.Length];
            m_TimerDue = new DateTime[PR20_Global.TimerCfg.Length];
            m_Running = true;
            AlarmsChanged();
        }

        /// <summary>
        /// Marks every alarm of the list acknowledged and drops those that are over; the buzzer
        /// stops.
        /// </summary>
        public void AcknowledgeAlarm(int Group)
        {
            lock (DGlobal.AlmListLock)
            {
                foreach (TAlmList Rec in m_AlmList)
                    Rec.m_Acked = 1;
                m_AlmList.RemoveAll(Rec => Rec.m_ClrTime != 0);
            }
            CGlobal.StopSound = true;
            AlarmsChanged();
        }

        /// <summary>
        /// One scan, every 100 ms.
        /// </summary>
        public void Scan()
        {
            if (!m_Running) return;
            for (int i = 0; i < DGlobal.Tags.Length; i++)
                PR_Control.Sampling(i);
            for (int i = 0; i < m_RTV.Length; i++)
                m_RTV[i] = PR20_Global.TagCfg[i].m_Tag.ValueDouble;
            if (m_Logging)
                PR_Control.TagDataStore.Record(DateTime.Now);
            AllTempData.AddData();
            PR_Control.ClearDOProcess();
            CheckAlarms();
            PR_Control.UpdateDOProcess();
        }

        /// <summary>
        /// An active alarm is raised when its tag reaches the set point: the even types (H, HH,
        /// Dev+, Error) from below, the odd ones (L, LL, Dev-) from above; it is over once the
        /// value has left the set point by the hysteresis. A raised alarm runs its jobs
        /// (PR20_Global.AlarmEvent) and, as its Log setting says (Cfg_Base.EventLogTable), goes
        /// into the alarm history and the realtime list, acknowledged already for "Log
        /// Alarm(AutoAck)". Alarms whose jobs include "DO process" drive their DO every scan.
        /// </summary>
        void CheckAlarms()
        {
            for (int i = 0; i < PR20_Global.m_nAlarms; i++)
            {
                AlarmData Alm = DGlobal.Alarms[i];
                bool High = Alm.m_Type % 2 == 0, On = false;
                if (Alm.m_Active == 1 && Alm.m_Tag >= 0)
                {
                    double Value = DGlobal.Tags[Alm.m_Tag].ValueDouble, Sp = Alm.m_SetpointValue;
                    if (Alm.AlarmStatus == 2) Sp += High ? -Alm.m_Hysteresis : Alm.m_Hysteresis;
                    On = High ? Value >= Sp : Value <= Sp;
                }
                if (On != (Alm.AlarmStatus == 2))
                {
                    Alm.AlarmStatus = On ? 2 : 0;
                    if (On) Raise(i, Alm);
                    else Clear(i);
                }
                if (Alm.m_Process == 1)
                {
                    if (Alm.m_Job1 == PR20_Global.JB_DO_PROCESS) PR20_Global.DoJob(Alm, 0, Alm.m_Job1, Alm.m_Job1Parm1);
                    if (Alm.m_Job2 == PR20_Global.JB_DO_PROCESS) PR20_Global.DoJob(Alm, 0, Alm.m_Job2, Alm.m_Job2Parm1);
                }
            }
        }

        void Raise(int Idx, AlarmData Alm)
        {
            TagData Tag = DGlobal.Tags[Alm.m_Tag];
            TAlmList Rec = new TAlmList();
            Rec.m_Type = (byte)(Alm.m_Type + 1);
            Rec.m_Name = Tag.m_Name;
            Rec.m_Value = Tag.ValueDouble;
            Rec.m_Decimal = Tag.m_Decimal;
            Rec.m_Source = (short)Alm.m_Tag;
            Rec.m_ActTime = DataStore.DataStore.DateTimeToUnixTime(DateTime.Now);
            Rec.Status = 1;
            if (Alm.m_Job == PR20_Global.JB_LOGACKALM) Rec.m_Acked = 1;
            if (Alm.m_Job != PR20_Global.JB_NONE)
                AddHistory(Rec);
            if (Alm.m_Job == PR20_Global.JB_LOGALM || Alm.m_Job == PR20_Global.JB_LOGACKALM)
            {
                lock (DGlobal.AlmListLock)
                    m_AlmList.Add(Rec);
                m_Raised[Idx] = Rec;
                AlarmsChanged();
            }
            PR20_Global.AlarmEvent(Idx);
        }

        /// <summary>
        /// An alarm that is over leaves the realtime list once acknowledged.
        /// </summary>
        void Clear(int Idx)
        {
            TAlmList Rec = m_Raised[Idx];
            m_Raised[Idx] = null;
            if (Rec == null) return;
            Rec.m_ClrTime = DataStore.DataStore.DateTimeToUnixTime(DateTime.Now);
            if (Rec.m_Acked == 1)
                lock (DGlobal.AlmListLock)
                    m_AlmList.Remove(Rec);
            AlarmsChanged();
        }

        void AlarmsChanged()
        {
            CGlobal.AlmChangeFlg++;
            if (AlarmBtnCtrl.AlarmBox != null)
                AlarmBtnCtrl.AlarmBox.UpdateAlarm();
        }

        /// <summary>
        /// Appends a record to the alarm history the event page shows
        /// (DataStorePath\BatchAlarm\Alarm\Alarm.lst: a TAlmHead, then TAlmList records).
        /// </summary>
        public void AddHistory(TAlmList Rec)
        {
            string Folder = DGlobal.DataStorePath + "\\BatchAlarm\\Alarm";
            Directory.CreateDirectory(Folder);
            using (FileStream fs = new FileStream(Folder + "\\Alarm.lst", FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                if (fs.Length == 0)
                {
                    TAlmHead Head = new TAlmHead();
                    Head.AlmListSize = (ushort)System.Runtime.InteropServices.Marshal.SizeOf(typeof(TAlmList));
                    DGlobal.SaveArrayToStream(fs, new object[] { Head });
                }
                DGlobal.SaveArrayToStream(fs, new object[] { Rec });
            }
        }

        /// <summary>
        /// Each second: a timer that is on runs its jobs (PR20_Global.SchedulerEvent) when it is
        /// due. Countdown and Repeat Countdown are due the time set after they start (Countdown
        /// then goes off); Daily, Weekly (Day from Sunday) and Monthly (Day from the 1st, 31 the
        /// last day) at the time of day set.
        /// </summary>
        public void CheckTimers()
        {
            DateTime Now = DateTime.Now;
            for (int i = 0; i < PR20_Global.m_nTimer && m_Running; i++)
            {
                ScheduleData Tmr = PR20_Global.TimerCfg[i];
                bool Due;
                if (Tmr.m_Action != 1)
                {
                    m_TimerDue[i] = DateTime.MinValue;
                    continue;
                }
                if (Tmr.m_Type < 2)
                {
                    // MinValue: the countdown has not started.
                    TimeSpan Span = new TimeSpan(Tmr.m_Day, Tmr.m_Hour, Tmr.m_Min, Tmr.m_Sec);
                    if (m_TimerDue[i] == DateTime.MinValue) m_TimerDue[i] = Now + Span;
                    Due = Now >= m_TimerDue[i];
                    if (Due) m_TimerDue[i] = Tmr.m_Type == 0 ? DateTime.MinValue : Now + Span;
                    if (Due && Tmr.m_Type == 0) Tmr.m_Action = 0;
                }
                else
                {
                    DateTime At = Now.Date + new TimeSpan(Tmr.m_Hour, Tmr.m_Min, Tmr.m_Sec);
                    bool Day = Tmr.m_Type == 2 || (Tmr.m_Type == 3 ? (int)Now.DayOfWeek == Tmr.m_Day
                        : (Tmr.m_Day == 31 ? Now.AddDays(1).Day == 1 : Now.Day == Tmr.m_Day + 1));
                    Due = Day && m_LastCheck < At && At <= Now;
                }
                if (Due) PR20_Global.SchedulerEvent(i);
            }
            m_LastCheck = Now;
        }

        /// <summary>
        /// Copies a folder with its files and sub-folders (the dump of the recorded data and the
        /// alarm history to the storage).
        /// </summary>
        public static void CopyFolder(string From, string To)
        {
            Directory.CreateDirectory(To);
            foreach (string f in Directory.GetFiles(From))
                File.Copy(f, To + "\\" + Path.GetFileName(f), true);
            foreach (string d in Directory.GetDirectories(From))
                CopyFolder(d, To + "\\" + Path.GetFileName(d));
        }
    }
}
