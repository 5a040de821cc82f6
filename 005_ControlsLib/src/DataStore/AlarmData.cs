using System;

namespace DataStore
{
    /// <summary>
    /// One alarm set point (GlobalFunctions.Alarms). m_Tag is the index in GlobalFunctions.Tags,
    /// negative for an unused alarm. EventStatus and AlarmStatus are run-time state.
    /// </summary>
    public class AlarmData
    {
        public int m_Tag;
        public int m_Type;
        public int m_Active;
        public int m_Process;
        public double m_SetpointValue;
        public double m_Hysteresis;
        public byte m_AlmSp1;
        public byte m_Job;
        public int m_Job1;
        public int m_Job1Parm1;
        public int m_Job2;
        public int m_Job2Parm1;
        public int m_Email;
        public int m_EmailGroup1;
        public int m_EmailGroup2;
        public byte EventStatus;
        public int AlarmStatus;
    }
}
