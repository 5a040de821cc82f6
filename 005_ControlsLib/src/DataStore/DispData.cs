using System;

namespace DataStore
{
    /// <summary>
    /// One display page (GlobalFunctions.Displays). The status bars hold one entry per pen of the
    /// page, 10 being the most pens a page has (model 48). m_Name, m_Print and m_TrendScale are
    /// the page name, print and trend graph scale settings of 001's display page (0 disabled, 1
    /// enabled).
    /// </summary>
    public class DispData
    {
        public string m_Name = "";
        public byte m_Mode;
        public byte m_Speed;
        public byte m_direction;
        public byte m_Color;
        public byte m_ColorR;
        public byte m_ColorG;
        public byte m_ColorB;
        public byte m_Status;
        public byte[] m_StatusBar1 = new byte[10];
        public byte[] m_StatusBar2 = new byte[10];
        public byte m_Print;
        public byte m_TrendScale;
    }
}
