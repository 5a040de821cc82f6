using System;

namespace DataStore
{
    /// <summary>
    /// A conversion table of up to 64 points (PR20_Global.MAX_TRANSFORM): m_Count input values in
    /// m_In and their outputs in m_Out.
    /// </summary>
    public class TScaleTable
    {
        public int m_Count;
        public byte m_OutDec;
        public double[] m_In = new double[64];
        public double[] m_Out = new double[64];
        public byte[] m_CH = new byte[64];

        public TScaleTable()
        {
        }

        /// <summary>
        /// The arrays are copied, so editing the copy leaves Src unchanged.
        /// </summary>
        public TScaleTable(TScaleTable Src)
        {
            m_Count = Src.m_Count;
            m_OutDec = Src.m_OutDec;
            m_In = (double[])Src.m_In.Clone();
            m_Out = (double[])Src.m_Out.Clone();
            m_CH = (byte[])Src.m_CH.Clone();
        }

        /// <summary>
        /// Same points and output decimals (PR20_Config.SetTableData tells an edit by this).
        /// </summary>
        public bool Equals(TScaleTable Other)
        {
            if (Other == null || m_Count != Other.m_Count || m_OutDec != Other.m_OutDec) return false;
            for (int i = 0; i < m_Count; i++)
                if (m_In[i] != Other.m_In[i] || m_Out[i] != Other.m_Out[i] || m_CH[i] != Other.m_CH[i]) return false;
            return true;
        }
    }
}
