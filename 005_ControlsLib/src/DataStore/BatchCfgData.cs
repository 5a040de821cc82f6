using System;

namespace DataStore
{
    /// <summary>
    /// One batch (GlobalFunctions.Batches), the fields 001's batch page edits (audit group 9):
    /// the recorder's TBatchCfg name, auto increment, lot number and three comment lines, its two
    /// jobs (S_PR_EventAlarmJob_2 is job 1, S_PR_EventAlarmJob_3 job 2) with their parameters, and
    /// the type (0 disabled, 1 enabled).
    /// </summary>
    public class BatchCfgData
    {
        public string m_Name = "";
        public ushort m_LotNum;
        public byte m_AutoInc;
        public string[] m_Comment = new string[] { "", "", "" };
        public int m_Job1;
        public int m_Job1Parm1;
        public int m_Job2;
        public int m_Job2Parm1;
        public byte m_Type;
    }
}
