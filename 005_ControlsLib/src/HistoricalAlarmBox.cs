/*
 * Shows alarm records from a binary Alarm.lst file in the list view inherited from
 * RealtimeAlarmBox. The file starts with a 20-byte TAlmHead whose AlmListSize gives the length of
 * every record after it. Most reloads call LoadEventList with a count of zero, which only
 * refreshes AlarmListCount from the file length; the records themselves are read a page at a time
 * when the list view raises OnDrawPage. Reloads come from SetPath, a DataLocation change, parent
 * activation, and a 200 ms timer that stops after its first update on a visible page.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using DataStore;
using LanguageTool;
using System.Windows.Forms;

namespace ControlsLib
{
    public class HistoricalAlarmBox : RealtimeAlarmBox
    {
        private System.ComponentModel.IContainer components = null;
        private string m_Path = "";
        public static bool flg_2G = false;
        TAlmHead AlmHead;
        private Timer UpdateTimer = null;
        private GlobalFunctions.DataLocations m_DataLocation = GlobalFunctions.DataLocations.InternalStorage;
        public List<TAlmList> EventLst = null;
        int HeaderLen = 20;
        /// <summary>
        /// Scratch space that the header is read into before it is marshaled.
        /// </summary>
        byte[] Buffer = new byte[256];

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                if (listView1 != null)
                    listView1.OnDrawPage -= new MyListView.DrawPageDelegate(listView1_OnDrawPage);

                if (UpdateTimer != null)
                {
                    UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                    UpdateTimer.Dispose();
                    UpdateTimer = null;
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public HistoricalAlarmBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            ItemType = ItemTypes.Historical;
            listView1.OnDrawPage += new MyListView.DrawPageDelegate(listView1_OnDrawPage);
        }

        #region EventList
        /// <summary>
        /// When the newest alarm is at the top, the page start moves back by the page size:
        /// StartIndex 49 with ItemCount 10 reads from record 40, and LoadEventList then adds those
        /// records in reverse.
        /// </summary>
        void listView1_OnDrawPage(DrawPageEvent e)
        {
            int SrtPnt = e.StartIndex;
            if (LatestAlarm == ItemPos.Top)
                SrtPnt = e.StartIndex - e.ItemCount + 1;
            LoadEventList(SrtPnt, e.ItemCount, 0);
        }            

        public override void InitialControl()
        {
            base.InitialControl();
            EventLst = new List<TAlmList>();
            LoadEventList(0, 0, 0);           

            UpdateTimer = new Timer();
            UpdateTimer.Interval = 200;
            UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
            UpdateTimer.Enabled = true;
        }

        /// <summary>
        /// The timer switches itself off on the first tick where the parent ScreenFm is the active
        /// page or a visible popup, so the file is read once the box can be seen.
        /// </summary>
        void UpdateTimer_Tick(object sender, EventArgs e)
        {
            ScreenFm ParFm = Parent as ScreenFm;
            if (ParFm != null && (ParFm == GlobalFunctions.ActivePage || (ParFm.Type == ScreenFm.ScreenTypes.Popup && ParFm.Visible)))
            {
                UpdateTimer.Enabled = false;
                UpdateHistorical();
            }
        }

        public void SetPath(string Path)
        {
            m_Path = Path;
            UpdateHistorical();
        }

        public GlobalFunctions.DataLocations DataLocation
        {
            get { return m_DataLocation; }
            // Setting the same location does nothing; a new one clears the list and recounts the
            // records.
            set
            {
                if (m_DataLocation == value)
                    return;
                m_DataLocation = value;
                LoadEventList(0, 0, 0);
            }
        }

        /// <summary>
        /// Returns without any change when the list is null or an argument is negative. EventLst is
        /// emptied and becomes AlmList, so a call with Count 0 leaves no records loaded while
        /// AlarmListCount still receives the record total.
        /// </summary>
        internal void LoadEventList(int StIdx, int Count, int DestIdx)
        {
            if (EventLst == null || StIdx < 0 || Count < 0)
                return;

            EventLst.Clear();
            AlmList = EventLst;

            // An empty m_Path uses the default alarm folder under DataStorePath; SetPath switches
            // to Alarm.lst in the folder it is given.
            string path = DataStore.GlobalFunctions.DataStorePath + "\\BatchAlarm\\Alarm\\Alarm.lst";
            if (m_Path != "")
                path = m_Path + "\\Alarm.lst";

            if (!File.Exists(path))
            {
                AlarmListCount = 0;
                return;
            }

            // FileShare.ReadWrite lets this read proceed while another writer keeps the file open.
            FileStream MyStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            if (MyStream.Length == 0)
            {
                AlarmListCount = 0;
                MyStream.Close();
                return;
            }

            BinaryReader b = new BinaryReader(MyStream);
            MyStream.Read(Buffer, 0, HeaderLen);
            // The buffer is pinned so Marshal.PtrToStructure can read the header from a fixed
            // address.
            GCHandle h = GCHandle.Alloc(Buffer, GCHandleType.Pinned);
            AlmHead = (TAlmHead)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(TAlmHead));
            h.Free();

            long l_Size = MyStream.Length;
            // flg_2G records that the file is larger than int.MaxValue bytes; only records within
            // the first int.MaxValue bytes are counted.
            flg_2G = l_Size > int.MaxValue;
            if (l_Size > int.MaxValue)
                l_Size = (long)int.MaxValue;            

            // With AlmListSize 304 and a file of 3060 bytes, (3060 - 20) / 304 gives 10 records.
            int Cnt = (int)(l_Size - HeaderLen) / AlmHead.AlmListSize;            

            int p = Count;
            // Record StIdx starts right after the header, at 20 + AlmListSize * StIdx.
            int pos = (int)(HeaderLen + AlmHead.AlmListSize * StIdx);
            MyStream.Seek(pos, SeekOrigin.Begin);

            // A read near the end of the file can return fewer bytes than asked for, so only the
            // whole records read are used.
            byte[] data = b.ReadBytes(p * AlmHead.AlmListSize);
            p = Math.Min(p, data.Length / AlmHead.AlmListSize);

            GCHandle h2 = GCHandle.Alloc(data, GCHandleType.Pinned);
            IntPtr addr = h2.AddrOfPinnedObject();

            int idx = 0;
            TAlmList[] AlmLst = new TAlmList[p];
            // Each record is copied out of the pinned bytes, and the address then steps by
            // AlmListSize; Status is set to 0, so GetColor shows historical rows in gray.
            for (int i = 0; i < p; i++)
            {
                AlmLst[idx] = (TAlmList)Marshal.PtrToStructure(addr, typeof(TAlmList));
                addr = (IntPtr)(addr.ToInt64() + AlmHead.AlmListSize);
                AlmLst[idx].Status = 0;
                idx++;
            }
            h2.Free();
            for (int i = 0; i < p; i++)
            {
                // With the newest alarm at the top, the page is added last-to-first.
                if (LatestAlarm == ItemPos.Top)
                    AlmList.Add(AlmLst[p - 1 - i]);
                else
                    AlmList.Add(AlmLst[i]);
            }
            // The virtual list size comes from the total derived from the file length, not from
            // the number of records loaded.
            AlarmListCount = Cnt;
            b.Close();
            MyStream.Close();
        }

        void SaveEventList()
        {
            string path = "\\Alarm.lst";
            FileStream MyStream = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (MyStream.Length > HeaderLen)
            {
                MyStream.Close();
                return;
            }

            AlmHead.Hash = 0;
            AlmHead.Ver = 0;
            AlmHead.AlmListSize = 304;
            AlmHead.NewAlmListCount = 1200;
            AlmHead.AlmStartIdx = 0;
            AlmHead.AlmListLimit = 0;
            GCHandle h = GCHandle.Alloc(AlmHead, GCHandleType.Pinned);
            Marshal.Copy(h.AddrOfPinnedObject(), Buffer, 0, HeaderLen);
            h.Free();
            MyStream.Write(Buffer, 0, HeaderLen);
            MyStream.Flush();

            TAlmList[] AlmLst = new TAlmList[AlmHead.NewAlmListCount];
            for (int i = 0; i < AlmLst.Length; i++)
            {
                AlmLst[i] = new TAlmList();
                AlmLst[i].m_Type = 1;
                AlmLst[i].m_Name = "Tag" + (i + 1).ToString();
                IntPtr p = Marshal.AllocHGlobal((int)AlmHead.AlmListSize);
                Marshal.StructureToPtr(AlmLst[i], p, false);
                Marshal.Copy(p, Buffer, 0, (int)AlmHead.AlmListSize);
                Marshal.FreeHGlobal(p);
                MyStream.Write(Buffer, 0, (int)AlmHead.AlmListSize);
            }

            MyStream.Flush();
            MyStream.Close();
        }
        
        #endregion

        public override void PropertiesInited()
        {
            base.PropertiesInited();

            // Reloading on each activation of the parent screen keeps the count in step with the
            // file.
            ScreenFm fm = Parent as ScreenFm;
            if (fm != null)
                fm.OnActivated += new ScreenFm.ActivateDelegate(fm_OnActivated);
        }

        void fm_OnActivated()
        {
            UpdateHistorical();
        }

        /// <summary>
        /// Reload makes the AlarmListCount setter apply even when the count has not changed.
        /// </summary>
        public void UpdateHistorical()
        {
            Reload = true;
            LoadEventList(0, 0, 0);
        }
    }
}
