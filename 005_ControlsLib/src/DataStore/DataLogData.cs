using System;

namespace DataStore
{
    /// <summary>
    /// How one tag is logged (GlobalFunctions.DataLogs). A struct, because 007 PR_Control grows
    /// DataLogs with Array.Resize and then sets the fields of the new elements in place.
    /// </summary>
    public struct DataLogData
    {
        public int m_Tag;
        public byte m_Trigger;
        public byte m_Method;
        public byte m_Speed;
        public double m_Tolerance;
    }
}
