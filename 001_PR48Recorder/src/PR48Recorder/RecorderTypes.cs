using System;
using System.Collections.Generic;
using DataStore;

namespace PR48Recorder
{
    /// <summary>
    /// A channel of the configuration pages (RecorderGlobal.m_TagCfg, m_DICfg, m_ExtTagCfg,
    /// m_ControllerTagCfg): its tag, the tag's index in GlobalFunctions.Tags and the alarms that
    /// ConstructTagCfg finds for it (at most 6). It is not DataStore.PRTagCfg, whose alarms are a
    /// fixed array of five.
    /// </summary>
    public class PRTagCfg
    {
        public TagData m_Tag = null;
        public int m_TagIdx;
        public List<AlarmData> m_Alm = new List<AlarmData>();
    }

    /// <summary>
    /// A display page (RecorderGlobal.m_DisCfg): its pens, taken in order from
    /// GlobalFunctions.Pens, and its settings from GlobalFunctions.Displays. m_Pen is sized from
    /// m_PR30_MAXPAGEPEN when the page is created, so that count must be set first.
    /// </summary>
    public class TDisCfg
    {
        public PenData[] m_Pen = new PenData[RecorderGlobal.m_PR30_MAXPAGEPEN];
        public DispData m_DispData = null;
    }

    /// <summary>
    /// A profile (RecorderGlobal.m_ProCfg): the entry of GlobalFunctions.Profiles, its segments
    /// sorted by m_Index, and in m_SegIdx each segment's index in GlobalFunctions.Segments.
    /// </summary>
    public class TProCfg
    {
        public ProfileCfg m_Profile = null;
        public List<SegmentData> m_Segments = new List<SegmentData>();
        public List<int> m_SegIdx = new List<int>();
    }

    /// <summary>
    /// The security levels the instrument asks for each function (RecorderGlobal.m_SecurityLevels),
    /// copied from TInstrumentCfg.m_SecurityLevels by ConstructTagCfg.
    /// </summary>
    public class TSecurityLevels
    {
        public byte m_LoginFromPC;
        public byte m_Dump;
        public byte m_Clear;
        public byte m_Operate;
        public byte m_Config;
        public byte m_Stop;
        public byte m_Shutdown;
    }
}
