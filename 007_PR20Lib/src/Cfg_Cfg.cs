/*
 * Builds the top-level configuration menu and handles its function keys. InitCfgData lays out the
 * channel group, the tool group and the single menu entries. GetCfgData and ApplyCfgData move the
 * demo flag between PR20_Global and its option item. KeyFunc asks for confirmation before it
 * saves, loads or resets the configuration, and passes any other key to the base class.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ControlsLib.Interfaces;
using ControlsLib;
using DBLib	;
using DataStore;
using JerrysLib;

namespace PR20_Lib
{
    public class Cfg_Cfg : Cfg_Base
    {
        private CfgData m_Channel;
        private CfgData m_AI;
        private CfgData m_DI;
        private CfgData m_Math;
        private CfgData m_AO;
        private CfgData m_DO;
        private CfgData m_Tools;
        private CfgData m_Timer;
        private CfgData m_Counter;
        private CfgData m_Totalizer;
        private CfgData m_Clock;
        private CfgData m_Message;
        private CfgData m_Display;
        private CfgData m_Instrument;
        private CfgData m_Security;
        private CfgData m_Demo;
        private CfgData m_SystemInfo;

        public Config_Main pDlg = null;

        public Cfg_Cfg()
        {
        }

        /// <summary>
        /// Each child item takes its parent as the last constructor argument. AI, DI, Math, AO and
        /// DO are created under Channel, and Timer and Clock under Tools. The remaining entries
        /// have no parent.
        /// </summary>
        public override void InitCfgData()
        {
            m_Channel = new CfgData("Channel");
            m_AI = new CfgData("AI", CfgData.CfgEditing.MenuAI, m_Channel);
            m_DI = new CfgData("DI", CfgData.CfgEditing.MenuDI, m_Channel);
            m_Math = new CfgData("Math", CfgData.CfgEditing.MenuMath, m_Channel);
            m_AO = new CfgData("AO", CfgData.CfgEditing.MenuAO, m_Channel);
            m_DO = new CfgData("DO", CfgData.CfgEditing.MenuDO, m_Channel);

            m_Tools = new CfgData("Tools");
            m_Timer = new CfgData("Timer", CfgData.CfgEditing.MenuTimer, m_Tools);
            m_Clock = new CfgData("Clock", CfgData.CfgEditing.MenuClock, m_Tools);

            m_Message = new CfgData("Message", CfgData.CfgEditing.MenuMessage);

            m_Display = new CfgData("Display", CfgData.CfgEditing.MenuDisplay);

            m_Instrument = new CfgData("Instrument", CfgData.CfgEditing.MenuInstrument);
            m_Security = new CfgData("Security", CfgData.CfgEditing.MenuSecurity);
            m_Demo = new CfgData("Demo", CfgData.CfgEditing.Options);
            m_SystemInfo = new CfgData("SystemInfo", CfgData.CfgEditing.MenuSystemInfo);

            // Demo is the only Options item built here, so it is the only item given a selection
            // list.
            m_Demo.SetItems(EnableTable);
            base.InitCfgData();
        }

        // 从配置中获取数据
        public override void GetCfgData(int Index)
        {
            // The stored demo flag becomes the shown selection. ApplyCfgData does the reverse by
            // writing the selection back by reference. In both methods the base class handles the
            // rest afterwards.
            m_Demo.SetSelectData(PR20_Global.IsDemo);
            base.GetCfgData(Index);
        }
        // 将配置应用到系统对应对象
        public override bool ApplyCfgData(int Idx)
        {
            m_Demo.ApplySelData(ref PR20_Global.IsDemo);
            return base.ApplyCfgData(Idx);
        }

        public override void KeyFunc(Funcs funckey)        
        {
            string ErrMsg = "";
            if (funckey == Funcs.Save)
            {
                ErrMsg = "Do you want to save configuration to storage media?";
                if (( DataStore.GlobalFunctions.ShowMsg(ErrMsg,"Confirm",MessageBoxButtons.YesNo)== DialogResult.Yes))
                {
                    PR_Control.dlg.SetText("", "Saving Configuration....");
                    PR_Control.dlg.ShowDlg();
                    // DoEvents processes pending window messages, so the progress dialog just
                    // shown can paint before the save blocks the UI thread.
                    Application.DoEvents();
                     PR_Control.SaveConfig(DataStore.GlobalFunctions.ExternalStorage);
                     PR_Control.dlg.HideDlg();
                }
            }
            else if (funckey == Funcs.Load)
            {
                ErrMsg = "Do you want to load configuration from storage media?";
                if ((DataStore.GlobalFunctions.ShowMsg(ErrMsg, "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes))
                {
                    PR_Control.dlg.SetText("", "Loading Configuration....");
                    PR_Control.dlg.ShowDlg();
                    Application.DoEvents();
                     PR_Control.LoadConfig(DataStore.GlobalFunctions.ExternalStorage);
                    PR_Control.dlg.HideDlg();
                    // A successful load raises the static save flag, just as a default reset does
                    // below.
                    CfgData.s_SaveCfg = true;
                }
            }
            else if (funckey == Funcs.Default)
            {
                ErrMsg = "Do you want to set default configuration?";
                if ((DataStore.GlobalFunctions.ShowMsg(ErrMsg, "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes))
                {
                    // Defaults are loaded first and then pushed to the data processing through
                    // ApplyAllChange, so the running values match the reset configuration.
                    PR20_Global.LoadDefaultCfg(false);
                    DataProcessor.ApplyAllChange();
                    CfgData.s_SaveCfg = true;
                }
            }
            else
                base.KeyFunc(funckey);
            // This test sits outside the if/else chain. Enter is therefore handled by base.KeyFunc
            // first, and then refreshes pDlg when one is attached.
            if (funckey == Funcs.Enter)
            {
                if (pDlg != null)
                    pDlg.SetCfg();
            }
        }

    }

}
