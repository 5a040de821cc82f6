using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The AO page: one tab per channel of RecorderGlobal.m_AOCfg (audit group 3). The output
    /// list offers the ranges of the channel's type (voltage or current, m_ChType), as 007 Cfg_AO
    /// does; an enabled output needs a valid expression.
    /// </summary>
    public class AOForm : PageForm
    {
        private FieldPanel m_Fields = new FieldPanel();
        private TextBox AODesc = new TextBox();
        private TextBox AOType = new TextBox();
        private ComboBox AOOutput = FieldPanel.NewList();
        private TextBox AOExpression = new TextBox();
        private TextBox AORangeLow = new TextBox();
        private TextBox AORangeHigh = new TextBox();

        public AOForm()
        {
            m_Fields.Add("S_TreeItemDesc", AODesc);
            m_Fields.Add("Type", AOType).ReadOnly = true;
            m_Fields.Add("Menu_Output", AOOutput);
            m_Fields.Add("Expression", AOExpression);
            m_Fields.AddRow("S_TreeItemRange", AORangeLow, AORangeHigh);
            m_Editor = m_Fields;
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemAO");
            m_Fields.GetMultiLanguage();
        }

        public void CreateTagList()
        {
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemAO"), RecorderGlobal.m_PR30_AO), RecorderGlobal.m_AOIdx);
        }

        public void GetAOData(int Idx)
        {
            SelectTab(Idx);
        }

        protected override void GetEntry(int Idx)
        {
            TagData Tag = RecorderGlobal.m_AOCfg[Idx].m_Tag;
            RecorderGlobal.m_AOIdx = Idx;
            AODesc.Text = Tag.m_Desc;
            AOType.Text = LangFuncs.GetString(IsVoltage(Tag) ? "Voltage" : "Current");
            AOOutput.Items.Clear();
            AOOutput.Items.Add(LangFuncs.GetString("Disable"));
            if (IsVoltage(Tag))
                AOOutput.Items.AddRange(new string[] { "0-5V", "1-5V", "0-10V" });
            else
                AOOutput.Items.AddRange(new string[] { "0-20mA", "4-20mA" });
            FieldPanel.Select(AOOutput, Tag.m_ScaleIdx);
            AOExpression.Text = Tag.m_MathExpr;
            AORangeLow.Text = PageEdit.Format(Tag.m_RangeLow, Tag.m_Decimal);
            AORangeHigh.Text = PageEdit.Format(Tag.m_RangeHigh, Tag.m_Decimal);
        }

        protected override bool ApplyEntry()
        {
            return ApplyAOData();
        }

        /// <summary>
        /// Writes the channel shown back. An enabled output (not Disable) with an empty or invalid
        /// expression, or a range that is not a number, is refused. The decimals of the range come
        /// from the text typed; an enabled output takes its scale low/high from the AO V/I table.
        /// </summary>
        public bool ApplyAOData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_AOIdx;
            int Error = 0;
            if (tabControl1.TabCount == 0)
                return true;
            TagData Tag = RecorderGlobal.m_AOCfg[Idx].m_Tag;
            string Ch = "." + Idx.ToString();
            if (AOOutput.SelectedIndex > 0)
            {
                if (AOExpression.Text == "")
                {
                    PageEdit.Refuse(LangFuncs.GetString("EmptyMsg").Replace("__", LangFuncs.GetString("Expression")), AOExpression);
                    return false;
                }
                // the names an expression may use (channel codes or aliases, as the instrument sets)
                InstrumentForm.MathCtrlAddTag();
                if (!new MathCtrl().CompileExpression(AOExpression.Text, ref Error))
                {
                    PageEdit.Refuse(LangFuncs.GetString("InvalidMsg").Replace("__", LangFuncs.GetString("Expression")), AOExpression);
                    return false;
                }
            }
            if (!PageEdit.IsNumber(AORangeLow, LangFuncs.GetString("S_TreeItemRange"), false) || !PageEdit.IsNumber(AORangeHigh, LangFuncs.GetString("S_TreeItemRange"), false))
                return false;

            PageEdit.Text(ref Tag.m_Desc, AODesc, "3.1" + Ch);
            PageEdit.Combo(ref Tag.m_ScaleIdx, AOOutput, "3.3" + Ch);
            PageEdit.Text(ref Tag.m_MathExpr, AOExpression, "3.4" + Ch);
            byte Dec = (byte)PR20_Lib.PR20_Global.GetDecimal(AORangeLow.Text.Trim(), AORangeHigh.Text.Trim());
            double Low = PageEdit.ToNumber(AORangeLow.Text), High = PageEdit.ToNumber(AORangeHigh.Text);
            if (Tag.m_RangeLow != Low || Tag.m_RangeHigh != High || Tag.m_Decimal != Dec)
            {
                // low, high and decimals are the one Range leaf
                RecorderGlobal.WriteSecurityInfo("3.5" + Ch, PageEdit.Format(Tag.m_RangeLow, Tag.m_Decimal) + "~" + PageEdit.Format(Tag.m_RangeHigh, Tag.m_Decimal));
                Tag.m_RangeLow = Low;
                Tag.m_RangeHigh = High;
                Tag.m_Decimal = Dec;
                RecorderGlobal.m_Modified = true;
            }
            if (Tag.m_ScaleIdx > 0)
            {
                Int16[,] Table = IsVoltage(Tag) ? PR20_Lib.PR20_Global.AO_V_Table : PR20_Lib.PR20_Global.AO_I_Table;
                Tag.m_ScaleLow = Table[Tag.m_ScaleIdx - 1, 0];
                Tag.m_ScaleHigh = Table[Tag.m_ScaleIdx - 1, 1];
            }
            return true;
        }

        private static bool IsVoltage(TagData Tag)
        {
            return Tag.m_ChType == AI_ChType.CH_TYPE_AO_V;
        }
    }
}
