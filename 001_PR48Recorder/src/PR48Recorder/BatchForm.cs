using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The batch page: one tab per batch of GlobalFunctions.Batches.
    /// </summary>
    public class BatchForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemBatch");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemBatch"), (DataStore.GlobalFunctions.Batches == null) ? 0 : DataStore.GlobalFunctions.Batches.Length), RecorderGlobal.m_BatchIdx);
        }

        public void GetBatchData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyBatchData()
        {
            return true;
        }
    }
}
