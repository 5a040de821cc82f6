using System;

namespace DataStore
{
    /// <summary>
    /// One timer (GlobalFunctions.Schedulers) and the two jobs it runs.
    /// </summary>
    public class ScheduleData
    {
        public byte m_Type;
        public byte m_Action;
        public byte m_Day;
        public byte m_Hour;
        public byte m_Min;
        public byte m_Sec;
        public int m_Job1;
        public int m_Job1Parm1;
        public int m_Job2;
        public int m_Job2Parm1;
    }
}
