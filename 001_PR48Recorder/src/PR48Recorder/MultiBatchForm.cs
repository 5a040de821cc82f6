using System;

namespace PR48Recorder
{
    /// <summary>
    /// The display page with batch runtime 2 or more: the same display settings as DisplayForm,
    /// one tab per display of RecorderGlobal.m_DisCfg, the page shown kept in m_MultiBatchPageIdx.
    /// </summary>
    public class MultiBatchForm : DisplayForm
    {
        protected override int PageIdx
        {
            get { return RecorderGlobal.m_MultiBatchPageIdx; }
            set { RecorderGlobal.m_MultiBatchPageIdx = value; }
        }
    }
}
