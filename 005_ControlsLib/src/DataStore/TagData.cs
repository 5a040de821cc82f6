using System;

namespace DataStore
{
    /// <summary>
    /// One tag's configuration (GlobalFunctions.Tags) and, in ValueDouble/ValueString, its current
    /// value. m_Type 1 is a digital tag and 11 a string tag (see GetTagType). The channel pages also
    /// keep the filter's buffer and allowance, the holding time, the F0 reference temperature and
    /// z value, whether the scale accepts a value out of range, and a DI's frequency; an external
    /// tag the type of its Modbus register value (0 integer, 1 floating point).
    /// </summary>
    public class TagData
    {
        public string m_Name = "";
        /// <summary>
        /// The name shown for the tag (report list, All page, status box) and kept in
        /// TagAliasLst: the tag's name.
        /// </summary>
        public string m_Alias { get { return m_Name; } }
        public string m_Desc = "";
        public string m_Unit = "";
        public string m_MathExpr = "";
        public byte m_Type;
        public byte m_ChType;
        public byte m_ChNo;
        public byte m_FuncNo;
        public byte m_DataType;
        public byte m_Trigger;
        public byte m_Method;
        public byte m_Speed;
        public byte m_Decimal;
        public byte m_Status;
        public byte m_Reverse;
        public byte m_Source;
        public byte m_Action;
        public byte m_SclType;
        public byte m_ScaleIdx;
        public byte m_ScaleTableIdx;
        public byte m_ToleDecimal;
        public byte m_F0_Unit;
        public byte m_F0_Dt;
        public byte m_F0_T;
        public bool m_Active;
        public int m_Offset;
        public int m_Gain;
        public int m_GainDecimal;
        public int m_Filter;
        public int m_Scan;
        public int m_ScanRate;
        public ushort m_Period;
        public double m_RangeLow;
        public double m_RangeHigh;
        public double m_ScaleLow;
        public double m_ScaleHigh;
        public double m_Tolerance;
        public double m_Preset;
        public double m_LowCut;
        public double ValueDouble;
        public string ValueString = "";
        public int m_Buffer;
        public int m_HoldTime;
        public double m_Allowance;
        public double m_F0_Tr;
        public double m_F0_Z;
        public byte m_Accept;
        public int m_Frequency;
        public byte m_ModbusType;
    }
}
