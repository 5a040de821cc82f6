using System;
using System.Runtime.InteropServices;

namespace DataStore
{
    /// <summary>
    /// One record of the alarm list file (Alarm.lst): a 20-byte TAlmHead, then records of
    /// AlmListSize bytes read with Marshal.PtrToStructure (005 HistoricalAlarmBox). The fields are
    /// those of FuncFactory.DemoFunc.TAlmList, in the same order, so both read the same file; with
    /// these string sizes a record is 304 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TAlmList
    {
        public byte m_Ack;
        public byte m_Acked;
        public ulong m_ActTime;         //Unix time (seconds)
        public ulong m_ClrTime;
        public ulong m_DataCnt;
        public byte m_Decimal;
        public sbyte m_Group;
        public short m_LotNo;
        public byte m_Mode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_Msg = "";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string m_Name = "";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string m_Rez = "";
        public short m_Source;
        public byte m_SrcMode;
        public byte m_Type;             //index of AlarmFunctions.AlmTypes, 0 = none
        public double m_Value;
        public double m_Value1;
        public double m_Value2;
        public byte Status;
    }

    /// <summary>
    /// Header of the alarm list file, 20 bytes in this order. A struct: HistoricalAlarmBox sets
    /// the fields of its AlmHead field without creating it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct TAlmHead
    {
        public uint Hash;
        public ushort Ver;
        public ushort AlmListSize;
        public uint NewAlmListCount;
        public uint AlmStartIdx;
        public uint AlmListLimit;
    }

    public static class AlarmFunctions
    {
        /// <summary> The event types of the PR20 alarm set points (007 Cfg_Base.EvntTypeTable). </summary>
        public static string[] AlmTypes = { "No", "H", "L", "HH", "LL", "Dev+", "Dev-", "Error" };

        public static string GetAlarmType(TAlmList Alarm)
        {
            if (Alarm.m_Type < AlmTypes.Length)
                return AlmTypes[Alarm.m_Type];
            return Alarm.m_Type.ToString();
        }
    }
}
