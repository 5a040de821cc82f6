/*
 * Edits one digital input's settings per tab: its name, its description and two event slots. These
 * are built as CfgData fields, loaded from PR20_Global.DICfg[Index] by GetCfgData, and written
 * back by ApplyCfgData. InitialTabs takes the tab count from PR20_Global.m_nDI. InitCfgData
 * creates the fields and hooks a name-uniqueness check, and SetItems fills the event choice lists.
 * Each override does its own work and then calls the base method.
 */
using System;
using ControlsLib;
using DataStore;
using StrCaptoin = ControlsLib.StringDictionary_Caption;
using StrOptions = ControlsLib.StringDictionary_Options;
using StrMessages = ControlsLib.StringDictionary_Messages;

namespace PR20_Lib
{
    class Cfg_DI : Cfg_Base
    {
        private CfgData m_Name;
        private CfgData m_Desc;
        private CfgData m_Event;
        /// <summary>
        /// The event arrays have two fixed slots. GetCfgData and ApplyCfgData index them by
        /// position in DICfg[...].m_Alm, so they expect at most two alarms per input.
        /// </summary>
        private CfgData[] m_No = new CfgData[2];
        private CfgData[] m_EType = new CfgData[2];
        private CfgData[] m_ELOG = new CfgData[2];
        private CfgData[] m_EJ1 = new CfgData[2];
        private CfgData[] m_EJ2 = new CfgData[2];
        public Cfg_DI()
        {
        }

        public override void InitialTabs()
        {
            m_Tabs = PR20_Global.m_nDI;

            base.InitialTabs();
        }

        public override void InitCfgData()
        {
            m_Name = new CfgData("Name", CfgData.DataType.STRING);
            m_Name.MaxStringLen = 18;
            m_Desc = new CfgData("Desc", CfgData.DataType.STRING);
            m_Event = new CfgData("Events", CfgData.DataType.SUBTITLE);

            // InitEventData fills each slot through ref, and the Events subtitle is passed along
            // with them.
            for (int i = 0; i < 2; i++)
                InitEventData(i, m_Event, ref m_No[i], ref m_EType[i], ref m_ELOG[i], ref m_EJ1[i], ref m_EJ2[i]);
            
            m_Name.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_Name_OnCheckSyntax);
            base.InitCfgData();
        }

        /// <summary>
        /// Fails when any other DI entry already has the same name, using exact, case-sensitive
        /// equality. The entry at TabIdx is skipped, so saving an unchanged name passes. For
        /// example, if DI 3 is named "Pump" and tab 0 enters "Pump", it returns false and sets
        /// s_ErrorMsg.
        /// </summary>
        bool m_Name_OnCheckSyntax(CfgData cfg)
        {
            string tagName = m_Name.GetTextData();
            TagData tag = null;
            for (int i = 0; i < PR20_Global.DICfg.Length; i++)
            {
                tag = PR20_Global.DICfg[i].m_Tag;
                if (i != TabIdx && tagName == tag.m_Name)
                {
                    CfgData.s_ErrorMsg = "Name is conflicted!";
                    return false;
                }
            }
            return true;
        }

        public override void SetItems()
        {
            for (int i = 0; i < 2; i++)
            {
                m_EType[i].SetItems(Cfg_Base.EventTypeTable_DI);
                m_ELOG[i].SetItems(Cfg_Base.EventLogTable);
            }
            
            base.SetItems();
        }

        public override void GetCfgData(int Index)
        {
            TagData tag = PR20_Global.DICfg[Index].m_Tag;
            AlarmData[] alms = PR20_Global.DICfg[Index].m_Alm;
            
            m_Name.SetTextData(tag.m_Name);
            m_Desc.SetTextData(tag.m_Desc);
            for( int i=0; i<alms.Length; i++ )
                GetEventData(alms[i], 0, m_EType[i],null, m_ELOG[i], m_EJ1[i], m_EJ2[i], null);

            base.GetCfgData(Index);
            // After loading, the title bar shows the digital-input caption with this input's
            // index.
            RealtimePageCtrl.m_TitleBar.ShowStatus(StrCaptoin.Caption.SYSM_RD_DIGITAL, Index);
        }

        public override bool ApplyCfgData(int Idx)
        {
            TagData tag = PR20_Global.DICfg[Idx].m_Tag;
            AlarmData[] alms = PR20_Global.DICfg[Idx].m_Alm;

            // This must run before ApplyTextData overwrites tag.m_Name, so that UpdateTagName
            // receives both the old name and the new name.
            ControlsLib.GlobalFunctions.UpdateTagName(tag.m_Name, m_Name.GetTextData());
            m_Name.ApplyTextData(ref tag.m_Name);
            m_Desc.ApplyTextData(ref tag.m_Desc);
            
            for( int i=0; i<alms.Length; i++ )
                ApplyEventData(alms[i], m_EType[i],null, m_ELOG[i], m_EJ1[i], m_EJ2[i], null);

            return base.ApplyCfgData(Idx);
        }

    }
}
