using System;

namespace DataStore
{
    /// <summary>
    /// One profile segment (GlobalFunctions.Segments): the profile it belongs to (negative for
    /// none) and its position in that profile; its type and start condition, its job, how long it
    /// runs (h:m:s) or at which rate, the set point value it aims at and the PID group it uses;
    /// its hold-back (type, low and high band, the time it waits h:m:s and the action after that
    /// time).
    /// </summary>
    public class SegmentData
    {
        public int m_Index;
        public int m_Profile;
        public byte m_Type;
        public byte m_Condition;
        public int m_Job;
        public int m_JobParm1;
        public byte m_Hour;
        public byte m_Min;
        public byte m_Sec;
        public double m_Rate;
        public double m_Value;
        public int m_PID;
        public byte m_HoldBack;
        public double m_BandLow;
        public double m_BandHigh;
        public byte m_WaitHour;
        public byte m_WaitMin;
        public byte m_WaitSec;
        public byte m_Action;
    }
}
