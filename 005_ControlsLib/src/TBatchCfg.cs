using System.Collections.Generic;

namespace ControlsLib
{
    /// <summary>
    /// A batch as AllBatchBox shows it: its name, lot number and run status.
    /// </summary>
    public class BatchData
    {
        public string m_Name = "";
        public ushort m_LotNum;
        /// <summary> 1 while the batch runs. </summary>
        public byte m_Status;
    }

    /// <summary>
    /// One tile of AllBatchBox: the batch and the tag indexes whose alarms flash the tile.
    /// </summary>
    public class TBatchCfg
    {
        public BatchData m_Batch = new BatchData();
        public List<int> m_SrcTagLst = new List<int>();
    }
}
