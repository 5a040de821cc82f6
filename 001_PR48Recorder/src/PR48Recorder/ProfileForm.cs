using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The set-point profile page: one tab per profile of RecorderGlobal.m_ProCfg (audit group 7).
    /// The profile's fields, then its segments: the segment list picks the segment whose fields
    /// are shown, and the segment count adds segments to the end or removes them from the end.
    /// </summary>
    public class ProfileForm : PageForm
    {
        public TabControl ProfileTabControl { get { return tabControl1; } }

        private FieldPanel m_Fields = new FieldPanel();
        private TextBox ProName = new TextBox();
        private NumericUpDown ProSegments = FieldPanel.NewNumber(99);
        private NumericUpDown ProCycle = FieldPanel.NewNumber(9999);
        private ComboBox ProSegment = FieldPanel.NewList();
        private ComboBox SegType = FieldPanel.NewList();
        private ComboBox SegCondition = FieldPanel.NewList();
        private NumericUpDown SegHour = FieldPanel.NewNumber(99);
        private NumericUpDown SegMin = FieldPanel.NewNumber(59);
        private NumericUpDown SegSec = FieldPanel.NewNumber(59);
        private TextBox SegRate = new TextBox();
        private TextBox SegValue = new TextBox();
        private NumericUpDown SegPID = FieldPanel.NewNumber(255);
        private ComboBox SegHoldBack = FieldPanel.NewList();
        private TextBox SegBandLow = new TextBox();
        private TextBox SegBandHigh = new TextBox();
        private NumericUpDown SegWaitHour = FieldPanel.NewNumber(99);
        private NumericUpDown SegWaitMin = FieldPanel.NewNumber(59);
        private NumericUpDown SegWaitSec = FieldPanel.NewNumber(59);
        private ComboBox SegAction = FieldPanel.NewList();
        // the segment whose fields are shown (-1: none); true while the editors are being filled
        private int m_SegShown = -1;
        private bool m_Showing = false;

        public ProfileForm()
        {
            m_Fields.Add("Name", ProName);
            m_Fields.Add("S_FormMessageSegments", ProSegments);
            m_Fields.Add("Cycle", ProCycle);
            m_Fields.Add("Segment", ProSegment);
            m_Fields.NextColumn();
            m_Fields.Add("Type", SegType);
            m_Fields.Add("S_FormMessageCondition", SegCondition);
            m_Fields.AddRow("S_FormMessageDuration", SegHour, SegMin, SegSec);
            m_Fields.Add("S_FormMessageRate", SegRate);
            m_Fields.Add("Value", SegValue);
            m_Fields.Add("PID", SegPID);
            m_Fields.Add("S_FormMessageHoldBack", SegHoldBack);
            m_Fields.AddRow("Bands", SegBandLow, SegBandHigh);
            m_Fields.AddRow("S_FormMessageWaitTime", SegWaitHour, SegWaitMin, SegWaitSec);
            m_Fields.Add("S_FormMessageAction...", SegAction);
            m_Editor = m_Fields;
            ProSegments.ValueChanged += new EventHandler(ProSegments_ValueChanged);
            ProSegment.SelectedIndexChanged += new EventHandler(ProSegment_SelectedIndexChanged);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemProfile");
            m_Fields.GetMultiLanguage();
            FieldPanel.SetItems(SegType, "S_SegType_0", "S_SegType_1", "S_SegType_2", "S_SegType_3", "S_SegType_4", "S_SegType_5");
            FieldPanel.SetItems(SegHoldBack, "Disable", "Deviation Lo", "Deviation Hi", "Deviation Lo/Hi");
            FieldPanel.SetItems(SegAction, "Continue", "Hold", "End");
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemProfile"), (RecorderGlobal.m_ProCfg == null) ? 0 : RecorderGlobal.m_ProCfg.Length), RecorderGlobal.m_ProfileIdx);
        }

        /// <summary>
        /// Shows profile Idx from the buffers as they are (the tree passes Reload false).
        /// </summary>
        public void GetProfileData(int Idx, bool Reload)
        {
            SelectTab(Idx);
        }

        protected override void GetEntry(int Idx)
        {
            TProCfg Pro = RecorderGlobal.m_ProCfg[Idx];
            RecorderGlobal.m_ProfileIdx = Idx;
            m_Showing = true;
            ProName.Text = Pro.m_Profile.m_Name;
            ProCycle.Value = Math.Min(Math.Max(Pro.m_Profile.m_Cycle, 0), ProCycle.Maximum);
            ProSegments.Value = Pro.m_Segments.Count;
            m_Showing = false;
            ListSegments(0);
        }

        protected override bool ApplyEntry()
        {
            return ApplyProfileData();
        }

        /// <summary>
        /// Writes the profile shown and its segment shown back; a rate, value or band that is
        /// not a number is refused.
        /// </summary>
        public bool ApplyProfileData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_ProfileIdx;
            if (tabControl1.TabCount == 0)
                return true;
            if (!ApplySegment())
                return false;
            ProfileCfg Pro = RecorderGlobal.m_ProCfg[Idx].m_Profile;
            string P = "." + Idx.ToString();
            if (FieldPanel.Changed(Pro.m_Name != ProName.Text, "7.1" + P, Pro.m_Name))
                Pro.m_Name = ProName.Text;
            if (FieldPanel.Changed(Pro.m_Cycle != (int)ProCycle.Value, "7.21" + P, Pro.m_Cycle.ToString()))
                Pro.m_Cycle = (int)ProCycle.Value;
            return true;
        }

        /// <summary>
        /// Fills the segment list of the profile shown, then shows segment Seg (none when the
        /// profile has no segment).
        /// </summary>
        private void ListSegments(int Seg)
        {
            TProCfg Pro = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx];
            m_Showing = true;
            ProSegment.Items.Clear();
            for (int i = 0; i < Pro.m_Segments.Count; i++)
                ProSegment.Items.Add((i + 1).ToString());
            m_SegShown = -1;
            ProSegment.SelectedIndex = Math.Min(Seg, Pro.m_Segments.Count - 1);
            m_Showing = false;
            GetSegment(ProSegment.SelectedIndex);
        }

        private void GetSegment(int Seg)
        {
            m_SegShown = Seg;
            if (Seg < 0)
                return;
            SegmentData Data = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx].m_Segments[Seg];
            FieldPanel.Select(SegType, Data.m_Type);
            FieldPanel.Select(SegCondition, Data.m_Condition);
            SegHour.Value = Math.Min(Data.m_Hour, SegHour.Maximum);
            SegMin.Value = Math.Min(Data.m_Min, SegMin.Maximum);
            SegSec.Value = Math.Min(Data.m_Sec, SegSec.Maximum);
            SegRate.Text = Data.m_Rate.ToString();
            SegValue.Text = Data.m_Value.ToString();
            SegPID.Value = Data.m_PID;
            FieldPanel.Select(SegHoldBack, Data.m_HoldBack);
            SegBandLow.Text = Data.m_BandLow.ToString();
            SegBandHigh.Text = Data.m_BandHigh.ToString();
            SegWaitHour.Value = Math.Min(Data.m_WaitHour, SegWaitHour.Maximum);
            SegWaitMin.Value = Math.Min(Data.m_WaitMin, SegWaitMin.Maximum);
            SegWaitSec.Value = Math.Min(Data.m_WaitSec, SegWaitSec.Maximum);
            FieldPanel.Select(SegAction, Data.m_Action);
        }

        /// <summary>
        /// Writes the segment shown back, each change under "7.leaf.profile.segment".
        /// </summary>
        private bool ApplySegment()
        {
            double Rate, Value, BandLow, BandHigh;
            if (m_SegShown < 0)
                return true;
            if (!FieldPanel.ReadNumber(SegRate, "S_FormMessageRate", out Rate) || !FieldPanel.ReadNumber(SegValue, "Value", out Value)
                || !FieldPanel.ReadNumber(SegBandLow, "Bands", out BandLow) || !FieldPanel.ReadNumber(SegBandHigh, "Bands", out BandHigh))
                return false;
            SegmentData Data = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx].m_Segments[m_SegShown];
            string S = "." + RecorderGlobal.m_ProfileIdx.ToString() + "." + m_SegShown.ToString();
            if (FieldPanel.Changed(SegType, Data.m_Type, "7.2" + S))
                Data.m_Type = (byte)SegType.SelectedIndex;
            if (FieldPanel.Changed(SegCondition, Data.m_Condition, "7.3" + S))
                Data.m_Condition = (byte)SegCondition.SelectedIndex;
            if (FieldPanel.Changed(Data.m_Hour != SegHour.Value, "7.5" + S, Data.m_Hour.ToString()))
                Data.m_Hour = (byte)SegHour.Value;
            if (FieldPanel.Changed(Data.m_Min != SegMin.Value, "7.6" + S, Data.m_Min.ToString()))
                Data.m_Min = (byte)SegMin.Value;
            if (FieldPanel.Changed(Data.m_Sec != SegSec.Value, "7.7" + S, Data.m_Sec.ToString()))
                Data.m_Sec = (byte)SegSec.Value;
            if (FieldPanel.Changed(Data.m_Rate != Rate, "7.8" + S, Data.m_Rate.ToString()))
                Data.m_Rate = Rate;
            if (FieldPanel.Changed(Data.m_Value != Value, "7.9" + S, Data.m_Value.ToString()))
                Data.m_Value = Value;
            if (FieldPanel.Changed(Data.m_PID != SegPID.Value, "7.10" + S, Data.m_PID.ToString()))
                Data.m_PID = (byte)SegPID.Value;
            if (FieldPanel.Changed(SegHoldBack, Data.m_HoldBack, "7.11" + S))
                Data.m_HoldBack = (byte)SegHoldBack.SelectedIndex;
            if (FieldPanel.Changed(Data.m_BandLow != BandLow, "7.12" + S, Data.m_BandLow.ToString()))
                Data.m_BandLow = BandLow;
            if (FieldPanel.Changed(Data.m_BandHigh != BandHigh, "7.13" + S, Data.m_BandHigh.ToString()))
                Data.m_BandHigh = BandHigh;
            if (FieldPanel.Changed(Data.m_WaitHour != SegWaitHour.Value, "7.14" + S, Data.m_WaitHour.ToString()))
                Data.m_WaitHour = (byte)SegWaitHour.Value;
            if (FieldPanel.Changed(Data.m_WaitMin != SegWaitMin.Value, "7.15" + S, Data.m_WaitMin.ToString()))
                Data.m_WaitMin = (byte)SegWaitMin.Value;
            if (FieldPanel.Changed(Data.m_WaitSec != SegWaitSec.Value, "7.16" + S, Data.m_WaitSec.ToString()))
                Data.m_WaitSec = (byte)SegWaitSec.Value;
            if (FieldPanel.Changed(SegAction, Data.m_Action, "7.17" + S))
                Data.m_Action = (byte)SegAction.SelectedIndex;
            return true;
        }

        /// <summary>
        /// Another segment picked: the one shown is applied first; a refused one stays shown.
        /// </summary>
        private void ProSegment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Showing || ProSegment.SelectedIndex == m_SegShown)
                return;
            if (!ApplySegment())
            {
                m_Showing = true;
                ProSegment.SelectedIndex = m_SegShown;
                m_Showing = false;
                return;
            }
            GetSegment(ProSegment.SelectedIndex);
        }

        /// <summary>
        /// The segment count changed: the segment shown is applied first (a refused one keeps the
        /// count), then segments are added after the last one (the next m_Index)
        /// or taken from the end. A segment taken off gets profile -1, which puts it in no
        /// profile; an added one reuses such a segment of GlobalFunctions.Segments, else it is
        /// appended there. m_SegIdx keeps each segment's index in GlobalFunctions.Segments.
        /// </summary>
        private void ProSegments_ValueChanged(object sender, EventArgs e)
        {
            if (m_Showing)
                return;
            int Idx = RecorderGlobal.m_ProfileIdx;
            TProCfg Pro = RecorderGlobal.m_ProCfg[Idx];
            int Count = (int)ProSegments.Value;
            if (!ApplySegment())
            {
                m_Showing = true;
                ProSegments.Value = Pro.m_Segments.Count;
                m_Showing = false;
                return;
            }
            FieldPanel.Changed(Count != Pro.m_Segments.Count, "7.20." + Idx.ToString(), Pro.m_Segments.Count.ToString());
            while (Pro.m_Segments.Count > Count)
            {
                Pro.m_Segments[Pro.m_Segments.Count - 1].m_Profile = -1;
                Pro.m_Segments.RemoveAt(Pro.m_Segments.Count - 1);
                Pro.m_SegIdx.RemoveAt(Pro.m_SegIdx.Count - 1);
            }
            while (Pro.m_Segments.Count < Count)
            {
                int Free = Array.FindIndex(GlobalFunctions.Segments, s => s.m_Profile < 0);
                if (Free < 0)
                {
                    Free = GlobalFunctions.Segments.Length;
                    Array.Resize(ref GlobalFunctions.Segments, Free + 1);
                }
                SegmentData Data = new SegmentData();
                Data.m_Profile = Idx;
                Data.m_Index = (Pro.m_Segments.Count == 0) ? 1 : Pro.m_Segments[Pro.m_Segments.Count - 1].m_Index + 1;
                GlobalFunctions.Segments[Free] = Data;
                Pro.m_Segments.Add(Data);
                Pro.m_SegIdx.Add(Free);
            }
            ListSegments(Math.Max(m_SegShown, 0));
        }
    }
}
