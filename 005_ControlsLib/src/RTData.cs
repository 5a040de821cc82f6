using System;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Ring buffer of up to Limit trend samples for one pen. In scrolling mode the oldest sample is
    /// overwritten once the buffer is full. In fixed-window mode the buffer is cleared each time
    /// the window range fills.
    /// </summary>
    public class RTData
    {
        private double NULL_DATA = DataStore.GlobalFunctions.NULL_DATA;

        public double[] m_Data;
        private int m_Limit;
        private int m_Count;
        private int m_Index;
        private int m_StartIdx;
        private long m_RTCnt = 0;

        public int m_NewCnt;                            //新増分
        public TimeSpan m_ZoomTime = new TimeSpan(10000000); //1秒

        /// <summary>
        /// true scrolls; false keeps a fixed window that restarts from the left edge.
        /// </summary>
        private bool m_Rotate = true;                  //右端定常表示
        public int m_PenIdx;

        private bool m_ResetST = true;                 //リセット通知（右端定常用）
        private int m_CircularRng = 0;                 //右端定常範囲
        private int m_CircularDataCnt = 0;             //右端定常での全データ数

        public DateTime m_StartTime = new DateTime(0);
        public DateTime m_OldStartTime = new DateTime(0);   //前回、更新時、開始時刻保存
        public DateTime m_EndTime = new DateTime(0);        //右端定常で終了時刻保存

        private double[] dbTmp = null;

        public static ControlsLib.SwapData[] SwapData = null;

        public byte m_HasNew = 0;              //新しいデータ(cmPager)
        public RTData(int Limit) : this(Limit, 0, false)
        {
        }
        public RTData(int Limit, int PenIdx, bool circular)
        {
            m_Limit = Limit;
            m_PenIdx = PenIdx;
            m_Data = new double[m_Limit];
            m_Rotate = !circular;
           
            // m_CircularRng is still 0 here, so m_EndTime equals m_StartTime until SetCircular is
            // called and the next reset runs.
            Reset();
        }
        public void SetCircular(bool flg, int value)
        {
            m_Rotate = !flg;
            m_CircularRng = value;
        }
        /// <summary>
        /// m_CircularRng must be nonzero (set through SetCircular), since integer modulo by zero
        /// throws.
        /// </summary>
        public int GetCircularDataCnt()
        {
            return m_CircularDataCnt % m_CircularRng;
        }
        public void Reset()
        {
            Reset(0);  //リセット
        }

        public void Reset(int Cnt)
        {
            // Snapshots the current samples, oldest first, into this pen's swap buffer before they
            // are cleared. This needs m_Count still at its old value. SwapData must have an entry
            // at m_PenIdx.
            if (SwapData != null) {
                Array.Clear(SwapData[m_PenIdx].m_Data, 0, SwapData[m_PenIdx].m_Data.Length);
                GetNewPeriod(SwapData[m_PenIdx].m_Data, m_Count, true);
                SwapData[m_PenIdx].m_Cnt = m_Count;
                Array.Clear(m_Data, 0, m_Data.Length);
            }
            Array.Clear(m_Data, 0, m_Limit);
            m_Count = Cnt;                 //現在格納データ数
            m_Index = 0;
            m_StartIdx = 0;

            m_NewCnt = 0;                  //新規データ数リセット
            m_RTCnt = 0;

            m_CircularDataCnt = Cnt;       //右端定常対策
            // The start time moves only at construction or after a window overflow, so plain
            // resets keep the window's time origin. With a 1 s zoom, Cnt 5 puts the start 5 s
            // before now.
            if (m_ResetST) {
                m_ResetST = false;
                m_StartTime = System.DateTime.Now.Subtract(new TimeSpan(m_ZoomTime.Ticks * Cnt));
            }
            // Window end = start + range samples at one zoom step each.
            m_EndTime = m_StartTime.Add(new TimeSpan(m_ZoomTime.Ticks * m_CircularRng));
        }

        /// <summary>投入データ数を返す</summary>
        public int GetDataCount()
        {
            return m_Count;
        }
        /// <summary>周期の左端時刻を返す</summary>
        public DateTime GetCycleST()
        {
            return System.DateTime.Now.Subtract(new TimeSpan(m_Count * m_ZoomTime.Ticks));
        }

        /// <summary>周期を越えたらリセット</summary>
        public bool CheckCount()
        {
            // Adds one step per call and carries the remainder. With a 100 ms step and a 1 s zoom
            // it returns true on every tenth call without drift.
            m_RTCnt += DataStore.GlobalFunctions.m_100ms.Ticks;

            if (m_RTCnt < m_ZoomTime.Ticks) return false;

            m_RTCnt -= m_ZoomTime.Ticks;

            return true;
        }

        /// <summary>新データ有無を返し、フラグをクリアする</summary>
        public bool HasNewData()
        {
            if (m_HasNew == 1) {
                m_HasNew = 0;
                return true;
            }
            else return false;
        }

        public void AddData(double Value)
        {
            // Fixed window: once range samples are held, clear the buffer and restart the window
            // with a new start time.
            if (!m_Rotate) {                //右端定常
                if (m_Count >= m_CircularRng) {
                    m_ResetST = true;
                    Reset();
                }
            }
            // When full, overwrite the oldest slot and advance the start, so logical order stays
            // oldest-first from m_StartIdx.
            if (m_Count >= m_Limit) {       //回転モードに入る
                m_Index = m_StartIdx;          //挿入点
                m_StartIdx++;
                if (m_StartIdx >= m_Limit) m_StartIdx = 0;
            }
            else m_Index = m_Count;
            m_Data[m_Index] = Value;       //データ格納
            if (m_Count < m_Limit) m_Count++;   //増設
            m_NewCnt++;
            m_CircularDataCnt++;
        }

        /// <summary>
        /// Copies Range samples into DataBuf, which must hold at least Range slots. With RightEnd
        /// the newest samples end at the right, oldest first, padded with NULL_DATA on the left.
        /// Range 5 with 3 samples gives N, N, s0, s1, s2. Otherwise slots are copied in storage
        /// order, which is no longer time order after wrap. Also clears the new-sample count.
        /// </summary>
        public void GetNewPeriod(double[] DataBuf, int Range, bool RightEnd){
            int i;
            
            int tcnt = m_Count;
            for (i = 0; i < Range; i++) {
                if (RightEnd) {
                    if (Range <= tcnt) {
                        int j = GetOrderIndex(tcnt - Range + i);
                        DataBuf[i] = m_Data[j];
                    }
                    else {        //branch start-abnormal
                        if (i < Range - tcnt)
                            DataBuf[i] = NULL_DATA;
                        if (i < tcnt) {
                            int j = GetOrderIndex(i);
                            DataBuf[Range - tcnt + i] = m_Data[j];
                        }
                    }
                }
                else {
                    if (i < tcnt) DataBuf[i] = m_Data[i];
                    else DataBuf[i] = NULL_DATA;
                }
            }
            m_NewCnt = 0;                 //新規データ数リセット
        }

        /// <summary>
        /// Maps a logical position (0 = oldest) to its slot; valid for 0 to m_Limit-1. Limit 10,
        /// start 7, position 5 gives slot 2.
        /// </summary>
        private int GetOrderIndex(int index)
        {
            index = m_StartIdx + index;
            if (index >= m_Limit) index -= m_Limit;
            return index;
        }

    }
}
