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
        private JobPicker ProJob1 = new JobPicker(new ComboBox(), new ComboBox());
        private JobPicker ProJob2 = new JobPicker(new ComboBox(), new ComboBox());
        private NumericUpDown ProSegments = FieldPanel.NewNumber(99);
        private TextBox ProCycle = new TextBox();
        private ComboBox ProSegment = FieldPanel.NewList();
        private ComboBox SegType = FieldPanel.NewList();
        private ComboBox SegCondition = FieldPanel.NewList();
        private JobPicker SegJob = new JobPicker(new ComboBox(), new ComboBox());
        private ComboBox SegHour = FieldPanel.NewList();
        private ComboBox SegMin = FieldPanel.NewList();
        private ComboBox SegSec = FieldPanel.NewList();
        private TextBox SegRate = new TextBox();
        private TextBox SegValue = new TextBox();
        private TextBox SegPID = new TextBox();
        private ComboBox SegHoldBack = FieldPanel.NewList();
        private TextBox SegBandLow = new TextBox();
        private TextBox SegBandHigh = new TextBox();
        private ComboBox SegWaitHour = FieldPanel.NewList();
        private ComboBox SegWaitMin = FieldPanel.NewList();
        private ComboBox SegWaitSec = FieldPanel.NewList();
        private ComboBox SegAction = FieldPanel.NewList();
        private Control[] m_SegEditors;
        // the segment whose fields are shown (-1: none); true while the editors are being filled
        private int m_SegShown = -1;
        private bool m_Showing = false;

        public ProfileForm()
        {
            m_Fields.Add("Name", ProName);
            m_Fields.AddRow("S_TreeItemJob+S_EventAlarmJob_7", ProJob1.m_Job, ProJob1.m_Param);
            m_Fields.AddRow("S_TreeItemJob+S_SegType_5", ProJob2.m_Job, ProJob2.m_Param);
            m_Fields.Add("S_FormMessageSegments", ProSegments);
            m_Fields.Add("Cycle", ProCycle);
            m_Fields.Add("Segment", ProSegment);
            m_Fields.NextColumn();
            m_Fields.Add("Type", SegType);
            m_Fields.Add("S_FormMessageCondition", SegCondition);
            m_Fields.AddRow("S_EventAlarmJob_7", SegJob.m_Job, SegJob.m_Param);
            m_Fields.AddRow("S_FormMessageDuration", SegHour, SegMin, SegSec);
            m_Fields.Add("S_FormMessageRate", SegRate);
            m_Fields.Add("Value", SegValue);
            m_Fields.Add("PID", SegPID);
            m_Fields.Add("S_FormMessageHoldBack", SegHoldBack);
            m_Fields.AddRow("Bands", SegBandLow, SegBandHigh);
            m_Fields.AddRow("S_FormMessageWaitTime", SegWaitHour, SegWaitMin, SegWaitSec);
            m_Fields.Add("S_FormMessageAction...", SegAction);
            // GetSegment enables and disables these together; the profile fields are not in this
            // list.
            m_SegEditors = new Control[] { SegType, SegCondition, SegJob.m_Job, SegJob.m_Param, SegHour, SegMin, SegSec, SegRate, SegValue,
                SegPID, SegHoldBack, SegBandLow, SegBandHigh, SegWaitHour, SegWaitMin, SegWaitSec, SegAction };
            m_Editor = m_Fields;
            ProSegments.ValueChanged += new EventHandler(ProSegments_ValueChanged);
            ProSegment.SelectedIndexChanged += new EventHandler(ProSegment_SelectedIndexChanged);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemProfile");
            m_Fields.GetMultiLanguage();
            FieldPanel.SetItems(SegType, "S_SegType_0", "S_SegType_1", "S_SegType_2", "S_SegType_3", "S_SegType_4", "S_SegType_5");
            FieldPanel.SetItems(SegCondition, "Rate", "Time to Target");
            FieldPanel.SetItems(SegHoldBack, "Disable", "Deviation Lo", "Deviation Hi", "Deviation Lo/Hi");
            FieldPanel.SetItems(SegAction, "Continue", "Hold", "End");
            foreach (ComboBox Box in new ComboBox[] { SegHour, SegWaitHour })
                FieldPanel.SetItems(Box, FieldPanel.Numbers(100));
            foreach (ComboBox Box in new ComboBox[] { SegMin, SegSec, SegWaitMin, SegWaitSec })
                FieldPanel.SetItems(Box, FieldPanel.Numbers(60));
            ProJob1.GetMultiLanguage();
            ProJob2.GetMultiLanguage();
            SegJob.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            // A null m_ProCfg gives no tabs.
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemProfile"), (RecorderGlobal.m_ProCfg == null) ? 0 : RecorderGlobal.m_ProCfg.Length), RecorderGlobal.m_ProfileIdx);
        }

        /// <summary>
        /// Shows profile Idx from the buffers as they are (the tree passes Reload false).
        /// </summary>
        public void GetProfileData(int Idx, bool Reload)
        {
            SelectTab(Idx);
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { ProName, ProSegment };
        }

        protected override void GetEntry(int Idx)
        {
            TProCfg Pro = RecorderGlobal.m_ProCfg[Idx];
            // Set before anything is filled, because ListSegments, GetSegment and ApplyProfileData
            // all read the profile from here.
            RecorderGlobal.m_ProfileIdx = Idx;
            // Keeps ProSegments_ValueChanged from adding or removing segments while the stored
            // count is shown.
            m_Showing = true;
            ProName.Text = Pro.m_Profile.m_Name;
            ProJob1.SetJob(Pro.m_Profile.m_Job1, Pro.m_Profile.m_Job1Parm1);
            ProJob2.SetJob(Pro.m_Profile.m_Job2, Pro.m_Profile.m_Job2Parm1);
            ProCycle.Text = Pro.m_Profile.m_Cycle.ToString();
            // A Value above Maximum would throw, so only the count shown is capped. A profile with
            // more segments keeps all of them.
            ProSegments.Value = Math.Min(Pro.m_Segments.Count, ProSegments.Maximum);
            m_Showing = false;
            ListSegments(0);
        }

        protected override bool ApplyEntry()
        {
            return ApplyProfileData();
        }

        /// <summary>
        /// Writes the profile shown and its segment shown back; a cycle, PID, rate, value or band
        /// that is not a number is refused.
        /// </summary>
        public bool ApplyProfileData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_ProfileIdx;
            // No tabs means there is no profile to write back to.
            if (tabControl1.TabCount == 0)
                return true;
            // The cycle is checked first, and ApplySegment checks its numbers before writing. A
            // refusal therefore leaves both the profile and the segment unchanged.
            if (!PageEdit.IsNumber(ProCycle, LangFuncs.GetString("Cycle"), true) || !ApplySegment())
                return false;
            ProfileCfg Pro = RecorderGlobal.m_ProCfg[Idx].m_Profile;
            // Audit keys are "7.field.profile", so the name of profile 2 is logged as "7.1.2".
            string P = "." + Idx.ToString();
            PageEdit.Text(ref Pro.m_Name, ProName, "7.1" + P);
            ProJob1.ApplyJob(ref Pro.m_Job1, ref Pro.m_Job1Parm1, "7.18" + P);
            ProJob2.ApplyJob(ref Pro.m_Job2, ref Pro.m_Job2Parm1, "7.19" + P);
            PageEdit.Number(ref Pro.m_Cycle, ProCycle, "7.21" + P);
            return true;
        }

        /// <summary>
        /// Fills the segment list of the profile shown, then shows segment Seg (the last one when
        /// there are fewer, none when the profile has no segment).
        /// </summary>
        private void ListSegments(int Seg)
        {
            TProCfg Pro = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx];
            // Without this, the list's change event would apply the editors to this profile while
            // they still hold the previous profile's segment.
            m_Showing = true;
            ProSegment.Items.Clear();
            for (int i = 0; i < Pro.m_Segments.Count; i++)
                ProSegment.Items.Add((i + 1).ToString());
            // A count of 0 gives -1, so no item is selected and GetSegment disables the editors.
            ProSegment.SelectedIndex = Math.Min(Seg, Pro.m_Segments.Count - 1);
            m_Showing = false;
            GetSegment(ProSegment.SelectedIndex);
        }

        private void GetSegment(int Seg)
        {
            // Set even for -1, which tells ApplySegment that no segment is shown.
            m_SegShown = Seg;
            foreach (Control Editor in m_SegEditors)
                Editor.Enabled = Seg >= 0;
            if (Seg < 0)
                return;
            SegmentData Data = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx].m_Segments[Seg];
            FieldPanel.Select(SegType, Data.m_Type);
            FieldPanel.Select(SegCondition, Data.m_Condition);
            SegJob.SetJob(Data.m_Job, Data.m_JobParm1);
            FieldPanel.Select(SegHour, Data.m_Hour);
            FieldPanel.Select(SegMin, Data.m_Min);
            FieldPanel.Select(SegSec, Data.m_Sec);
            SegRate.Text = PageEdit.AsStored(Data.m_Rate);
            SegValue.Text = PageEdit.AsStored(Data.m_Value);
            SegPID.Text = Data.m_PID.ToString();
            FieldPanel.Select(SegHoldBack, Data.m_HoldBack);
            SegBandLow.Text = PageEdit.AsStored(Data.m_BandLow);
            SegBandHigh.Text = PageEdit.AsStored(Data.m_BandHigh);
            FieldPanel.Select(SegWaitHour, Data.m_WaitHour);
            FieldPanel.Select(SegWaitMin, Data.m_WaitMin);
            FieldPanel.Select(SegWaitSec, Data.m_WaitSec);
            FieldPanel.Select(SegAction, Data.m_Action);
        }

        /// <summary>
        /// Writes the segment shown back, each change under "7.leaf.profile.segment".
        /// </summary>
        private bool ApplySegment()
        {
            if (m_SegShown < 0)
                return true;
            TextBox[] Numbers = { SegPID, SegRate, SegValue, SegBandLow, SegBandHigh };
            string[] Captions = { "PID", "S_FormMessageRate", "Value", "Bands", "Bands" };
            // Every number is checked before any field is written, so a refused segment is left as
            // stored.
            for (int i = 0; i < Numbers.Length; i++)
                if (!PageEdit.IsNumber(Numbers[i], LangFuncs.GetString(Captions[i]), Numbers[i] == SegPID))
                    return false;
            SegmentData Data = RecorderGlobal.m_ProCfg[RecorderGlobal.m_ProfileIdx].m_Segments[m_SegShown];
            string S = "." + RecorderGlobal.m_ProfileIdx.ToString() + "." + m_SegShown.ToString();
            PageEdit.Combo(ref Data.m_Type, SegType, "7.2" + S);
            PageEdit.Combo(ref Data.m_Condition, SegCondition, "7.3" + S);
            SegJob.ApplyJob(ref Data.m_Job, ref Data.m_JobParm1, "7.4" + S);
            PageEdit.Combo(ref Data.m_Hour, SegHour, "7.5" + S);
            PageEdit.Combo(ref Data.m_Min, SegMin, "7.6" + S);
            PageEdit.Combo(ref Data.m_Sec, SegSec, "7.7" + S);
            // The decimals are read from the stored value before Number overwrites it.
            PageEdit.Number(ref Data.m_Rate, SegRate, PageEdit.StoredDecimals(Data.m_Rate), "7.8" + S);
            PageEdit.Number(ref Data.m_Value, SegValue, PageEdit.StoredDecimals(Data.m_Value), "7.9" + S);
            PageEdit.Number(ref Data.m_PID, SegPID, "7.10" + S);
            PageEdit.Combo(ref Data.m_HoldBack, SegHoldBack, "7.11" + S);
            PageEdit.Number(ref Data.m_BandLow, SegBandLow, PageEdit.StoredDecimals(Data.m_BandLow), "7.12" + S);
            PageEdit.Number(ref Data.m_BandHigh, SegBandHigh, PageEdit.StoredDecimals(Data.m_BandHigh), "7.13" + S);
            PageEdit.Combo(ref Data.m_WaitHour, SegWaitHour, "7.14" + S);
            PageEdit.Combo(ref Data.m_WaitMin, SegWaitMin, "7.15" + S);
            PageEdit.Combo(ref Data.m_WaitSec, SegWaitSec, "7.16" + S);
            PageEdit.Combo(ref Data.m_Action, SegAction, "7.17" + S);
            return true;
        }

        /// <summary>
        /// Another segment picked: the one shown is applied first; a refused one stays shown.
        /// </summary>
        private void ProSegment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips changes made by this form, and a pick of the segment already shown.
            if (m_Showing || ProSegment.SelectedIndex == m_SegShown)
                return;
            if (!ApplySegment())
            {
                // Putting the index back raises the event again; m_Showing keeps it from applying
                // or loading anything.
                m_Showing = true;
                ProSegment.SelectedIndex = m_SegShown;
                m_Showing = false;
                return;
            }
            GetSegment(ProSegment.SelectedIndex);
        }

        /// <summary>
        /// The segment count changed: the segment shown is applied first (a refused one keeps the
        /// count), then segments are added after the last one (the next m_Index) or taken from
        /// the end. A segment taken off gets profile -1, which puts it in no profile; an added one
        /// reuses such a segment of GlobalFunctions.Segments, else it is appended there. m_SegIdx
        /// keeps each segment's index in GlobalFunctions.Segments, so Save writes them.
        /// </summary>
        private void ProSegments_ValueChanged(object sender, EventArgs e)
        {
            if (m_Showing)
                return;
            int Idx = RecorderGlobal.m_ProfileIdx;
            TProCfg Pro = RecorderGlobal.m_ProCfg[Idx];
            // This is the new count; a refusal below puts the old count back into ProSegments.
            int Count = (int)ProSegments.Value;
            if (!ApplySegment())
            {
                m_Showing = true;
                // m_Showing stops this reset from running the handler again.
                ProSegments.Value = Pro.m_Segments.Count;
                m_Showing = false;
                return;
            }
            if (Count != Pro.m_Segments.Count)
            {
                // One audit record per change, holding the count from before any segment is added
                // or removed.
                RecorderGlobal.WriteSecurityInfo("7.20." + Idx.ToString(), Pro.m_Segments.Count.ToString());
                RecorderGlobal.m_Modified = true;
            }
            while (Pro.m_Segments.Count > Count)
            {
                // Marked free before it leaves the profile; the entry stays in
                // GlobalFunctions.Segments for a later add to reuse.
                Pro.m_Segments[Pro.m_Segments.Count - 1].m_Profile = -1;
                Pro.m_Segments.RemoveAt(Pro.m_Segments.Count - 1);
                // m_SegIdx runs in step with m_Segments, so both lose their last item together.
                Pro.m_SegIdx.RemoveAt(Pro.m_SegIdx.Count - 1);
            }
            while (Pro.m_Segments.Count < Count)
            {
                // A segment with a profile below 0 belongs to no profile, so its slot in
                // GlobalFunctions.Segments is reused before the array grows by one.
                int Free = Array.FindIndex(GlobalFunctions.Segments, s => s.m_Profile < 0);
                if (Free < 0)
                {
                    Free = GlobalFunctions.Segments.Length;
                    Array.Resize(ref GlobalFunctions.Segments, Free + 1);
                }
                SegmentData Data = new SegmentData();
                Data.m_Profile = Idx;
                // Numbering continues from the last segment's m_Index, not from the count:
                // segments indexed 1, 2 and 5 give the new one 6, and an empty profile starts at
                // 1.
                Data.m_Index = (Pro.m_Segments.Count == 0) ? 1 : Pro.m_Segments[Pro.m_Segments.Count - 1].m_Index + 1;
                GlobalFunctions.Segments[Free] = Data;
                Pro.m_Segments.Add(Data);
                Pro.m_SegIdx.Add(Free);
            }
            // Stays on the segment shown, or on the new last one if that segment was removed. A -1
            // from an empty profile becomes 0.
            ListSegments(Math.Max(m_SegShown, 0));
        }
    }
}
