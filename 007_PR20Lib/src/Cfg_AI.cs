using System;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// Configuration page for one analog input, one tab per input (TagCfg[TabIdx]): name,
    /// description, unit, decimals and scale, the moving-average filter, the logging settings and
    /// five events with hysteresis. Built like Cfg_Math's pages.
    /// </summary>
    class Cfg_AI : Cfg_Base
    {
        /// <summary>
        /// Filter setting n averages over n * 10 samples (Filter.Reset); 0 is off.
        /// </summary>
        static String[] FilterTable = { "Off", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

        private CfgData m_Name, m_Desc, m_Scale, m_Unit, m_Decimal, m_SclLow, m_SclHigh, m_Filter;
        private CfgData m_Log, m_DataType, m_Trigger, m_Method, m_Speed, m_Tolerance, m_Event;
        private CfgData[] m_No = new CfgData[5];
        private CfgData[] m_EType = new CfgData[5];
        private CfgData[] m_ESP = new CfgData[5];
        private CfgData[] m_ELOG = new CfgData[5];
        private CfgData[] m_EJ1 = new CfgData[5];
        private CfgData[] m_EJ2 = new CfgData[5];
        private CfgData[] m_EHyst = new CfgData[5];

        public Cfg_AI()
        {
        }

        public override void InitialTabs()
        {
            m_Tabs = PR20_Global.m_nAI;
            base.InitialTabs();
        }

        public override void InitCfgData()
        {
            m_Name = new CfgData("Name", CfgDef.TYPE_TEXT);
            m_Name.MaxStringLen = PR20_Global.MAX_NAME_LEN;
            m_Desc = new CfgData("Desc", CfgDef.TYPE_TEXT);
            m_Desc.MaxStringLen = PR20_Global.MAX_DESC_LEN;
            m_Scale = new CfgData("Scale");
            m_Unit = new CfgData("Unit", CfgDef.TYPE_TEXT, m_Scale);
            m_Unit.MaxStringLen = PR20_Global.MAX_UNIT_LEN;
            m_Decimal = new CfgData("Decimal", CfgDef.TYPE_SELECT, m_Scale);
            m_SclLow = new CfgData("Low", CfgDef.TYPE_VALUE, m_Scale);
            m_SclHigh = new CfgData("High", CfgDef.TYPE_VALUE, m_Scale);
            m_Filter = new CfgData("Filter", CfgDef.TYPE_SELECT);

            m_Log = new CfgData("Log");
            m_DataType = new CfgData("DataType", CfgDef.TYPE_SELECT, m_Log);
            m_Trigger = new CfgData("Trigger", CfgDef.TYPE_SELECT, m_Log);
            m_Method = new CfgData("Method", CfgDef.TYPE_SELECT, m_Log);
            m_Speed = new CfgData("Speed", CfgDef.TYPE_SELECT, m_Log);
            m_Tolerance = new CfgData("Tolerance", CfgDef.TYPE_VALUE, m_Log);

            m_Event = new CfgData("Events");
            for (int i = 0; i < 5; ++i)
            {
                InitEventData(i, m_Event, ref m_No[i], ref m_EType[i], ref m_ESP[i], ref m_ELOG[i],
                        ref m_EJ1[i], ref m_EJ2[i], ref m_EHyst[i]);
                m_EType[i].OnChange += new CfgData.DataChangeDelegate(m_EType_OnChange);
            }
            m_Trigger.OnChange += new CfgData.DataChangeDelegate(m_Trigger_OnChange);
            m_Name.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_Name_OnCheckSyntax);
            m_SclHigh.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_SclHigh_OnCheckSyntax);
            base.InitCfgData();
        }

        public override void SetItems()
        {
            m_Decimal.SetItems(DecTable);
            m_Filter.SetItems(FilterTable);
            m_DataType.SetItems(DataTypeTable);
            m_Trigger.SetItems(TriggerTable);
            m_Method.SetItems(MethodTable);
            m_Speed.SetItems(SpeedTable);
            for (int i = 0; i < m_EType.Length; ++i)
            {
                m_EType[i].SetItems(EvntTypeTable);
                m_ESP[i].SetItems(ROCTable);
                m_ELOG[i].SetItems(EventLogTable);
            }
            base.SetItems();
        }

        void m_Trigger_OnChange(CfgData cfg)
        {
            TriggerChange(cfg, m_Method, m_Speed, m_Tolerance);
        }

        void m_EType_OnChange(CfgData cfg)
        {
            EventTypeChange(cfg, m_EType, m_ESP, m_EHyst);
        }

        /// <summary>
        /// The name must not be empty or used by another analog input.
        /// </summary>
        bool m_Name_OnCheckSyntax(CfgData cfg)
        {
            string Name = m_Name.GetTextData();
            string ErrMsg = "";
            if (Name == "") ErrMsg = "Name can not be empty!";
            for (int i = 0; i < PR20_Global.m_nAI && ErrMsg == ""; ++i)
                if (i != TabIdx && Name == PR20_Global.TagCfg[i].m_Tag.m_Name) ErrMsg = "Name is conflicted!";
            CfgData.s_ErrorMsg = ErrMsg;
            return ErrMsg == "";
        }

        bool m_SclHigh_OnCheckSyntax(CfgData cfg)
        {
            if (PR20_Global.GetStrValue(m_SclHigh.GetTextData()) <= PR20_Global.GetStrValue(m_SclLow.GetTextData()))
            {
                CfgData.s_ErrorMsg = "High must be above Low!";
                return false;
            }
            return true;
        }

        public override void GetCfgData(int Idx)
        {
            TagData tagCfg = PR20_Global.TagCfg[Idx].m_Tag;
            AlarmData[] aCfg = PR20_Global.TagCfg[Idx].m_Alm;
            int Dec = tagCfg.m_Decimal;
            m_Name.SetTextData(tagCfg.m_Name);
            m_Desc.SetTextData(tagCfg.m_Desc);
            m_Unit.SetTextData(tagCfg.m_Unit);
            m_Decimal.SetSelectData(Dec);
            m_SclLow.SetTextData(PR20_Global.GetValueStr(tagCfg.m_ScaleLow, Dec, true));
            m_SclHigh.SetTextData(PR20_Global.GetValueStr(tagCfg.m_ScaleHigh, Dec, true));
            m_Filter.SetSelectData(tagCfg.m_Filter);
            m_DataType.SetSelectData(tagCfg.m_DataType);
            m_Trigger.SetSelectData(tagCfg.m_Trigger);
            m_Method.SetSelectData(tagCfg.m_Method);
            m_Speed.SetSelectData(tagCfg.m_Speed);
            m_Tolerance.SetTextData(PR20_Global.GetValueStr(tagCfg.m_Tolerance, tagCfg.m_ToleDecimal, true));
            for (int i = 0; i < aCfg.Length; ++i)
                GetEventData(aCfg[i], Dec, m_EType[i], m_ESP[i], m_ELOG[i], m_EJ1[i], m_EJ2[i], m_EHyst[i]);
            base.GetCfgData(Idx);
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_AI, Idx);
        }

        public override bool ApplyCfgData(int Idx)
        {
            TagData tagCfg = PR20_Global.TagCfg[Idx].m_Tag;
            AlarmData[] aCfg = PR20_Global.TagCfg[Idx].m_Alm;

            // The old name must still be in tagCfg.m_Name when the records' names are updated.
            ControlsLib.GlobalFunctions.UpdateTagName(tagCfg.m_Name, m_Name.GetTextData());
            m_Name.ApplyTextData(ref tagCfg.m_Name);
            m_Desc.ApplyTextData(ref tagCfg.m_Desc);
            m_Unit.ApplyTextData(ref tagCfg.m_Unit);
            m_Decimal.ApplySelData(ref tagCfg.m_Decimal);
            m_SclLow.ApplyTextData(ref tagCfg.m_ScaleLow);
            m_SclHigh.ApplyTextData(ref tagCfg.m_ScaleHigh);
            m_Filter.ApplySelData(ref tagCfg.m_Filter);
            m_DataType.ApplySelData(ref tagCfg.m_DataType);
            m_Trigger.ApplySelData(ref tagCfg.m_Trigger);
            m_Method.ApplySelData(ref tagCfg.m_Method);
            m_Speed.ApplySelData(ref tagCfg.m_Speed);
            m_Tolerance.ApplyTextData(ref tagCfg.m_Tolerance);
            tagCfg.m_ToleDecimal = (byte)PR20_Global.GetDecimal(m_Tolerance.GetTextData());
            for (int i = 0; i < aCfg.Length; ++i)
                ApplyEventData(aCfg[i], m_EType[i], m_ESP[i], m_ELOG[i], m_EJ1[i], m_EJ2[i], m_EHyst[i]);
            CfgData.ChangeNotify(CfgDef.CFG_AI, Idx);
            return base.ApplyCfgData(Idx);
        }
    }
}
