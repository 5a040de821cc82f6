using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonGlobal;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The AI and Math page (m_FormStyle "AI" or "Math"): one tab per channel of
    /// RecorderGlobal.m_TagCfg (AI from 0, Math from m_PR30_AI), audit group 0 (AI) or 2 (Math),
    /// with 007 Cfg_Math's lists and checks. The channel type (m_ChType: off, input or math,
    /// counter, totalizer) decides which settings show and are written: an input the sensor and
    /// scale, a math channel its expression and scale, a counter its unit and preset, a totalizer
    /// its source, action, period, unit, preset, low cut and F0 settings. A counter or totalizer
    /// has two events with the digital types (as 007 Cfg_Math).
    /// </summary>
    public class ChannelForm : PageForm
    {
        /// <summary>
        /// Every method branches on this value. It must be set before GetMultiLanguage and
        /// CreateTagList run.
        /// </summary>
        public string m_FormStyle = "AI";
        private Panel m_Panel = new Panel();
        /// <summary>
        /// These are parallel lists kept in step by Group, Field and NewCombo: m_Groups, m_Shown
        /// and m_GroupKeys share the group index; m_Labels and m_Keys share the caption index;
        /// m_Lists and m_ListKeys share the list index. Adding to one without the others breaks the
        /// lookups by IndexOf.
        /// </summary>
        private List<GroupBox> m_Groups = new List<GroupBox>();
        /// <summary>
        /// This records the visibility wanted for each group, because Visible reads false while the
        /// page is hidden.
        /// </summary>
        private List<bool> m_Shown = new List<bool>();
        private List<string> m_GroupKeys = new List<string>();
        private List<Label> m_Labels = new List<Label>();
        private List<string> m_Keys = new List<string>();
        private List<ComboBox> m_Lists = new List<ComboBox>();
        private List<string[]> m_ListKeys = new List<string[]>();
        private GroupBox m_BasicGroup, m_LogGroup, m_SensorGroup, m_ScaleGroup, m_CounterGroup, m_TolzGroup, m_EventGroup;
        private TextBox ChName, ChDesc, ChUnit, ChScaleLow, ChScaleHigh, ChExpression, ChBuffer, ChAllowance, ChHoldTime, ChOffset, ChGain;
        private ComboBox ChType, ChFilter;
        private ComboBox LogDataType, LogTrigger, LogMethod, LogSpeed;
        private TextBox LogTolerance;
        private ComboBox SensorType, SensorUnit, SensorRange;
        private TextBox SensorLow, SensorHigh;
        private ComboBox ScaleType, ScaleDecimal, ScaleAccept;
        private DataGridView ScaleTable;
        private TextBox CounterUnit, CounterPreset;
        private ComboBox TolzSource, TolzAction, TolzDecimal, TolzPeriod, F0Source, F0Interval, F0Unit;
        private TextBox TolzUnit, TolzPreset, TolzLowCut, F0RefTemp, F0Z;
        private EventEditor m_Events = new EventEditor(5, true);
        // Cfg_Base.TolzPeriods' items in seconds (007 Cfg_Math.GetPeriod/ApplyPeriod)
        private static int[] m_Periods = { 1, 60, 3600 };
        /// <summary>
        /// Tag.m_Filter is the index into this list: 0 is off, 1 to 10 the filter levels.
        /// </summary>
        private static string[] m_FilterTable = { "Off", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        /// <summary>
        /// These indices match Tag.m_ChType: 0 off, 1 input, 2 counter, 3 totalizer.
        /// </summary>
        private static string[] m_AITypes = { "Disable", "Input", "Counter", "Totalizer" };

        public ChannelForm()
        {
            m_Panel.Dock = DockStyle.Fill;
            m_Panel.AutoScroll = true;
            m_Editor = m_Panel;

            m_BasicGroup = Group("S_FormMessageBasic");
            ChName = NewText(m_BasicGroup, "Name");
            ChName.MaxLength = 18;
            ChDesc = NewText(m_BasicGroup, "S_TreeItemDesc");
            ChType = NewCombo(m_BasicGroup, "Type", null);
            ChExpression = NewText(m_BasicGroup, "Expression");
            ChUnit = NewText(m_BasicGroup, "Unit");
            ChUnit.MaxLength = 9;
            ChFilter = NewCombo(m_BasicGroup, "S_TreeItemFilter", m_FilterTable);
            ChScaleLow = NewText(m_BasicGroup, "Range Low");
            ChScaleHigh = NewText(m_BasicGroup, "Range High");
            ChBuffer = NewText(m_BasicGroup, "S_FormMessageBuffer");
            ChAllowance = NewText(m_BasicGroup, "S_FormMessageAllowance");
            ChHoldTime = NewText(m_BasicGroup, "S_FormMessageHoldingTime");
            ChOffset = NewText(m_BasicGroup, "Offset");
            ChGain = NewText(m_BasicGroup, "Gain");

            m_LogGroup = Group("Log");
            LogDataType = NewCombo(m_LogGroup, "S_TreeItemDataType", Cfg_Base.DataTypeTable);
            LogTrigger = NewCombo(m_LogGroup, "Trigger", Cfg_Base.TriggerTable);
            LogMethod = NewCombo(m_LogGroup, "Method", Cfg_Base.MethodTable);
            LogSpeed = NewCombo(m_LogGroup, "Speed", Cfg_Base.SpeedTable);
            LogTolerance = NewText(m_LogGroup, "Tolerance");

            m_SensorGroup = Group("S_TreeItemSensor");
            SensorType = NewCombo(m_SensorGroup, "Type", null);
            SensorUnit = NewCombo(m_SensorGroup, "Unit", null);
            SensorRange = NewCombo(m_SensorGroup, "S_TreeItemRange", null);
            SensorLow = NewText(m_SensorGroup, "Range Low");
            SensorHigh = NewText(m_SensorGroup, "Range High");

            m_ScaleGroup = Group("Scale");
            ScaleType = NewCombo(m_ScaleGroup, "S_TreeItemTransformation", Cfg_Base.ScaleTypeTable);
            ScaleDecimal = NewCombo(m_ScaleGroup, "Decimal", Cfg_Base.DecTable);
            ScaleAccept = NewCombo(m_ScaleGroup, "Accept a value out of range", Cfg_Base.EnableTable);
            ScaleTable = new DataGridView();
            ScaleTable.Height = 150;
            ScaleTable.RowHeadersVisible = false;
            ScaleTable.Columns.Add("In", "In");
            ScaleTable.Columns.Add("Out", "Out");
            Field(m_ScaleGroup, "Table", ScaleTable);

            m_CounterGroup = Group("Counter");
            CounterUnit = NewText(m_CounterGroup, "Unit");
            CounterUnit.MaxLength = 9;
            CounterPreset = NewText(m_CounterGroup, "S_TreeItemPreset");

            m_TolzGroup = Group("Totalizer");
            TolzSource = NewCombo(m_TolzGroup, "Source", null);
            TolzAction = NewCombo(m_TolzGroup, "Action", Cfg_Base.EnableTable);
            TolzDecimal = NewCombo(m_TolzGroup, "Decimal", Cfg_Base.DecTable);
            TolzPeriod = NewCombo(m_TolzGroup, "Period", Cfg_Base.TolzPeriods);
            TolzUnit = NewText(m_TolzGroup, "Unit");
            TolzUnit.MaxLength = 9;
            TolzPreset = NewText(m_TolzGroup, "S_TreeItemPreset");
            TolzLowCut = NewText(m_TolzGroup, "S_FormMessageLowCut");
            F0Source = NewCombo(m_TolzGroup, "F0 T", null);
            F0RefTemp = NewText(m_TolzGroup, "F0 Tr");
            F0Z = NewText(m_TolzGroup, "F0 Z");
            F0Interval = NewCombo(m_TolzGroup, "F0 Δt", FieldPanel.Numbers(60));
            F0Unit = NewCombo(m_TolzGroup, "F0 Time Unit", new string[] { "Sec", "Min" });

            m_EventGroup = Group("Events");
            m_Events.PutInGroup(m_EventGroup);

            // The handlers are hooked only after every editor exists, since they read and change
            // the other editors.
            ChType.SelectedIndexChanged += new EventHandler(ChType_SelectedIndexChanged);
            LogTrigger.SelectedIndexChanged += new EventHandler(LogTrigger_SelectedIndexChanged);
            SensorType.SelectedIndexChanged += new EventHandler(SensorType_SelectedIndexChanged);
            SensorUnit.SelectedIndexChanged += new EventHandler(SensorUnit_SelectedIndexChanged);
            SensorRange.SelectedIndexChanged += new EventHandler(SensorRange_SelectedIndexChanged);
        }

        /// <summary>
        /// Captions and lists in the current language; the type list is the AI's (off, input,
        /// counter, totalizer) or Math's (007 Cfg_Base.MathTypes).
        /// </summary>
        public void GetMultiLanguage()
        {
            bool AI = m_FormStyle == "AI";
            label1.Text = LangFuncs.GetString(AI ? "S_TreeItemAI" : "S_TreeItemMath");
            for (int i = 0; i < m_Groups.Count; i++)
                m_Groups[i].Text = LangFuncs.GetString(m_GroupKeys[i]);
            // On the Math page the sensor group is captioned "Modbus", a caption that is not
            // translated.
            m_SensorGroup.Text = AI ? LangFuncs.GetString("S_TreeItemSensor") : "Modbus";
            for (int i = 0; i < m_Labels.Count; i++)
                m_Labels[i].Text = LangFuncs.GetString(m_Keys[i]);
            // The type list's keys are swapped for the page style before the lists are refilled
            // below.
            m_ListKeys[m_Lists.IndexOf(ChType)] = AI ? m_AITypes : Cfg_Base.MathTypes;
            for (int i = 0; i < m_Lists.Count; i++)
                if (m_ListKeys[i] != null)
                    SetItems(m_Lists[i], m_ListKeys[i], true);
            // The sensor types are the distinct non-empty entries of IOSensorTable, in first-seen
            // order. They are passed with true so that SelectedKey returns the untranslated type.
            List<string> Types = new List<string>();
            foreach (string Type in PR20_Lib.PR20_Global.IOSensorTable)
                if (Type != "" && !Types.Contains(Type))
                    Types.Add(Type);
            SetItems(SensorType, Types.ToArray(), true);
            // Sources are channel names and are shown as they stand, untranslated.
            SetItems(TolzSource, RecorderGlobal.TolzSrcNameListforUI.ToArray(), false);
            SetItems(F0Source, RecorderGlobal.TolzSrcNameListforUI.ToArray(), false);
            m_Events.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            // This copies the page's slice of m_TagCfg. AI channels start at 0, Math channels at
            // m_PR30_AI; with m_PR30_AI at 16, Math tab 0 is m_TagCfg[16].
            PRTagCfg[] Cfgs = new PRTagCfg[(m_FormStyle == "AI") ? RecorderGlobal.m_PR30_AI : RecorderGlobal.m_PR30_MATH];
            Array.Copy(RecorderGlobal.m_TagCfg, Base(), Cfgs, 0, Cfgs.Length);
            SetTabs(TagNames(Cfgs), (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx);
        }

        public void GetPenData(int Idx)
        {
            SelectTab(Idx);
        }

        /// <summary>
        /// Writes the channel shown back; false, after a message, for a refused entry.
        /// </summary>
        public bool ApplyPenData()
        {
            return ApplyEntry();
        }

        /// <summary>
        /// The event-message editor: edits the message of Alarm (event Idx of the channel the
        /// calling page shows; Caller names that page: "Instrument" for its memory event, "AI",
        /// "Math", "DI", "External", "Controller"), logging the old text under that page's
        /// message leaf.
        /// </summary>
        public void ApplyEventMessage(object sender, AlarmData Alarm, int Idx, string Caller)
        {
            // An unknown caller leaves the audit code empty.
            string Code = "";
            switch (Caller)
            {
                case "Instrument": Code = "16.33"; break;
                // Event leaves start at 61 for AI and Math, 9 for DI, 34 for External and 30 for
                // Controller. For example, event 2 of AI channel 5 logs as "0.63.5". The
                // instrument's leaf carries no index.
                case "AI": Code = "0." + (61 + Idx).ToString() + "." + RecorderGlobal.m_AIIdx.ToString(); break;
                case "Math": Code = "2." + (61 + Idx).ToString() + "." + RecorderGlobal.m_MathIdx.ToString(); break;
                case "DI": Code = "1." + (9 + Idx).ToString() + "." + RecorderGlobal.m_DIIdx.ToString(); break;
                case "External": Code = "5." + (34 + Idx).ToString() + "." + RecorderGlobal.m_ExternalTagIdx.ToString(); break;
                case "Controller": Code = "6." + (30 + Idx).ToString() + "." + RecorderGlobal.m_ControllerIdx.ToString(); break;
            }
            Control Owner = sender as Control;
            // A sender that is not a control gives no owner form.
            EventMessageForm.Edit((Owner == null) ? null : Owner.FindForm(), Alarm, Code);
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { ChName };
        }

        protected override void GetEntry(int Idx)
        {
            // The index is stored first, because ApplyEntry reads it back to find the channel
            // shown.
            if (m_FormStyle == "AI")
                RecorderGlobal.m_AIIdx = Idx;
            else
                RecorderGlobal.m_MathIdx = Idx;
            // Base() plus the tab index gives the absolute m_TagCfg entry.
            PRTagCfg Cfg = RecorderGlobal.m_TagCfg[Base() + Idx];
            TagData Tag = Cfg.m_Tag;
            int Dec = Tag.m_Decimal;
            ChName.Text = Tag.m_Name;
            ChDesc.Text = Tag.m_Desc;
            Select(ChType, Tag.m_ChType);
            ChExpression.Text = Tag.m_MathExpr;
            // One unit feeds three boxes; only the box of the saved type is written back.
            ChUnit.Text = CounterUnit.Text = TolzUnit.Text = Tag.m_Unit;
            Select(ChFilter, Tag.m_Filter);
            ChScaleLow.Text = PageEdit.Format(Tag.m_ScaleLow, Dec);
            ChScaleHigh.Text = PageEdit.Format(Tag.m_ScaleHigh, Dec);
            ChBuffer.Text = Tag.m_Buffer.ToString();
            ChAllowance.Text = PageEdit.Format(Tag.m_Allowance, Dec);
            ChHoldTime.Text = Tag.m_HoldTime.ToString();
            ChOffset.Text = Tag.m_Offset.ToString();
            // Gain is stored as a scaled integer: m_Gain 12345 with m_GainDecimal 3 shows as
            // 12.345.
            ChGain.Text = PageEdit.Format(Tag.m_Gain / Math.Pow(10, Tag.m_GainDecimal), Tag.m_GainDecimal);
            Select(LogDataType, Tag.m_DataType);
            Select(LogTrigger, Tag.m_Trigger);
            Select(LogMethod, Tag.m_Method);
            Select(LogSpeed, Tag.m_Speed);
            LogTolerance.Text = PageEdit.Format(Tag.m_Tolerance, Tag.m_ToleDecimal);
            // SelectSensor runs before the stored range is shown. Its programmatic range selection
            // leaves SensorLow and SensorHigh alone, and the lines below then set them.
            SelectSensor(Tag.m_FuncNo);
            SensorLow.Text = PageEdit.Format(Tag.m_RangeLow, Dec);
            SensorHigh.Text = PageEdit.Format(Tag.m_RangeHigh, Dec);
            Select(ScaleType, Tag.m_SclType);
            Select(ScaleDecimal, Dec);
            Select(ScaleAccept, Tag.m_Accept);
            ScaleTable.Rows.Clear();
            TScaleTable Table = ScaleTableOf(Tag);
            for (int i = 0; Table != null && i < Table.m_Count; i++)
                ScaleTable.Rows.Add(PageEdit.Format(Table.m_In[i], 3), PageEdit.Format(Table.m_Out[i], 3));
            // m_Preset is shown twice: whole for a counter, with the channel decimals for a
            // totalizer.
            CounterPreset.Text = PageEdit.Format(Tag.m_Preset, 0);
            Select(TolzSource, Tag.m_Source);
            Select(TolzAction, Tag.m_Action);
            Select(TolzDecimal, Dec);
            // Seconds are mapped to the list index, so 60 selects item 1. A value not in m_Periods
            // is tried as an index itself, and Select falls back to item 0 when that index is past
            // the list.
            Select(TolzPeriod, (Array.IndexOf(m_Periods, (int)Tag.m_Period) >= 0) ? Array.IndexOf(m_Periods, (int)Tag.m_Period) : Tag.m_Period);
            TolzPreset.Text = PageEdit.Format(Tag.m_Preset, Dec);
            TolzLowCut.Text = PageEdit.Format(Tag.m_LowCut, Dec);
            Select(F0Source, Tag.m_F0_T);
            F0RefTemp.Text = PageEdit.Format(Tag.m_F0_Tr, Dec);
            F0Z.Text = PageEdit.Format(Tag.m_F0_Z, Dec);
            Select(F0Interval, Tag.m_F0_Dt);
            Select(F0Unit, Tag.m_F0_Unit);
            // These are called directly because setting an unchanged SelectedIndex raises no
            // event. Visibility and enabled state must still follow each entry.
            ChType_SelectedIndexChanged(ChType, EventArgs.Empty);
            LogTrigger_SelectedIndexChanged(LogTrigger, EventArgs.Empty);
            m_Events.GetEvents(Cfg.m_Alm, Dec);
        }

        /// <summary>
        /// Checks the channel shown (name, numbers, expression, table, a type change that jobs
        /// depend on), then writes each changed value with its audit code "group.leaf.channel".
        /// </summary>
        protected override bool ApplyEntry()
        {
            if (tabControl1.TabCount == 0)
                return true;
            // the entry GetEntry showed (Mono's Selecting has SelectedIndex at the next tab already)
            int Idx = (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx;
            PRTagCfg Cfg = RecorderGlobal.m_TagCfg[Base() + Idx];
            TagData Tag = Cfg.m_Tag;
            int Type = ChType.SelectedIndex;
            // All checks run before anything is written, so a refusal leaves the tag as it was.
            // CheckTypeJobs may turn jobs off, so it runs only after CheckEntry has passed.
            if (!CheckEntry(Type) || !CheckTypeJobs(Tag, Base() + Idx, Type))
                return false;
            // The audit code is "group.leaf.channel"; for example, the name of Math channel 3 logs
            // as "2.1.3".
            string G = (m_FormStyle == "AI") ? "0." : "2.";
            string Ch = "." + Idx.ToString();
            bool Input = Type == 1;
            if (PageEdit.Text(ref Tag.m_Name, ChName, G + "1" + Ch))
                tabControl1.TabPages[Idx].Text = Tag.m_Name;
            PageEdit.Text(ref Tag.m_Desc, ChDesc, G + "2" + Ch);
            PageEdit.Combo(ref Tag.m_ChType, ChType, G + "3" + Ch);
            PageEdit.Combo(ref Tag.m_Filter, ChFilter, G + "4" + Ch);
            PageEdit.Number(ref Tag.m_Buffer, ChBuffer, G + "5" + Ch);
            PageEdit.Number(ref Tag.m_HoldTime, ChHoldTime, G + "6" + Ch);
            PageEdit.Combo(ref Tag.m_DataType, LogDataType, G + "7" + Ch);
            PageEdit.Combo(ref Tag.m_Trigger, LogTrigger, G + "8" + Ch);
            PageEdit.Combo(ref Tag.m_Method, LogMethod, G + "9" + Ch);
            PageEdit.Combo(ref Tag.m_Speed, LogSpeed, G + "10" + Ch);
            // The tolerance is read with its old decimals. Its decimals are then taken from the
            // text typed: "1.25" gives 2.
            if (PageEdit.Number(ref Tag.m_Tolerance, LogTolerance, Tag.m_ToleDecimal, G + "96" + Ch))
                Tag.m_ToleDecimal = (byte)Decimals(LogTolerance.Text);
            PageEdit.Number(ref Tag.m_Allowance, ChAllowance, Tag.m_Decimal, G + "99" + Ch);
            PageEdit.Number(ref Tag.m_RangeLow, SensorLow, Tag.m_Decimal, G + "97" + Ch);
            PageEdit.Number(ref Tag.m_RangeHigh, SensorHigh, Tag.m_Decimal, G + "98" + Ch);
            // Offset and gain belong to the AI page only, and the sensor only to an AI input. The
            // expression belongs to a Math input only.
            if (m_FormStyle == "AI")
            {
                PageEdit.Number(ref Tag.m_Offset, ChOffset, G + "11" + Ch);
                ApplyGain(Tag, G + "13" + Ch);
                if (Input)
                    ApplySensor(Tag, G, Ch);
            }
            else if (Input)
                PageEdit.Text(ref Tag.m_MathExpr, ChExpression, G + "12" + Ch);
            if (Input)
            {
                // The unit's leaf depends on the scale type, 38 for type 0 and 19 otherwise. The
                // test reads m_SclType before the line below changes it, so the old type picks the
                // leaf.
                PageEdit.Text(ref Tag.m_Unit, ChUnit, G + (Tag.m_SclType == 0 ? "38" : "19") + Ch);
                PageEdit.Number(ref Tag.m_ScaleLow, ChScaleLow, Tag.m_Decimal, G + "39" + Ch);
                PageEdit.Number(ref Tag.m_ScaleHigh, ChScaleHigh, Tag.m_Decimal, G + "40" + Ch);
                PageEdit.Combo(ref Tag.m_SclType, ScaleType, G + "20" + Ch);
                // m_Decimal changes only after the scale low and high have been read with the old
                // decimals.
                PageEdit.Combo(ref Tag.m_Decimal, ScaleDecimal, G + "21" + Ch);
                PageEdit.Combo(ref Tag.m_Accept, ScaleAccept, G + "22" + Ch);
                ApplyTable(Tag, G + "23" + Ch);
            }
            else if (Type == 2)
            {
                PageEdit.Text(ref Tag.m_Unit, CounterUnit, G + "14" + Ch);
                PageEdit.Number(ref Tag.m_Preset, CounterPreset, 0, G + "15" + Ch);
                // counters are whole numbers (007 Cfg_Math)
                Tag.m_Decimal = 0;
            }
            else if (Type == 3)
                ApplyTotalizer(Tag, G, Ch);
            // The events log under the page group ("0" or "2") from leaf 41 onward.
            m_Events.ApplyEvents(G.TrimEnd('.'), 41, Ch);
            // These lists are refreshed on every successful apply, changed or not.
            RecorderGlobal.UpdateReportList();
            RecorderGlobal.UpdateMaxMinAveList();
            RecorderGlobal.UpdateTolzSrcList();
            RecorderGlobal.UpdateJobOwners();
            return true;
        }

        // Every check of the entry shown, each with its message: 007 Cfg_Math's name, expression
        // and table checks, and the numbers.
        private bool CheckEntry(int Type)
        {
            int Idx = (m_FormStyle == "AI") ? RecorderGlobal.m_AIIdx : RecorderGlobal.m_MathIdx;
            if (!PageEdit.IsNameFree(RecorderGlobal.m_TagCfg[Base() + Idx].m_Tag, ChName))
                return false;
            foreach (TextBox Box in new TextBox[] { ChBuffer, ChHoldTime, ChOffset })
                if (!PageEdit.IsNumber(Box, PageEdit.CaptionOf(Box).Text, true))
                    return false;
            // Every numeric box is checked whatever the type, so a bad value in a hidden box still
            // refuses the entry.
            foreach (TextBox Box in new TextBox[] { ChGain, ChAllowance, LogTolerance, SensorLow, SensorHigh, ChScaleLow, ChScaleHigh,
                CounterPreset, TolzPreset, TolzLowCut, F0RefTemp, F0Z })
                if (!PageEdit.IsNumber(Box, PageEdit.CaptionOf(Box).Text, false))
                    return false;
            if (m_FormStyle == "Math" && Type == 1 && !IsExpression())
                return false;
            // Only an input with a scale type other than 0 needs a table, and an empty table is
            // refused.
            if (Type == 1 && ScaleType.SelectedIndex > 0)
            {
                TScaleTable Table = new TScaleTable();
                if (!ReadTable(Table))
                    return false;
                if (Table.m_Count == 0)
                {
                    PageEdit.Refuse(LangFuncs.GetString("EmptyMsg").Replace("__", LangFuncs.GetString("Table")), ScaleTable);
                    return false;
                }
            }
            return m_Events.CheckEvents();
        }

        /// <summary>
        /// The expression must not be empty and must compile with PR20_Lib.MathCtrl over the
        /// channel names InstrumentForm registers (codes such as AI1, or the aliases).
        /// </summary>
        private bool IsExpression()
        {
            int Error = 0;
            string Caption = LangFuncs.GetString("Expression");
            if (ChExpression.Text.Trim() == "")
            {
                PageEdit.Refuse(LangFuncs.GetString("EmptyMsg").Replace("__", Caption), ChExpression);
                return false;
            }
            // Channel names are registered before compiling so that the expression may refer to
            // them.
            InstrumentForm.MathCtrlAddTag();
            int Idx = RecorderGlobal.m_MathIdx;
            // Each Math channel's parser is created on first use and kept in m_MathExprs. An index
            // past that array compiles with a throwaway parser.
            if (RecorderGlobal.m_MathExprs != null && Idx < RecorderGlobal.m_MathExprs.Length && RecorderGlobal.m_MathExprs[Idx] == null)
                RecorderGlobal.m_MathExprs[Idx] = new MathCtrl();
            MathCtrl Parser = (RecorderGlobal.m_MathExprs != null && Idx < RecorderGlobal.m_MathExprs.Length) ? RecorderGlobal.m_MathExprs[Idx] : new MathCtrl();
            if (Parser.CompileExpression(ChExpression.Text, ref Error))
                return true;
            // The parser's error number is appended in parentheses.
            PageEdit.Refuse(LangFuncs.GetString("InvalidMsg").Replace("__", Caption) + " (" + Error.ToString() + ")", ChExpression);
            return false;
        }

        /// <summary>
        /// A Math channel whose type changes while jobs point at it (RecorderGlobal.JobsforMath,
        /// JobsforCont, JobsforTolz): the user confirms and those jobs are turned off, or the
        /// change is refused (007 Cfg_Math.m_Type_OnCheckSyntax).
        /// </summary>
        private bool CheckTypeJobs(TagData Tag, int TagIdx, int Type)
        {
            List<JobOwnerData> Jobs = null;
            // The job list is chosen by the stored type (1 math, 2 counter, 3 totalizer). Type 0
            // has none.
            switch (Tag.m_ChType)
            {
                case 1: Jobs = RecorderGlobal.JobsforMath; break;
                case 2: Jobs = RecorderGlobal.JobsforCont; break;
                case 3: Jobs = RecorderGlobal.JobsforTolz; break;
            }
            // This passes on the AI page, with no list or no type chosen, when the type is
            // unchanged, or when no job targets this channel. TagIdx is the absolute m_TagCfg
            // index.
            if (m_FormStyle != "Math" || Jobs == null || Type < 0 || Type == Tag.m_ChType || !Jobs.Exists(j => j.m_TargetTagIdx == TagIdx))
                return true;
            if (CCommonGlobal.MessageDialog(LangFuncs.GetString("This channel is already towarded by some jobs, change type will disable them! Continue?(Y/N)"),
                LangFuncs.GetString("Information"), CCommonGlobal.MessageIcon.Information) != DialogResult.Yes)
                return false;
            foreach (JobOwnerData Job in Jobs.FindAll(j => j.m_TargetTagIdx == TagIdx))
            {
                // A timer job lives in GlobalFunctions.Schedulers; any other job lives in an alarm
                // of a DI or tag configuration. Job1 or Job2 is set to 0.
                if (Job.m_TagType == (int)eTagType.TYPE_Timer)
                {
                    ScheduleData Timer = GlobalFunctions.Schedulers[Job.m_SrcTagIdx];
                    if (Job.m_JobIdx == (int)eAlmJob.Job1) Timer.m_Job1 = 0; else Timer.m_Job2 = 0;
                    continue;
                }
                AlarmData Alm = ((Job.m_TagType == (int)eTagType.TYPE_DI) ? RecorderGlobal.m_DICfg : RecorderGlobal.m_TagCfg)[Job.m_SrcTagIdx].m_Alm[Job.m_AlmIdx];
                if (Job.m_JobIdx == (int)eAlmJob.Job1) Alm.m_Job1 = 0; else Alm.m_Job2 = 0;
            }
            // The configuration is marked modified here because the jobs were changed even if no
            // tag field changes.
            RecorderGlobal.m_Modified = true;
            return true;
        }

        // The sensor (m_FuncNo, the row of 007 PR20_Lib.PR20_Global.IOSensorTable/IOUnit/IORangeTable)
        // with its type, unit and range leaves.
        private void ApplySensor(TagData Tag, string G, string Ch)
        {
            int Row = SensorRow();
            // With no range chosen, or the same row, nothing is logged or written.
            if (Row < 0 || Row == Tag.m_FuncNo)
                return;
            // A stored row past the table logs the texts of row 0.
            int Old = (Tag.m_FuncNo < PR20_Lib.PR20_Global.IOSensorTable.Length) ? Tag.m_FuncNo : 0;
            if (PR20_Lib.PR20_Global.IOSensorTable[Old] != PR20_Lib.PR20_Global.IOSensorTable[Row])
                RecorderGlobal.WriteSecurityInfo(G + "16" + Ch, PR20_Lib.PR20_Global.IOSensorTable[Old]);
            if (PR20_Lib.PR20_Global.IOUnit[Old] != PR20_Lib.PR20_Global.IOUnit[Row])
                RecorderGlobal.WriteSecurityInfo(G + "17" + Ch, PR20_Lib.PR20_Global.IOUnit[Old]);
            RecorderGlobal.WriteSecurityInfo(G + "18" + Ch, RangeText(Old));
            Tag.m_FuncNo = (byte)Row;
            RecorderGlobal.m_Modified = true;
        }

        private void ApplyGain(TagData Tag, string Code)
        {
            // Worked example: 12345 with 3 decimals reads 12.345. Typing "1.5" gives m_GainDecimal
            // 1 and m_Gain 15.
            double Old = Tag.m_Gain / Math.Pow(10, Tag.m_GainDecimal);
            double New = Old;
            if (!PageEdit.Number(ref New, ChGain, Tag.m_GainDecimal, Code))
                return;
            Tag.m_GainDecimal = Decimals(ChGain.Text);
            Tag.m_Gain = (int)Math.Round(New * Math.Pow(10, Tag.m_GainDecimal));
        }

        private void ApplyTotalizer(TagData Tag, string G, string Ch)
        {
            PageEdit.Combo(ref Tag.m_Source, TolzSource, G + "31" + Ch);
            PageEdit.Combo(ref Tag.m_Action, TolzAction, G + "32" + Ch);
            PageEdit.Combo(ref Tag.m_Decimal, TolzDecimal, G + "33" + Ch);
            // The stored seconds become a list index for the edit and are turned back afterwards:
            // index 2 is stored as 3600.
            int Period = Array.IndexOf(m_Periods, (int)Tag.m_Period);
            if (PageEdit.Combo(ref Period, TolzPeriod, G + "34" + Ch))
                Tag.m_Period = (ushort)m_Periods[Period];
            PageEdit.Text(ref Tag.m_Unit, TolzUnit, G + "35" + Ch);
            PageEdit.Number(ref Tag.m_Preset, TolzPreset, Tag.m_Decimal, G + "36" + Ch);
            PageEdit.Number(ref Tag.m_LowCut, TolzLowCut, Tag.m_Decimal, G + "37" + Ch);
            PageEdit.Combo(ref Tag.m_F0_T, F0Source, G + "24" + Ch);
            PageEdit.Number(ref Tag.m_F0_Tr, F0RefTemp, Tag.m_Decimal, G + "25" + Ch);
            PageEdit.Number(ref Tag.m_F0_Z, F0Z, Tag.m_Decimal, G + "26" + Ch);
            PageEdit.Combo(ref Tag.m_F0_Dt, F0Interval, G + "27" + Ch);
            PageEdit.Combo(ref Tag.m_F0_Unit, F0Unit, G + "28" + Ch);
        }

        // The scale table GlobalFunctions.Scales[m_ScaleTableIdx]; the array grows to hold it.
        private void ApplyTable(TagData Tag, string Code)
        {
            TScaleTable Table = new TScaleTable();
            ReadTable(Table);
            TScaleTable Old = ScaleTableOf(Tag);
            // With no stored table and an empty grid, or an equal table, there is nothing to log
            // or write.
            if (Old == null ? Table.m_Count == 0 : Old.Equals(Table))
                return;
            RecorderGlobal.WriteSecurityInfo(Code, TableText(Old));
            // The output decimals are kept from the old table, since the grid does not edit them.
            if (Old != null)
                Table.m_OutDec = Old.m_OutDec;
            // The array grows so that m_ScaleTableIdx exists: index 4 with 2 entries gives 5
            // entries, and the new slots start null.
            if (GlobalFunctions.Scales == null || GlobalFunctions.Scales.Length <= Tag.m_ScaleTableIdx)
                Array.Resize(ref GlobalFunctions.Scales, Tag.m_ScaleTableIdx + 1);
            GlobalFunctions.Scales[Tag.m_ScaleTableIdx] = Table;
            RecorderGlobal.m_Modified = true;
        }

        private bool ReadTable(TScaleTable Table)
        {
            foreach (DataGridViewRow Row in ScaleTable.Rows)
            {
                // The grid's new-entry row is skipped, and rows beyond the capacity of m_In are
                // ignored.
                if (Row.IsNewRow || Table.m_Count >= Table.m_In.Length)
                    continue;
                double In, Out;
                // Parsing uses the invariant culture, so "1.5" reads the same under any system
                // locale. An empty cell fails.
                if (!double.TryParse(Convert.ToString(Row.Cells[0].Value), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out In)
                    || !double.TryParse(Convert.ToString(Row.Cells[1].Value), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out Out))
                {
                    PageEdit.Refuse(LangFuncs.GetString("Table") + ": " + LangFuncs.GetString("ValueNotValidMsg"), ScaleTable);
                    return false;
                }
                Table.m_In[Table.m_Count] = In;
                // The count advances only once both values are stored.
                Table.m_Out[Table.m_Count++] = Out;
            }
            return true;
        }

        private static TScaleTable ScaleTableOf(TagData Tag)
        {
            return (GlobalFunctions.Scales != null && Tag.m_ScaleTableIdx < GlobalFunctions.Scales.Length) ? GlobalFunctions.Scales[Tag.m_ScaleTableIdx] : null;
        }

        private static string TableText(TScaleTable Table)
        {
            string Text = "";
            // This produces text such as "0.000=4.000; 100.000=20.000".
            for (int i = 0; Table != null && i < Table.m_Count; i++)
                Text += (i > 0 ? "; " : "") + PageEdit.Format(Table.m_In[i], 3) + "=" + PageEdit.Format(Table.m_Out[i], 3);
            return Text;
        }

        // Shows the settings of the type chosen (see the class summary).
        private void ChType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Type = ChType.SelectedIndex;
            bool AI = m_FormStyle == "AI";
            // Only an input (type 1) enables the expression, unit, scale range and sensor.
            ChExpression.Enabled = Type == 1;
            ChUnit.Enabled = ChScaleLow.Enabled = ChScaleHigh.Enabled = Type == 1;
            SensorType.Enabled = SensorUnit.Enabled = SensorRange.Enabled = Type == 1;
            // The AI page shows offset, gain and sensor; the Math page shows only the expression.
            foreach (Control Editor in new Control[] { ChOffset, ChGain, SensorType, SensorUnit, SensorRange, ChExpression })
            {
                // Visible reads false while the page is hidden, so the value itself is used twice
                bool Show = AI != (Editor == ChExpression);
                Editor.Visible = Show;
                PageEdit.CaptionOf(Editor).Visible = Show;
            }
            // The groups shown depend on the type: scale for input, counter for counter, totalizer
            // for totalizer.
            m_Shown[m_Groups.IndexOf(m_ScaleGroup)] = Type == 1;
            m_Shown[m_Groups.IndexOf(m_CounterGroup)] = Type == 2;
            m_Shown[m_Groups.IndexOf(m_TolzGroup)] = Type == 3;
            // A counter or totalizer gets two events; any other type gets five.
            m_Events.ShowEvents(Type > 1 ? 2 : 5, Type > 1);
            Arrange();
        }

        // 007 Cfg_Base.TriggerChange: a log by change has a tolerance, a log by time a method and speed.
        private void LogTrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool ByChange = LogTrigger.SelectedIndex == (int)eTrigger.ByChange;
            LogMethod.Enabled = LogSpeed.Enabled = !ByChange;
            LogTolerance.Enabled = ByChange;
        }

        private void SensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> Units = new List<string>();
            // These are the distinct units of the chosen type, in table order.
            for (int Row = 0; Row < PR20_Lib.PR20_Global.IOSensorTable.Length; Row++)
                if (PR20_Lib.PR20_Global.IOSensorTable[Row] == SelectedKey(SensorType) && !Units.Contains(PR20_Lib.PR20_Global.IOUnit[Row]))
                    Units.Add(PR20_Lib.PR20_Global.IOUnit[Row]);
            SetItems(SensorUnit, Units.ToArray(), false);
            // Picking the first unit refills the range list through its handler.
            Select(SensorUnit, 0);
        }

        private void SensorUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> Ranges = new List<string>();
            foreach (int Row in SensorRows())
                Ranges.Add(RangeText(Row));
            SetItems(SensorRange, Ranges.ToArray(), false);
            Select(SensorRange, 0);
        }

        // A range chosen by the user brings its low and high (007 PR20_Lib.PR20_Global.LoadDefaultCfg).
        private void SensorRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Row = SensorRow();
            // Only a range the user chooses overwrites low and high. Programmatic selections keep
            // the stored values. Column 1 holds the low, column 0 the high and column 2 the
            // decimals.
            if (Row < 0 || !SensorRange.Focused)
                return;
            SensorLow.Text = PageEdit.Format(PR20_Lib.PR20_Global.IORangeTable[Row, 1], (int)PR20_Lib.PR20_Global.IORangeTable[Row, 2]);
            SensorHigh.Text = PageEdit.Format(PR20_Lib.PR20_Global.IORangeTable[Row, 0], (int)PR20_Lib.PR20_Global.IORangeTable[Row, 2]);
        }

        // The table rows of the sensor type and unit chosen.
        private List<int> SensorRows()
        {
            List<int> Rows = new List<int>();
            for (int Row = 0; Row < PR20_Lib.PR20_Global.IOSensorTable.Length; Row++)
                if (PR20_Lib.PR20_Global.IOSensorTable[Row] == SelectedKey(SensorType) && SensorUnit.SelectedIndex >= 0 && PR20_Lib.PR20_Global.IOUnit[Row] == SensorUnit.Text)
                    Rows.Add(Row);
            return Rows;
        }

        private int SensorRow()
        {
            List<int> Rows = SensorRows();
            // This returns -1 when no range is chosen or the index is past the rows.
            return (SensorRange.SelectedIndex >= 0 && SensorRange.SelectedIndex < Rows.Count) ? Rows[SensorRange.SelectedIndex] : -1;
        }

        private void SelectSensor(int Row)
        {
            // A row past the table, or one with a blank type, selects no sensor.
            if (Row >= PR20_Lib.PR20_Global.IOSensorTable.Length || PR20_Lib.PR20_Global.IOSensorTable[Row] == "")
            {
                Select(SensorType, -1);
                return;
            }
            // The order type, unit, range must be kept, because each step fills the next list. The
            // handlers are called directly because an unchanged SelectedIndex raises no event.
            SensorType.SelectedIndex = Array.IndexOf(m_ListKeys[m_Lists.IndexOf(SensorType)], PR20_Lib.PR20_Global.IOSensorTable[Row]);
            SensorType_SelectedIndexChanged(SensorType, EventArgs.Empty);
            SensorUnit.SelectedIndex = SensorUnit.Items.IndexOf(PR20_Lib.PR20_Global.IOUnit[Row]);
            SensorUnit_SelectedIndexChanged(SensorUnit, EventArgs.Empty);
            SensorRange.SelectedIndex = SensorRows().IndexOf(Row);
        }

        private static string RangeText(int Row)
        {
            int Dec = (int)PR20_Lib.PR20_Global.IORangeTable[Row, 2];
            return PageEdit.Format(PR20_Lib.PR20_Global.IORangeTable[Row, 1], Dec) + " ~ " + PageEdit.Format(PR20_Lib.PR20_Global.IORangeTable[Row, 0], Dec);
        }

        // The untranslated item of a list filled with SetItems(..., true).
        private string SelectedKey(ComboBox Box)
        {
            string[] Keys = m_ListKeys[m_Lists.IndexOf(Box)];
            return (Keys != null && Box.SelectedIndex >= 0 && Box.SelectedIndex < Keys.Length) ? Keys[Box.SelectedIndex] : "";
        }

        private static int Decimals(string Text)
        {
            int Dot = Text.Trim().IndexOf('.');
            // Worked examples: "12.345" gives 3, "1.1234567" is capped at 5, and "12" gives 0.
            return (Dot < 0) ? 0 : Math.Min(Text.Trim().Length - Dot - 1, 5);
        }

        // The first m_TagCfg entry of the page's channels.
        private int Base()
        {
            return (m_FormStyle == "AI") ? 0 : RecorderGlobal.m_PR30_AI;
        }

        // Stacks the groups shown one under the other.
        private void Arrange()
        {
            // Positions start from the scroll offset, so groups land correctly in the scrolled
            // panel.
            int y = 4 - m_Panel.VerticalScroll.Value;
            for (int i = 0; i < m_Groups.Count; i++)
            {
                m_Groups[i].Visible = m_Shown[i];
                if (!m_Shown[i])
                    continue;
                m_Groups[i].Top = y;
                y += m_Groups[i].Height + 6;
            }
        }

        private GroupBox Group(string Key)
        {
            GroupBox Box = new GroupBox();
            Box.SetBounds(8, 4, 800, 30);
            m_Panel.Controls.Add(Box);
            m_Groups.Add(Box);
            m_Shown.Add(true);
            m_GroupKeys.Add(Key);
            return Box;
        }

        private TextBox NewText(GroupBox Group, string Key)
        {
            TextBox Box = new TextBox();
            Field(Group, Key, Box);
            return Box;
        }

        // A list whose items are the language keys Keys (null: filled by the page).
        private ComboBox NewCombo(GroupBox Group, string Key, string[] Keys)
        {
            ComboBox Box = new ComboBox();
            Box.DropDownStyle = ComboBoxStyle.DropDownList;
            Field(Group, Key, Box);
            m_Lists.Add(Box);
            m_ListKeys.Add(Keys);
            return Box;
        }

        // A caption (language key Key) and its editor, two pairs a row; the group grows to hold them.
        private void Field(GroupBox Group, string Key, Control Editor)
        {
            // n is the number of caption/editor pairs already in the group. Pairs fill column x 10
            // or 405, and rows go 32 apart from y 24; the third pair (n 2) lands at x 10, y 88.
            int n = Group.Controls.Count / 2;
            int x = 10 + (n % 2) * 395, y = 24 + (n / 2) * 32;
            Label Caption = new Label();
            Caption.SetBounds(x, y + 3, 180, 24);
            Editor.SetBounds(x + 185, y, 200, Editor.Height);
            Group.Controls.Add(Caption);
            Group.Controls.Add(Editor);
            Group.Height = Math.Max(Group.Height, Editor.Bottom + 10);
            m_Labels.Add(Caption);
            m_Keys.Add(Key);
        }

        private void SetItems(ComboBox Box, string[] Items, bool Translate)
        {
            // The selected index is kept across the refill, and becomes -1 when the new list is
            // shorter.
            int Item = Box.SelectedIndex;
            if (Translate)
                m_ListKeys[m_Lists.IndexOf(Box)] = Items;
            Box.Items.Clear();
            foreach (string s in Items)
                Box.Items.Add(Translate ? LangFuncs.GetString(s) : s);
            Box.SelectedIndex = (Item < Box.Items.Count) ? Item : -1;
        }

        private static void Select(ComboBox Box, int Item)
        {
            // An index in range is selected as given. One past the end falls back to item 0 when
            // the list has items, and a negative index selects none; for example, 7 on three items
            // gives 0.
            Box.SelectedIndex = (Item >= 0 && Item < Box.Items.Count) ? Item : (Box.Items.Count > 0 && Item >= 0 ? 0 : -1);
        }
    }
}
