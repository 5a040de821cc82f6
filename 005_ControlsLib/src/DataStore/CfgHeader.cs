using System;

namespace DataStore
{
    /// <summary>
    /// Header of the panel configuration (GlobalFunctions.Header): the firmware version that
    /// wrote it and the number of entries in Alarms, Users and DataLogs.
    /// </summary>
    public class CfgHeader
    {
        public int Version;
        public int AlarmDataCnt;
        public int SecurityDataCnt;
        public int DataLogDataCnt;
    }

    /// <summary>
    /// Header of the tag configuration (GlobalFunctions.TagHeader): the user tags at the end of
    /// Tags, after the system tags.
    /// </summary>
    public class TagCfgHeader
    {
        public int UserTagCnt;
    }
}
