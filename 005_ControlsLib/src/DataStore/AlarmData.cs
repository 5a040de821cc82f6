using System;

namespace DataStore
{
    /// <summary>
    /// One alarm set point (GlobalFunctions.Alarms). m_Tag is the index in GlobalFunctions.Tags,
    /// negative for an unused alarm. EventStatus and AlarmStatus are run-time state. m_Msg is the
    /// event's message text (what the alarm list records as m_Msg); m_Start is its start condition
    /// and m_Hold, m_HoldMin, m_HoldSec its holding time (on/off, minutes, seconds).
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
        public string m_Msg = "";
        public byte m_Start;
        public byte m_Hold;
        public byte m_HoldMin;
        public byte m_HoldSec;
    }
}
