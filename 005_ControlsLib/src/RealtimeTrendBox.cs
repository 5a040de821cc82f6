using System;
using System.Collections.Generic;

namespace ControlsLib
{
    /// <summary>
    /// Realtime trend: each pen samples its tag into its RTData ring buffer (GetTempData, called
    /// every 100 ms by the host through GlobalFunctions.GetRealtimeTempData), and TrendBase
    /// paints the buffers under RTLock.
    /// </summary>
    public class RealtimeTrendBox : TrendBase
    {
        public RealtimeTrendBox()
        {
            m_RealTime = true;
            RTLock = new object();
            SetDotTime();
            GlobalFunctions.RTs.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                GlobalFunctions.RTs.Remove(this);
            base.Dispose(disposing);
        }

        public List<MyPen> Pens
        {
            get { return _RTPens; }
        }

        /// <summary>
        /// Time per dot in PerDot mode, time per page in PerPage mode.
        /// </summary>
        public TimeSpan Zoom
        {
            get { return m_Speed; }
            set { m_Speed = value; SetDotTime(); }
        }

        public ZoomModes ZoomMode
        {
            get { return _ZoomMode; }
            set { _ZoomMode = value; SetDotTime(); }
        }

        public override void PropertiesInited()
        {
            base.PropertiesInited();
            SetDotTime();
        }

        /// <summary>
        /// m_Zoom and the sampling step of every pen become the time of one dot: the zoom itself
        /// per dot, or the page span over the dots of the page.
        /// </summary>
        private void SetDotTime()
        {
            if (_ZoomMode == ZoomModes.PerPage && m_DataRng > 0)
                m_Zoom = new TimeSpan(m_Speed.Ticks / m_DataRng);
            else
                m_Zoom = m_Speed;
            for (int i = 0; i < m_MaxPens; i++)
                m_RTData[i].m_ZoomTime = m_Zoom;
            SetZoomStr(m_Speed);
        }

        public override void GetTagSourceLst()
        {
            for (int i = 0; i < Pens.Count; i++)
            {
                if (Pens[i].TagBinding != "")
                    TagSrcList.Add(new BindData(Pens[i].TagBinding));
            }
            TagSrcList.Add(new BindData(_TagBinding.TagBinding));
        }

        /// <summary>
        /// One 100 ms step: a pen whose dot time is complete takes the current value of its tag.
        /// </summary>
        public void GetTempData()
        {
            lock (RTLock)
            {
                for (int i = 0; i < Pens.Count && i < m_MaxPens; i++)
                {
                    if (Pens[i].TagBinding == "" || !m_RTData[i].CheckCount())
                        continue;
                    int Idx = GlobalFunctions.GetTagIndex(Pens[i].TagBinding);
                    m_RTData[i].AddData(Idx >= 0 ? DataStore.GlobalFunctions.Tags[Idx].ValueDouble : DataStore.GlobalFunctions.NULL_DATA);
                }
            }
        }

        public void ClearTempData()
        {
            lock (RTLock)
            {
                for (int i = 0; i < m_MaxPens; i++)
                    m_RTData[i].Reset();
            }
        }
    }
}
