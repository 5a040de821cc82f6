using System;
using DataStore;

namespace JerrysLib
{
    /// <summary>
    /// Minimum, maximum and average of one tag's value since the last Reset, for the MaxMinAve
    /// reports (ReportCtrl.LogOneReport) and the "Reset MinMaxAve" job.
    /// </summary>
    public class Calculator
    {
        private TagData pTag = null;
        private double m_Max = 0;
        private double m_Min = 0;
        private double m_Sum = 0;
        private ulong m_Cnt = 0;

        public Calculator()
        {
        }

        public void Init(PRTagCfg pTagCfg)
        {
            pTag = pTagCfg.m_Tag;
            Reset();
        }

        /// <summary>
        /// Takes in the tag's current value. Values of NULL_DATA or more are the no-data and error marks,
        /// so they are left out.
        /// </summary>
        public void Calculate()
        {
            double Val = pTag.ValueDouble;
            if (Val >= PR20_Lib.PR20_Global.NULL_DATA) return;
            if (m_Cnt == 0 || Val > m_Max) m_Max = Val;
            if (m_Cnt == 0 || Val < m_Min) m_Min = Val;
            m_Sum += Val;
            m_Cnt++;
        }

        public void Reset()
        {
            m_Max = 0; m_Min = 0; m_Sum = 0; m_Cnt = 0;
        }

        public double GetMaxVal()
        {
            return m_Max;
        }

        public double GetMinVal()
        {
            return m_Min;
        }

        /// <summary>
        /// 0 while no value has been taken in.
        /// </summary>
        public double GetAveVal()
        {
            if (m_Cnt == 0) return 0;
            return m_Sum / m_Cnt;
        }

        public ulong GetDataCnt()
        {
            return m_Cnt;
        }
    }
}
