using System;

namespace DataStore
{
    /// <summary>
    /// A channel: its tag and its alarms, five per channel (007 PR20_Global.ConstructTagCfg fills
    /// m_Alm from GlobalFunctions.Alarms in blocks of five).
    /// </summary>
    public class PRTagCfg
    {
        public TagData m_Tag = null;
        public AlarmData[] m_Alm = new AlarmData[5];
    }
}
