/*
 * Accumulates a source tag's value into a totalizer tag. Each DoTolz call, while the totalizer's
 * action is on, adds the source value divided by the period, and the total restarts from zero when
 * the configured source or period changes. Enable, Disable, Preset and Reset act only on tags
 * whose channel type is Totalizer.
 */
using System;

namespace PR20_Lib
{
    public class Totalizer
    {
        private int m_Source;
        private UInt32 m_Period;
        private DataStore.TagData pTolz = null;
        private DataStore.TagData pSrcTag = null;

        public Totalizer()
        {
        }

        public void Init(DataStore.TagData pTolzCfg)
        {
            pTolz = pTolzCfg;
            m_Source = pTolz.m_Source;
            // m_Source is used directly as a zero-based TagCfg index.
            pSrcTag = PR20_Global.TagCfg[m_Source].m_Tag;
            m_Period = pTolz.m_Period;
        }

        public void Enable()
        {
            if (pTolz.m_ChType != (int)DataStore.Tag_ChType.Totalizer) return;
            pTolz.m_Action = 1;
        }

        public void Disable()
        {
            if (pTolz.m_ChType != (int)DataStore.Tag_ChType.Totalizer) return;
            pTolz.m_Action = 0;
        }

        public void Preset()
        {
            if (pTolz.m_ChType != (int)DataStore.Tag_ChType.Totalizer) return;
            pTolz.ValueDouble = pTolz.m_Preset;
        }

        public void Reset()
        {
            if (pTolz.m_ChType != (int)DataStore.Tag_ChType.Totalizer) return;
            pTolz.ValueDouble = 0;
        }

        public void DoTolz()
        {
            if (pTolz.m_Action == 0)
            {
                return;
            }
            // A changed source or period re-reads the configuration and restarts the total at 0.
            if (m_Source != pTolz.m_Source || m_Period != pTolz.m_Period)
            {
                Init(pTolz);
                Reset();
            }

            if (pSrcTag.ValueDouble >= 1.0E+14) return;
            if (pSrcTag.ValueDouble <= pTolz.m_LowCut) return;

            // Example: a source value of 120 with period 3600 adds about 0.0333 per call; source
            // values of 1e14 or more, or at or below the low cut, add nothing.
            pTolz.ValueDouble += pSrcTag.ValueDouble / m_Period;
        }
    }
}
