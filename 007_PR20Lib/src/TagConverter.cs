/*
 * Converts a tag's value in place through the tag's scale table. Inputs outside the table's input
 * range become 1.7e+308, a two-point table is interpolated on a straight line, and longer tables
 * use a quadratic through three points around the segment holding the input. For scale type 1 the
 * output points come from the table; otherwise they are read live from other tags. Between calls,
 * the last segment and its lower input and width let the next call step from that segment instead
 * of searching again. The last input and output are kept as a cache for fixed tables. Init must be
 * called before DoConvert.
 */
using DataStore;

namespace PR20_Lib
{
    public class TagConverter
    {
        private PRTagCfg[] pTags = null;
        private TagData TagCfg = null;
        private TScaleTable m_Scales = null;

        private int m_TagNo;
        /// <summary>
        /// m_Idx is the segment found for the last input (-1 until the first search); m_Old is the
        /// segment whose points are loaded in x0..y2.
        /// </summary>
        private int m_Idx;
        private int m_Old;
        private int m_Cnt;
        /// <summary>
        /// m_TabVal and m_Ref are the lower input and the width of the current segment, used to
        /// judge how far the next input moved.
        /// </summary>
        private double m_TabVal;
        private double m_Ref;
        private double m_Devi;
        private double m_LastIV;
        private double m_LastOV;

        private double x0;
        private double x1;
        private double x2;

        private double y0;
        private double y1;
        private double y2;

        private double[] pInVals;
        private double[] pOVals;
        private byte[] pOChs;
        private bool m_Up;

        public TagConverter()
        {
            m_Up = true;
            m_Idx = -1;
            m_Old = -1;
            m_TabVal = 0;
            m_Devi = 0;
            m_Ref = 0;
            m_LastIV = 0;
            m_LastOV = 0;
        }

        /// <summary>
        /// Binds to the tag's config, to its scale table's input, output and channel arrays, and to
        /// the whole tag list.
        /// </summary>
        public void Init(int TagIdx)
        {
            m_TagNo = TagIdx;
            TagCfg = PR20_Global.TagCfg[TagIdx].m_Tag;
            m_Scales = DataStore.GlobalFunctions.Scales[(int)TagCfg.m_ScaleTableIdx];
            
            pInVals = m_Scales.m_In;
            pOVals = m_Scales.m_Out;
            pOChs = m_Scales.m_CH;
            pTags = PR20_Global.TagCfg;
        }

        public void DoConvert()
        {
            // Only channel type 1 with a non-empty table is converted; any other tag keeps its
            // value.
            if (TagCfg.m_ChType != 1 || m_Scales.m_Count==0) return;

            double InV = TagCfg.ValueDouble;

            m_Cnt = m_Scales.m_Count;

            // Inputs below the first or above the last table entry are marked with 1.7e+308; with
            // table inputs 0, 10 and 20, an input of 21 gets this mark.
            if (InV < pInVals[0])
            {
                TagCfg.ValueDouble = 1.7e+308;
                return;
            }

            if (InV > pInVals[m_Cnt - 1])
            {
                TagCfg.ValueDouble = 1.7e+308;
                return;
            }

            // With two points the result is a straight line: (0,0) and (10,100) map 2.5 to 25.
            if (m_Cnt == 2)
            {
                x0 = pInVals[0];
                x1 = pInVals[1];

                if (TagCfg.m_SclType == 1)
                {
                    y0 = pOVals[0];
                    y1 = pOVals[1];
                }
                else
                {
                    // For scale types other than 1, the output points are read live from other
                    // tags, offset by m_nAI (math channel i is TagCfg[m_nAI + i]), so they can change between calls.
                    y0 = pTags[pOChs[0] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                    y1 = pTags[pOChs[1] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                }

                TagCfg.ValueDouble = L_Func(InV);
              
                return;
            }

            if (m_Idx >= 0)
            {
                if (TagCfg.m_SclType == 1)
                {
                    // The last result is reused only for fixed tables, because live tag outputs
                    // can change even when the input does not.
                    if (InV == m_LastIV)
                    {
                        TagCfg.ValueDouble = m_LastOV;
                        return;
                    }
                }

                m_LastIV = InV;

                // The distance from the segment's lower input decides the search direction; an
                // equal value counts as down.
                m_Devi = InV - m_TabVal;
                m_Up = true;
                if (m_Devi <= 0)
                {
                    m_Up = false;
                    m_Devi *= -1;
                }

                // A jump of more than two segment widths triggers a full search; otherwise the
                // index is stepped. With lower input 10, width 10 and input 35, the distance 25 is
                // over 20, so a search is done.
                if (m_Devi > 2 * m_Ref)
                    m_Idx = SearchIdx(InV, pInVals);
                else
                    m_Idx = TrackIdx(InV, m_Idx, m_Up);
            }
            else
                m_Idx = SearchIdx(InV, pInVals);

            // Points are reloaded when the segment changed, and on every call for scale type 2.
            if (m_Idx != m_Old || TagCfg.m_SclType == 2)
            {
                // Index i means the input lies above entry i-1 and up to entry i. Three points are
                // taken so the curve has a neighbour on each side where possible; at the ends the
                // first three or the last three points are used.
                if (m_Idx == 0)
                {
                    x0 = pInVals[m_Idx];
                    x1 = pInVals[m_Idx + 1];
                    x2 = pInVals[m_Idx + 2];

                    if (TagCfg.m_SclType == 1)
                    {
                        y0 = pOVals[m_Idx];
                        y1 = pOVals[m_Idx + 1];
                        y2 = pOVals[m_Idx + 2];
                    }
                    else
                    {
                        y0 = pTags[pOChs[m_Idx] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                        y1 = pTags[pOChs[m_Idx + 1] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                        y2 = pTags[pOChs[m_Idx + 2] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                    }

                    m_TabVal = pInVals[m_Idx];
                    m_Ref = pInVals[m_Idx + 1] - pInVals[m_Idx];
                }
                else
                {
                    if (m_Idx > 0 && m_Idx < m_Cnt - 1)
                    {
                        x0 = pInVals[m_Idx - 1];
                        x1 = pInVals[m_Idx];
                        x2 = pInVals[m_Idx + 1];

                        if (TagCfg.m_SclType == 1)
                        {
                            y0 = pOVals[m_Idx - 1];
                            y1 = pOVals[m_Idx];
                            y2 = pOVals[m_Idx + 1];
                        }
                        else
                        {
                            y0 = pTags[pOChs[m_Idx - 1] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                            y1 = pTags[pOChs[m_Idx] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                            y2 = pTags[pOChs[m_Idx + 1] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                        }
                    }
                    else if (m_Idx == m_Cnt - 1)
                    {
                        x0 = pInVals[m_Idx - 2];
                        x1 = pInVals[m_Idx - 1];
                        x2 = pInVals[m_Idx];

                        if (TagCfg.m_SclType == 1)
                        {
                            y0 = pOVals[m_Idx - 2];
                            y1 = pOVals[m_Idx - 1];
                            y2 = pOVals[m_Idx];
                        }
                        else
                        {
                            y0 = pTags[pOChs[m_Idx - 2] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                            y1 = pTags[pOChs[m_Idx - 1] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                            y2 = pTags[pOChs[m_Idx] + PR20_Global.m_nAI].m_Tag.ValueDouble;
                        }

                    }

                    // Example: inputs 0, 10 and 25 with index 2 give a lower input of 10 and a
                    // width of 15.
                    m_TabVal = pInVals[m_Idx - 1];
                    m_Ref = pInVals[m_Idx] - pInVals[m_Idx - 1];
                }

                // Kept positive because m_Devi is compared with it as a distance.
                if (m_Ref < 0)
                    m_Ref *= -1;

                m_Old = m_Idx;
            }

            m_LastIV = InV;
            m_LastOV = NL_Func(InV);

            TagCfg.ValueDouble = m_LastOV;
        }

        /// <summary>
        /// Steps one entry at a time in the given direction until the input equals entry Idx or
        /// lies strictly between entries Idx-1 and Idx.
        /// </summary>
        private int TrackIdx(double InV, int Idx, bool Up)
        {
            bool OK = false;

            while (!OK)
            {
                if (InV == pInVals[Idx] || (Idx > 0 && (InV > pInVals[Idx - 1] && InV < pInVals[Idx])))
                    OK = true;
                else
                {
                    if (Up)
                        Idx += 1;
                    else
                        Idx -= 1;
                }
            }

            return Idx;
        }

        /// <summary>
        /// Bisects between Head and Tail, starting at the middle index rounded up. With inputs 0,
        /// 10, 20, 30, 40 and 35, Idx goes 2, then 3, then 4, where 30 &lt; 35 &lt; 40 ends the
        /// search.
        /// </summary>
        private int SearchIdx(double InV, double[] pValues)
        {
            bool flg = false;
            int Idx;
            int Head = 0;
            int Tail = m_Cnt - 1;
            int Cnt;

            Idx = Tail / 2 + Tail % 2;

            while (!flg)
            {
                if (InV == pValues[Idx] || (InV > pValues[Idx - 1] && InV < pValues[Idx]))
                {
                    flg = true;
                }
                else if (InV > pValues[Idx])
                {
                    Head = Idx;
                    Cnt = Tail - Head;
                    Idx += Cnt / 2 + Cnt % 2;
                }
                else if (InV < pValues[Idx])
                {
                    Tail = Idx;
                    Idx = (Idx - Head) / 2;
                }
            }

            return Idx;
        }

        /// <summary>
        /// Quadratic through the three loaded points; with (0,0), (10,100) and (20,400), x = 5
        /// gives 75 - 50 = 25.
        /// </summary>
        double NL_Func(double x)
        {
            double y;
            y = y0 * ((x - x1) * (x - x2)) / ((x0 - x1) * (x0 - x2)) +
                y1 * ((x - x0) * (x - x2)) / ((x1 - x0) * (x1 - x2)) +
                y2 * ((x - x0) * (x - x1)) / ((x2 - x0) * (x2 - x1));

            return y;
        }

        /// <summary>
        /// A straight line through the first two loaded points only.
        /// </summary>
        double L_Func(double x)
        {
            double y;
            y = (x - x0) * (y1 - y0) / (x1 - x0) + y0;

            return y;
        }
    }
}
