using System;

namespace DataStore
{
    /// <summary>
    /// One pen of a display page (GlobalFunctions.Pens). m_Source is the tag channel number
    /// counted from 1; 0 is no pen.
    /// </summary>
    public class PenData
    {
        public short m_Source;
        public byte m_Color;
        public byte m_ColorR;
        public byte m_ColorG;
        public byte m_ColorB;
        public byte m_Width;
        public byte m_Decimal;
        public double m_RangeLo;
        public double m_RangeHi;
    }
}
