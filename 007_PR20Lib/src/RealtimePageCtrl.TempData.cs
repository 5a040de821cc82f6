/*
 * Keeps rolling trend buffers for every pen slot of every page. AllTempData.Initial builds one
 * PRTempData per slot in a flat array, m_nPen per page, and all of them share one per-page
 * update-flag array. AddData appends each tag's current value, and CheckChange resets any buffer
 * whose source or page speed changed, both under RtLock. DecodePage refills a page's buffers from
 * the data store when they are flagged or stale, then hands them to the realtime trend.
 */
using System;

namespace PR20_Lib
{
    /// <summary>
    /// Buffer for one pen slot. It remembers the source and speed it was filled for; a reset
    /// records the new ones and sets its page's entry in the shared update array, which makes
    /// DecodePage reload that page.
    /// </summary>
    public class PRTempData : ControlsLib.RTData
    {
        DataStore.DispData m_Pg = null;
        DataStore.PenData m_Pen = null;
        DataStore.TagData m_Tag = null;
        public int m_Speed = 0;
        public int m_Source = 0;
        public int m_PgIdx = 0;
        byte[] pUpdatePage = null;

        public PRTempData(int Limit, int PgIdx, DataStore.PenData Pen, byte[] _UpdatePage) : base(Limit)
        {
            m_PgIdx = PgIdx;
            m_Pg = DataStore.GlobalFunctions.Displays[PgIdx];
            m_Pen = Pen;
            pUpdatePage = _UpdatePage;
            Reset(0, true);
        }

        public void CheckChange()
        {
            if((m_Source != m_Pen.m_Source) || (m_Speed != m_Pg.m_Speed))
                Reset(RealtimePageCtrl.RtTrend.m_DataRng,true);
        }

        /// <summary>
        /// A slot with source 0 returns before the tag, speed or base buffer are touched, and it
        /// leaves the update flag alone.
        /// </summary>
        public void Reset(int reset, bool Update)
        {
            m_Source = m_Pen.m_Source;
            if (m_Source == 0) return;

            m_Tag = PR20_Global.TagCfg[m_Source - 1].m_Tag;
            m_Speed = m_Pg.m_Speed;

            base.Reset(reset);
            if(Update)
                 pUpdatePage[m_PgIdx] = 1;
        }

        /// <summary>
        /// Appends the tag's current value, skipping empty slots and calls where base.CheckCount
        /// returns false.
        /// </summary>
        public void AddData()
        {
            if (m_Source == 0) return;
            if(!base.CheckCount()) return;

            base.AddData(m_Tag.ValueDouble);
        }
    }

    public class AllTempData
    {
       public static byte[] m_UpdatePage = null;
       public static DataStore.DispData[] m_Pages = null;
        public static DataStore.PenData[] m_Pens = null;
        public static PRTempData[] m_RtData = null;
        public static int Limit = 1400;
        public static TimeSpan[] OldZms = null;
        public static object RtLock = new object();

        public static void Initial(DataStore.DispData[] Pgs, DataStore.PenData[] Pens)
        {
            m_Pages = Pgs;
            m_Pens = Pens;
            // Flat, m_nPen slots per page: slot i belongs to page i / m_nPen, so with 6 pens slot
            // 13 is on page 2.
            m_RtData = new PRTempData[PR20_Global.m_nPage * PR20_Global.m_nPen];
            m_UpdatePage = new byte[PR20_Global.m_nPage];
            OldZms = new TimeSpan[PR20_Global.m_nPage];

            int PgIdx = 0;
            for(int i=0;i<m_RtData.Length;i++)
            {
                PgIdx = i / PR20_Global.m_nPen;
                // Every slot gets the same m_UpdatePage array, so a reset in any slot flags its
                // page here.
                m_RtData[i] = new PRTempData(Limit, PgIdx, m_Pens[i],m_UpdatePage);
            }
        }

        public static void SetUpdatePage()
        {
            for (int i = 0; i < m_UpdatePage.Length; i++)
                m_UpdatePage[i] = 1;
        }

        public static void AddData()
        {
            lock (RtLock)
            {
                for (int i = 0; i < m_RtData.Length; i++)
                      m_RtData[i].AddData();
             }
        }

        public static void CheckChange()
        {
            lock (RtLock)
            {
                for (int i = 0; i < m_RtData.Length; i++)
                {
                    m_RtData[i].CheckChange();
                }
            }
        }

        /// <summary>
        /// Copies the page's slots that have a source into RtDatas from index 0, in slot order;
        /// entries after the last one copied are left as they were.
        /// </summary>
        public static void UpdatePageData(int PgIdx, ControlsLib.RTData[] RtDatas)
        {
            int PenIdx = PR20_Global.m_nPen * PgIdx;
            int iP = 0;
            for(int i=0;i<PR20_Global.m_nPen;i++)
            {
                if (m_RtData[PenIdx + i].m_Source > 0)
                {
                    RtDatas[iP] = m_RtData[PenIdx + i];
                    iP++;
                }
            }
        }

        /// <summary>
        /// Loop is the trend's point count. A PageSpeedTable span is turned into a per-point
        /// interval, so one hour over 600 points gives 6 s.
        /// </summary>
        public static void DecodePage(int PgIdx)
        {
            int Loop = RealtimePageCtrl.RtTrend.m_DataRng;
            DataStore.DispData Pg = DataStore.GlobalFunctions.Displays[PgIdx];
            TimeSpan Speed = RealtimePageCtrl.GetPageSpeed(Pg);
            if (Pg.m_Speed >= RealtimePageCtrl.DotSpeedTable.Length)
                Speed = new TimeSpan(Speed.Ticks / Loop);

            // Reloads when the page is flagged, when its interval changed since the last load, or
            // when the trend's first buffer holds fewer than Loop points.
            bool DoUpdate = (m_UpdatePage[PgIdx] == 1) || (OldZms[PgIdx] != Speed) ||
                (RealtimePageCtrl.RtTrend.m_DataRng>RealtimePageCtrl.RtTrend.m_RTData[0].GetDataCount()) ;

            if (DoUpdate)
            {
                OldZms[PgIdx] = Speed;
                string Temp = RealtimePageCtrl.m_TitleBar.StrSub;
                RealtimePageCtrl.m_TitleBar.ShowSubStatus("Loading Data....");
                DataStore.CPenData[] Datas = RealtimePageCtrl.GetPenDatas(PR_Control.TagDataStore, PgIdx);
                int StartPen = PR20_Global.m_nPen * PgIdx;

                lock (RtLock)
                {
                    for (int i = 0; i < PR20_Global.m_nPen; i++)
                    {
                        if (m_RtData[StartPen + i].m_Source > 0)
                        {
                            m_RtData[StartPen + i].m_ZoomTime = Speed;
                            m_RtData[StartPen + i].Reset(Loop,true);
                        }
                    }
                }

                DateTime UpdateTime = PR_Control.TagDataStore.FixPageData(Datas);
                // Start of the window is Loop intervals before the update time; 600 x 6 s puts it
                // one hour earlier.
                DateTime PgStart = new DateTime(UpdateTime.Ticks - Speed.Ticks * Loop);
                int TagNo = 0;
                // m_RtData is indexed by pen slot: each of this page's slots gets the data of the
                // tag it shows (the store's pens are indexed by tag, as in GetPenDatas).
                for (int i = 0; i < PR20_Global.m_nPen; i++)
                {
                    TagNo = m_RtData[StartPen + i].m_Source - 1;
                    if (TagNo >= 0 && TagNo < PR_Control.TagDataStore.m_Pens.Length)
                        PR_Control.TagDataStore.m_Pens[TagNo].Decode(PgStart, m_RtData[StartPen + i].m_Data, Loop, Speed.Ticks,false);
                }

                RealtimePageCtrl.m_TitleBar.ShowSubStatus(Temp);
            }

            UpdatePageData(PgIdx, RealtimePageCtrl.RtTrend.m_RTData);
            // The resets above set this page's flag; it is cleared only after the trend has been
            // bound to the new data.
            m_UpdatePage[PgIdx] = 0;
        }
    }

}
