using System;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The AI and Math page (m_FormStyle "AI" or "Math"): one tab per channel of RecorderGlobal.m_TagCfg.
    /// </summary>
    public class ChannelForm : PageForm
    {
        public string m_FormStyle = "AI";

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString((m_FormStyle == "AI") ? "S_TreeItemAI" : "S_TreeItemMath");
        }

        public void CreateTagList()
        {
            PRTagCfg[] Cfgs = new PRTagCfg[(m_FormStyle == "AI") ? RecorderGlobal.m_PR30_AI : RecorderGlobal.m_PR30_MATH];
            Array.Copy(RecorderGlobal.m_TagCfg, (m_FormStyle == "AI") ? 0 : RecorderGlobal.m_PR30_AI, Cfgs, 0, Cfgs.Length);
            SetTabs(TagNames(Cfgs), (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx);
        }

        public void GetPenData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyPenData()
        {
            return true;
        }

        /// <summary>
        /// The event-message editor (InstrumentForm's memory event); this plain page has none.
        /// </summary>
        public void ApplyEventMessage(object sender, AlarmData Alarm, int Idx, string Caller)
        {
        }
    }
}
