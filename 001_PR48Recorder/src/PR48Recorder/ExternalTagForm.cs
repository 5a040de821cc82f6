using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The external (Modbus) tag page: one tab per tag of RecorderGlobal.m_ExtTagCfg (audit group
    /// 5): name, description, type, how it is logged, its Modbus value (the register value's type
    /// and range, mapped onto the actual unit and range), its 5 events and the log tolerance. A
    /// name that another channel has is refused.
    /// </summary>
    public class ExternalTagForm : PageForm
    {
        private FieldPanel m_Fields = new FieldPanel();
        private TextBox ExtName = new TextBox();
        private TextBox ExtDesc = new TextBox();
        private ComboBox ExtType = FieldPanel.NewList();
        private ComboBox ExtDataType = FieldPanel.NewList();
        private ComboBox ExtTrigger = FieldPanel.NewList();
        private ComboBox ExtMethod = FieldPanel.NewList();
        private ComboBox ExtSpeed = FieldPanel.NewList();
        private ComboBox ExtModbusType = FieldPanel.NewList();
        private TextBox ExtRegLow = new TextBox();
        private TextBox ExtRegHigh = new TextBox();
        private TextBox ExtUnit = new TextBox();
        private TextBox ExtLow = new TextBox();
        private TextBox ExtHigh = new TextBox();
        private TextBox ExtTolerance = new TextBox();
        private GroupBox m_EventGroup = new GroupBox();
        private EventEditor m_Events = new EventEditor(5, true);
        private TagEditors m_Tag;

        public ExternalTagForm()
        {
            m_Fields.Rows = 7;
            m_Tag = new TagEditors(m_Fields, "", ExtName, ExtDesc, ExtType, ExtDataType, ExtTrigger, ExtMethod, ExtSpeed);
            m_Fields.Add("S_ShowMessageModbusValue2...+Data Type", ExtModbusType);
            m_Fields.AddRow("S_FormMessageModbusRegister...", ExtRegLow, ExtRegHigh);
            m_Fields.Add("S_FormMessageActual...+Unit", ExtUnit);
            m_Fields.AddRow("S_FormMessageActual...", ExtLow, ExtHigh);
            m_Fields.Add("Tolerance", ExtTolerance);
            m_Events.PutInGroup(m_EventGroup);
            m_Fields.AddBelow(m_EventGroup);
            m_Editor = m_Fields;
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemExternal");
            m_Fields.GetMultiLanguage();
            m_EventGroup.Text = LangFuncs.GetString("Events");
            m_Tag.GetMultiLanguage();
            FieldPanel.SetItems(ExtModbusType, "Integer", "Floating Point");
            m_Events.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            SetTabs(TagNames(RecorderGlobal.m_ExtTagCfg), RecorderGlobal.m_ExternalTagIdx);
        }

        public void GetExtTagData(int Idx)
        {
            SelectTab(Idx);
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { ExtName };
        }

        protected override void GetEntry(int Idx)
        {
            PRTagCfg Cfg = RecorderGlobal.m_ExtTagCfg[Idx];
            TagData Tag = Cfg.m_Tag;
            RecorderGlobal.m_ExternalTagIdx = Idx;
            m_Tag.GetTag(Tag);
            FieldPanel.Select(ExtModbusType, Tag.m_ModbusType);
            ExtRegLow.Text = PageEdit.AsStored(Tag.m_ScaleLow);
            ExtRegHigh.Text = PageEdit.AsStored(Tag.m_ScaleHigh);
            ExtUnit.Text = Tag.m_Unit;
            ExtLow.Text = PageEdit.Format(Tag.m_RangeLow, Tag.m_Decimal);
            ExtHigh.Text = PageEdit.Format(Tag.m_RangeHigh, Tag.m_Decimal);
            ExtTolerance.Text = PageEdit.Format(Tag.m_Tolerance, Tag.m_ToleDecimal);
            m_Events.GetEvents(Cfg.m_Alm, Tag.m_Decimal);
        }

        protected override bool ApplyEntry()
        {
            return ApplyExtTagData();
        }

        /// <summary>
        /// Writes the tag shown back; a name another channel has (or none), or a range, tolerance,
        /// setpoint or hysteresis that is not a number, is refused. The decimals of the actual
        /// range and of the tolerance come from the text typed.
        /// </summary>
        public bool ApplyExtTagData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_ExternalTagIdx;
            if (tabControl1.TabCount == 0)
                return true;
            PRTagCfg Cfg = RecorderGlobal.m_ExtTagCfg[Idx];
            TagData Tag = Cfg.m_Tag;
            string Ch = "." + Idx.ToString();
            if (!PageEdit.IsNameFree(Tag, ExtName))
                return false;
            TextBox[] Numbers = { ExtRegLow, ExtRegHigh, ExtLow, ExtHigh, ExtTolerance };
            string[] Captions = { "S_FormMessageModbusRegister...", "S_FormMessageModbusRegister...", "S_FormMessageActual...", "S_FormMessageActual...", "Tolerance" };
            for (int i = 0; i < Numbers.Length; i++)
                if (!PageEdit.IsNumber(Numbers[i], LangFuncs.GetString(Captions[i]), false))
                    return false;
            if (!m_Events.CheckEvents())
                return false;

            m_Tag.ApplyTag(Tag, "5.", 1, Ch, tabControl1.TabPages[Idx]);
            PageEdit.Combo(ref Tag.m_ModbusType, ExtModbusType, "5.8" + Ch);
            PageEdit.Number(ref Tag.m_ScaleLow, ExtRegLow, PageEdit.StoredDecimals(Tag.m_ScaleLow), "5.9" + Ch);
            PageEdit.Number(ref Tag.m_ScaleHigh, ExtRegHigh, PageEdit.StoredDecimals(Tag.m_ScaleHigh), "5.10" + Ch);
            PageEdit.Text(ref Tag.m_Unit, ExtUnit, "5.11" + Ch);
            PageEdit.Number(ref Tag.m_RangeLow, ExtLow, Tag.m_Decimal, "5.12" + Ch);
            PageEdit.Number(ref Tag.m_RangeHigh, ExtHigh, Tag.m_Decimal, "5.13" + Ch);
            PageEdit.Number(ref Tag.m_Tolerance, ExtTolerance, Tag.m_ToleDecimal, "5.69" + Ch);
            m_Events.ApplyEvents("5", 14, Ch);
            if (Tag.m_Decimal != Decimals(ExtLow.Text, ExtHigh.Text) || Tag.m_ToleDecimal != Decimals(ExtTolerance.Text))
            {
                Tag.m_Decimal = Decimals(ExtLow.Text, ExtHigh.Text);
                Tag.m_ToleDecimal = Decimals(ExtTolerance.Text);
                RecorderGlobal.m_Modified = true;
            }
            return true;
        }

        // The decimals typed: the most of the texts' (007 PR20_Global.GetDecimal).
        private static byte Decimals(params string[] Texts)
        {
            int Dec = 0;
            foreach (string Text in Texts)
                Dec = Math.Max(Dec, PR20_Lib.PR20_Global.GetDecimal(Text.Trim()));
            return (byte)Dec;
        }
    }
}
