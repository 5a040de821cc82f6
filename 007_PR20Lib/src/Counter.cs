/*
 * Treats one channel tag as a counter by changing its ValueDouble. Reset, Preset, Inc and Dec act
 * only on tags whose m_ChType is 2 and do nothing for other types.
 */
using DataStore;

namespace PR20_Lib
{
    public class Counter
    {
        public Counter()
        {
        }
        /// <summary>
        /// This must run before any other call, because every method reads pCont. Binding also
        /// zeroes a type-2 tag.
        /// </summary>
        public void Init(TagData pCntCfg)
        {
            pCont = pCntCfg;
            Reset();
        }
        public void Reset()
        {
            if (pCont.m_ChType != 2) return;
            pCont.ValueDouble = 0;
        }
        public void Preset()
        {
            if (pCont.m_ChType != 2) return;
            pCont.ValueDouble = pCont.m_Preset;
        }
        public void Inc()
        {
            if (pCont.m_ChType != 2) return;
            pCont.ValueDouble += 1.0;
        }
        public void Dec()
        {
            if (pCont.m_ChType != 2) return;
            pCont.ValueDouble -= 1.0;
        }
        private TagData pCont = null;
    }
}
