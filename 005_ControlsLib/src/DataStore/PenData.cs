using System;

namespace DataStore
{
    /// <summary>
    /// One pen of a display page (GlobalFunctions.Pens). m_Source is the channel's position in
    /// the AI and Math channels (007 PR20_Global.TagCfg, 001 RecorderGlobal.m_TagCfg) counted
    /// from 1; 0 is no pen. m_RefPoint holds the pen's three reference points and
    /// m_TrendScale whether its scale shows on the trend graph (0 no, 1 yes), as 001's display page
    /// edits them.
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
        public double[] m_RefPoint = new double[3];
        public byte m_TrendScale;
    }
}
