/*
 * Holds up to Limit doubles, m_Cnt of them filled, and copies the most recent into the end of a
 * caller's array.
 */
using System;

namespace ControlsLib
{
    public class SwapData
    {
        public Double[] m_Data = null;
        public int m_Cnt = 0;

        public SwapData(int Limit)
        {
            m_Data = new Double[Limit];
        }

        public void CopyData(Double[] Dest, int DataRng)
        {
            int SrcIndex = 0;
            int DstIndex = 0;
            int LengthToCopy = 0;

            // With DataRng 10 and m_Cnt 4, the 4 values land in Dest[6..9]; with m_Cnt 15,
            // m_Data[5..14] fills Dest[0..9].
            if (DataRng >= m_Cnt)
            {
                SrcIndex = 0;
                DstIndex = DataRng - m_Cnt;
                LengthToCopy = m_Cnt;
            }
            else
            {
                SrcIndex = m_Cnt - DataRng;
                DstIndex = 0;
                LengthToCopy = DataRng;
            }

            Array.Copy(m_Data, SrcIndex, Dest, DstIndex, LengthToCopy);
        }
    }
}
