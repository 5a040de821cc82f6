using System;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// Message page: the texts of the messages that the "Log Message", "Send Email" and
    /// "Send SMS" jobs use (PR20_Global.MsgCfg). The page is its own pCfgMsg, so moving to
    /// another message shows its number in the title bar.
    /// </summary>
    class Cfg_Msg : Cfg_Base
    {
        private CfgData[] m_Msgs;

        public Cfg_Msg()
        {
            pCfgMsg = this;
        }

        public override void InitialTabs()
        {
            m_Tabs = 1;
            base.InitialTabs();
            tc.TabPages[0].Text = "Message";
        }

        public override void InitCfgData()
        {
            m_Msgs = new CfgData[PR20_Global.m_nMsg];
            for (int i = 0; i < m_Msgs.Length; i++)
            {
                m_Msgs[i] = new CfgData("Msg" + (i + 1).ToString(), CfgDef.TYPE_TEXT);
                m_Msgs[i].MaxStringLen = PR20_Global.MAX_MSG_LEN;
            }
            base.InitCfgData();
        }

        public override void GetCfgData(int Index)
        {
            for (int i = 0; i < m_Msgs.Length; i++)
                m_Msgs[i].SetTextData(PR20_Global.MsgCfg[i].m_Tag.ValueString);
            base.GetCfgData(Index);
            UpdateStatus();
        }

        public override bool ApplyCfgData(int Idx)
        {
            // ValueString is written back only for changed texts, so the flag covers them all.
            bool Modified = false;
            for (int i = 0; i < m_Msgs.Length; i++)
            {
                string Str = m_Msgs[i].GetTextData();
                if (Str != PR20_Global.MsgCfg[i].m_Tag.ValueString)
                {
                    PR20_Global.MsgCfg[i].m_Tag.ValueString = Str;
                    Modified = true;
                }
            }
            CfgData.s_Modified = Modified;
            return base.ApplyCfgData(Idx);
        }

        /// <summary>
        /// Shows the selected message's number, e.g. "Message 3".
        /// </summary>
        public void UpdateStatus()
        {
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_MSGCFG, ItemIdx);
        }
    }
}
