/*
 * Smooths a tag's value with a moving average over m_Filter×10 samples and writes the result back
 * into the tag's ValueDouble. Init binds the tag and must be called before DoSMA, which reads
 * pTag.
 */
using ControlsLib;
using DataStore;

namespace PR20_Lib
{
    public class Filter
    {
        const int MAX_SMA_LEN = 16;
        /// <summary>
        /// The buffer holds 160 samples, which covers filter settings up to 16.
        /// </summary>
        double[] m_ValBuf = new double[MAX_SMA_LEN * 10];
        bool m_Start;
        double m_Sum;			// SUM = x0 + x1 + ... + x(n-1)
        double m_Old;			// x(k-N)
        int m_Idx;
        int m_Filter;
        int m_Count;
        TagData pTag=null;

        public Filter()
        {

        }
        // Tag参数
        public void Init(TagData pTagCfg)
        {
            pTag = pTagCfg;
            Reset();
        }
        private void Reset()
        {
            if (pTag == null) return;

            m_Filter = pTag.m_Filter;
            m_Count = m_Filter * 10;
            m_Start = false;
            m_Sum = 0;
            m_Old = 0;
            m_Idx = 0;
        }
        // 简单的用平均值滤波器对输入数据进行滤波
        public void DoSMA()
        {
            // A changed filter setting, or a value equal to 1.7e+308, restarts the average from an
            // empty buffer.
            if ((m_Filter != pTag.m_Filter) || (pTag.ValueDouble == 1.7e+308))
                Reset();

            if (m_Filter == 0) return;	// 不作滤波处理
            if (m_Start)					// 初始化完毕 
                m_Old = m_ValBuf[m_Idx];		// 最后移走的那个数 x(k-N)，将要被覆盖

            m_ValBuf[m_Idx] = pTag.ValueDouble;	// x(k) 保存最新采样的那个数 
            m_Sum += pTag.ValueDouble;				// SUM = SUM - x(k-N) + x(k)

            m_Idx++;
            if (m_Idx >= m_Count) // 增加下一个数
            {
                m_Start = true;
                m_Idx = 0;
            }

            double Result = 0;
            // Until the buffer first fills, the result averages the samples seen so far; with N =
            // 10, three samples give sum/3. After that, the oldest sample is subtracted once the
            // newest has been added.
            if (!m_Start)
            {
                Result = m_Sum / m_Idx;
            }
            else
            {
                m_Sum -= m_Old;
                Result = m_Sum / m_Count;		// 结果 y(k) = SUM / N
            }
            pTag.ValueDouble = Result;				// 滤波后的数字

        }
    }
}
