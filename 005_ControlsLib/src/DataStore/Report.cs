using System;
using System.Runtime.InteropServices;

namespace DataStore
{
    /// <summary>
    /// One report row of Report.lst (007 ReportCtrl), written and read with Marshal; 64 bytes.
    /// m_Type 1 (channel) keeps max, min and average in m_Val, 2 and 3 (counter, totalizer) one
    /// value. A class, because ReportCtrl passes a TReportLst[] as object[].
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TReportLst
    {
        public byte m_Type;
        public byte m_Decimal;
        public short m_TagNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string m_Unit = "";
        public ulong m_ActiveTime;      //Unix time (seconds), 0 for a summary row
        public ulong m_RngCnt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] m_Val = new double[3];
    }

    /// <summary> Header of Report.lst, 12 bytes; records of ReportListSize bytes follow. </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct TReportHead
    {
        public uint Hash;
        public int Version;
        public int ReportListSize;
    }
}
