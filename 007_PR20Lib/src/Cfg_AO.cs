/*
 * Edits the settings of one analog output channel: description, type, output scale, math
 * expression and low/high range. InitCfgData builds the fields once. GetCfgData loads them from
 * the channel at the given index in PR20_Global.AOCfg. ApplyCfgData writes them back, derives the
 * decimal count and scale limits, and passes the channel to DataProcessor only when something
 * changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DataStore;

namespace PR20_Lib
{
	class Cfg_AO : Cfg_Base
	{
		private CfgData m_Desc;
		private CfgData m_Type;
		private CfgData m_Output;
		private CfgData m_Express;
		private CfgData m_Range;
		private CfgData m_RngLo;
		private CfgData m_RngHi;

		public Cfg_AO() : base() { }
	
		public override void InitialTabs()
		{
			// The tab count comes from the number of analog outputs and must be set before the
			// base class builds the tabs.
			m_Tabs = PR20_Global.m_nAO;

			base.InitialTabs();
		}

		public override void InitCfgData()
		{
			m_Desc = new CfgData("Desc", CfgData.CfgDataTypes.Text);

			m_Type = new CfgData("Type", CfgData.CfgDataTypes.Value);

			m_Output = new CfgData("Output", CfgData.CfgDataTypes.Select);

			m_Express = new CfgData("Expression", CfgData.CfgDataTypes.Expression);
			m_Express.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_Express_OnCheckSyntax);

			m_Range = new CfgData("Range");

			m_RngLo = new CfgData("Low", CfgData.CfgDataTypes.Number, m_Range);

			m_RngHi = new CfgData("High", CfgData.CfgDataTypes.Number, m_Range);

			base.InitCfgData();
		}

		bool m_Express_OnCheckSyntax(CfgData cfg)
		{
			// Selection 0 is Disable, so an expression is required only when an output scale is
			// chosen.
			if (m_Output.GetSelect() > 0 && m_Express.GetTextData() == "")
			{
				CfgData.s_ErrorMsg = m_Express.GetTitle() + " cannot be empty!";
				return false;
			}
			else
				return true;
		}

		public override void GetCfgData(int Index)
		{
			TagData aoCfg = PR20_Global.AOCfg[Index].m_Tag;

			m_Desc.SetTextData(aoCfg.m_Desc);

			// The list is rebuilt for each channel so that index 0 is always Disable, while the
			// scale entries depend on the channel type.
			m_Output.m_Items.Clear();
			m_Output.m_Items.Add("Disable");
			if (aoCfg.m_ChType == AI_ChType.CH_TYPE_AO_V)
			{
				m_Type.SetTextData("Voltage");
				m_Output.m_Items.AddRange(new string[] { "0-5V", "1-5V", "0-10V" });
			}
			else
			{
				m_Type.SetTextData("Current");
				m_Output.m_Items.AddRange(new string[] { "0-20mA", "4-20mA" });
			}

			m_Output.SetSelectData(aoCfg.m_ScaleIdx);

			m_Express.SetTextData(aoCfg.m_MathExpr);

			int dec = aoCfg.m_Decimal;
			m_RngLo.SetTextData(PR20_Global.GetValueStr(aoCfg.m_RangeLow, dec, true));
			m_RngHi.SetTextData(PR20_Global.GetValueStr(aoCfg.m_RangeHigh, dec, true));

			base.GetCfgData(Index);

			RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_AO, Index);  // Show which AO is configurating
		}

		public override bool ApplyCfgData(int Idx)
		{
			TagData aoCfg = PR20_Global.AOCfg[Idx].m_Tag;

			m_Desc.ApplyTextData(ref aoCfg.m_Desc);

			m_Output.ApplySelData(ref aoCfg.m_ScaleIdx);

			m_Express.ApplyTextData(ref aoCfg.m_MathExpr);

			string strRngLo = m_RngLo.GetTextData();
			string strRngHi = m_RngHi.GetTextData();
			// The decimal count is taken from the typed range strings before they are converted,
			// so stored precision follows what was entered.
			aoCfg.m_Decimal = (byte)PR20_Global.GetDecimal(strRngLo, strRngHi);
			m_RngLo.ApplyTextData(ref aoCfg.m_RangeLow);
			m_RngHi.ApplyTextData(ref aoCfg.m_RangeHigh);

			// Because index 0 is Disable, table rows are ScaleIdx - 1; for example "4-20mA" is
			// selection 2 and reads row 1 of AO_I_Table. "Disable" contains neither "mA" nor "V",
			// so it leaves the scale limits unchanged.
			string outputStr = m_Output.GetSelText();
			if (outputStr.Contains("mA"))
			{
				aoCfg.m_ScaleLow = PR20_Global.AO_I_Table[aoCfg.m_ScaleIdx - 1, 0];
				aoCfg.m_ScaleHigh = PR20_Global.AO_I_Table[aoCfg.m_ScaleIdx - 1, 1];
			}
			else if (outputStr.Contains("V"))
			{
				aoCfg.m_ScaleLow = PR20_Global.AO_V_Table[aoCfg.m_ScaleIdx - 1, 0];
				aoCfg.m_ScaleHigh = PR20_Global.AO_V_Table[aoCfg.m_ScaleIdx - 1, 1];
			}

			if (CfgData.s_Modified)
			{
				DataProcessor.ApplyAO(Idx);
			}

			return base.ApplyCfgData(Idx);
		}
	}
}
