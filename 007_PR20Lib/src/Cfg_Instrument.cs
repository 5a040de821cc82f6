/*
 * Defines the instrument settings page and pushes its saved values to the device, plus several
 * plain configuration holder classes. InitCfgData builds the CfgData items and wires their change
 * handlers. SetItems fills each item's choice list. GetCfgData copies values from
 * DataStore.GlobalFunctions.Instrument and PR20_Global into the items, and ApplyCfgData copies
 * them back. When CfgData.s_Modified is set, ApplySystem pushes the stored values to the title
 * bar, the language, the beep, backlight and screen saver tags, the TCP/IP registry values and a
 * network adapter rebind. The choice lists and the stored values are linked only by index, so
 * SetItems, GetCfgData and ApplyCfgData must change together.
 */
using System;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using JLib.Stream;

using Microsoft.Win32;
using JLkTool;
using System.Runtime.InteropServices;

namespace PR20_Lib
{
    internal class Cfg_Instrument : Cfg_Base
    {
        private const int INVALID_HANDLE_VALUE = (-1);
        /// <summary>
        /// OPEN_EXISTING and FILE_ATTRIBUTE_NORMAL are the creation and attribute arguments
        /// UpdatAdapter passes to CreateFile when it opens the NDS0: device.
        /// </summary>
        private const UInt32 OPEN_EXISTING = 0x00000003;
        /// <summary>
        /// Control code that UpdatAdapter sends through DeviceIoControl, with the adapter name as
        /// the input buffer.
        /// </summary>
        private const uint IOCTL_NDIS_REBIND_ADAPTER = 0x17002E;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        CfgData m_Name, m_Lang;
        CfgData m_Security, m_Logout, m_PswValidTime, m_SecurityControl;
        CfgData m_Dump, m_Clear, m_Operate, m_Config, m_Stop, m_Shutdown;
        /// <summary>
        /// The order here is the order of cfg.m_SecurityLevels. Entry i of this array is read from
        /// and written to m_SecurityLevels[i], so reordering it would move levels between
        /// functions.
        /// </summary>
        CfgData[] m_Levels = null;
        CfgData m_Batch;
        CfgData m_Volume;
        CfgData m_ToolBar,m_AutoHide;
        CfgData m_ScanPage, m_IdleTime, m_ScanRate;
        CfgData m_LCD, m_Bright, m_ScreenSaver;
        CfgData m_Communication;
        CfgData m_Ethernet, m_IP, m_IPAddr, m_SubnetMask, m_Gateway, m_DNS,m_MdsPort;
        CfgData m_RS232;
        /// <summary>
        /// Each per-port array holds two entries: index 0 is COM1 and index 1 is COM2, matching the
        /// m_Com1_* and m_Com2_* fields used in GetCfgData and ApplyCfgData.
        /// </summary>
        CfgData[] m_Com;
        CfgData[] m_Type, m_NodeAddr, m_BaudRate, m_Format;
        CfgData m_SMS, m_SMSFormat, m_MobilePhone;
        /// <summary>
        /// Ten phone entries, mirrored one to one with PR20_Global.m_Phone in GetCfgData and
        /// ApplyCfgData.
        /// </summary>
        CfgData[] m_Phones;
        CfgData m_Email, m_SmtpServer, m_Host, m_SmtpPort, m_User, m_FromAddr, m_From, m_To;
        /// <summary>
        /// Ten recipient entries, mirrored one to one with PR20_Global.m_EmailAddrList.
        /// </summary>
        CfgData[] m_ToAddr;
        CfgData m_SP, m_ELOG, m_Job1, m_Job2, m_Events;
        CfgData m_Internal,m_External,m_SD,m_USB;

        /// <summary>
        /// Native entry points from coredll.dll used by ApplyIOCtrl and UpdatAdapter to flush the
        /// registry and talk to the network driver.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "RegFlushKey", SetLastError = true)]
        public static extern int RegFlushKey(uint hKey);
        [DllImport("coredll.dll", EntryPoint = "CreateFileW")]
        unsafe public static extern IntPtr CreateFile(String lpFileName,
            uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition,
            uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("CoreDll.dll", EntryPoint = "DeviceIoControl")]
        unsafe public static extern bool DeviceIoControl(
            IntPtr m_handle,
            uint dwIoControlCode,
            byte[] npInBuffer,
            uint nInBufferSize,
            byte[] lpOutBuffer,
            uint nOutBufferSize,
            ref uint lpBytesReturned,
            IntPtr lpOverlapped);
        [DllImport("coredll.dll", EntryPoint = "CloseHandle")]
        unsafe public static extern int CloseHandle(IntPtr m_handle);
        [DllImport("EthernetNative.dll", EntryPoint = "UpdateTCP")]
        unsafe private static extern void UpdateTCP(byte[] TcpName, int m_Handle);

        public Cfg_Instrument()
        {
        }
        public override void InitialTabs()
        {
            // The tab count must be set before base.InitialTabs runs so that tc has page 0 when
            // its text is set on the next lines.
            m_Tabs = 1;
            base.InitialTabs();
            tc.TabPages[0].Text = "Instrument";
        }
        public override void InitCfgData()
        {
            // The name is limited to 9 characters; ApplySystem shows it as the title bar text.
            m_Name = new CfgData("Name", CfgData.DataType.Text);
            m_Name.MaxStringLen = 9;
            m_Lang = new CfgData("Language", CfgData.DataType.Select);

            m_Security = new CfgData("Security", CfgData.DataType.Select);
            // Items given a third argument are nested under that earlier item; the OnChange
            // handlers below show or hide these nested items as whole groups.
            m_Logout = new CfgData("Logout", CfgData.DataType.Select, m_Security);
            m_PswValidTime = new CfgData("Password validity", CfgData.DataType.Select, m_Security);
            m_SecurityControl = new CfgData("Security Level of Functions", CfgData.DataType.String, m_Security);
            m_Dump = new CfgData("Dump", CfgData.DataType.Select, m_SecurityControl);
            m_Clear = new CfgData("Clear", CfgData.DataType.Select, m_SecurityControl);
            m_Operate = new CfgData("Operate", CfgData.DataType.Select, m_SecurityControl);
            m_Config = new CfgData("Config", CfgData.DataType.Select, m_SecurityControl);
            m_Stop = new CfgData("Stop", CfgData.DataType.Select, m_SecurityControl);
            m_Shutdown = new CfgData("Shutdown", CfgData.DataType.Select, m_SecurityControl);
            m_Levels = new CfgData[] { m_Dump, m_Clear, m_Operate, m_Config, m_Stop,m_Shutdown };
            m_Batch = new CfgData("Batch Control", CfgData.DataType.Select);
            // In demo mode the batch item is hidden, but it is still loaded and applied like the
            // others.
            if (PR_Control.TempForDemo) m_Batch.SetVisible(false);
            m_Volume = new CfgData("Volume", CfgData.DataType.Select);

            m_ToolBar = new CfgData("Tool Bar");
            m_AutoHide = new CfgData("AutoHide", CfgData.DataType.Select, m_ToolBar);

            m_ScanPage = new CfgData("Scan Page");
            m_IdleTime = new CfgData("Idle Time", CfgData.DataType.Select, m_ScanPage);
            m_ScanRate = new CfgData("Scan Rate", CfgData.DataType.Select, m_ScanPage);

            m_LCD = new CfgData("LCD");
            m_Bright = new CfgData("Brightness", CfgData.DataType.Select, m_LCD);
            m_ScreenSaver = new CfgData("Screen Saver", CfgData.DataType.Select, m_LCD);

            m_Communication = new CfgData("Communication");
            m_Ethernet = new CfgData("Ethernet", m_Communication);
            m_IP = new CfgData("IP", CfgData.DataType.Select, m_Ethernet);
            m_IPAddr = new CfgData("IP Address", CfgData.DataType.IPAddress, m_Ethernet);
            m_SubnetMask = new CfgData("Subnet Mask", CfgData.DataType.IPAddress, m_Ethernet);
            m_Gateway = new CfgData("Default Gateway", CfgData.DataType.IPAddress, m_Ethernet);
            m_DNS = new CfgData("DNS Server", CfgData.DataType.IPAddress, m_Ethernet);
            // The port is a free Value field. GetCfgData feeds it cfg.m_TcpPort.ToString(), and
            // ApplyTextData writes it back into the numeric field.
            m_MdsPort = new CfgData("Modbus TCP Port", CfgData.DataType.Value, m_Ethernet);
            
            m_RS232 = new CfgData("RS232/422/485", m_Communication);
            m_Com = new CfgData[2];
            m_Type = new CfgData[2];
            m_NodeAddr = new CfgData[2];
            m_BaudRate = new CfgData[2];
            m_Format = new CfgData[2];
            // One COM group is built per port. The loop bound comes from m_Com, so all five arrays
            // must keep the same length.
            for (int i = 0; i < m_Com.Length; i++)
            {
                m_Com[i] = new CfgData("COM" + (i + 1).ToString(), m_RS232);
                m_Type[i] = new CfgData("Type", CfgData.DataType.Select, m_Com[i]);
                m_NodeAddr[i] = new CfgData("Address", CfgData.DataType.Select, m_Com[i]);
                m_BaudRate[i] = new CfgData("Baud Rate", CfgData.DataType.Select, m_Com[i]);
                m_Format[i] = new CfgData("Data Format", CfgData.DataType.Select, m_Com[i]);
            }

            m_SMS = new CfgData("SMS", CfgData.DataType.String);
            m_SMSFormat = new CfgData("Format", CfgData.DataType.Select, m_SMS);
            m_MobilePhone = new CfgData("Recipient Mobile Phone No.(Example: +886912000000)", m_SMS);
            m_Phones = new CfgData[10];
            for (int i = 0; i < m_Phones.Length; i++)
            {
                m_Phones[i] = new CfgData((i + 1).ToString(), CfgData.DataType.Phone, m_MobilePhone);
            }

            m_Email = new CfgData("Email", CfgData.DataType.Select);
            m_SmtpServer = new CfgData("SMTP Server", m_Email);
            m_Host = new CfgData("Host", CfgData.DataType.Email, m_SmtpServer);
            m_SmtpPort = new CfgData("Port", CfgData.DataType.Value, m_SmtpServer);
            m_User = new CfgData("User", CfgData.DataType.Text, m_SmtpServer);
            m_FromAddr = new CfgData("Address",m_Email);            
            m_From = new CfgData("From", CfgData.DataType.Email, m_FromAddr);
            m_To = new CfgData("To", m_FromAddr);
            m_ToAddr = new CfgData[10];
            for (int i = 0; i < m_ToAddr.Length; i++)
            {
                m_ToAddr[i] = new CfgData((i + 1).ToString(), CfgData.DataType.Email, m_To);
            }

            m_Events = new CfgData("Memory Event");
            m_SP = new CfgData("SetPoint", CfgData.DataType.Select, m_Events);
            m_ELOG = new CfgData("Log", CfgData.DataType.Select, m_Events);
            m_Job1 = new CfgData("Job1", CfgData.DataType.Check, m_Events);
            m_Job2 = new CfgData("Job2", CfgData.DataType.Check, m_Events);

            // Handlers are attached only after every item they touch exists. Each handler reads
            // its item's current selection and sets the visibility of dependent items.
            m_Security.OnChange += new CfgData.DataChangeDelegate(m_Security_OnChange);
            m_IdleTime.OnChange += new CfgData.DataChangeDelegate(m_IdleTime_OnChange);
            m_IP.OnChange += new CfgData.DataChangeDelegate(m_IP_OnChange);
            for (int i = 0; i < m_Type.Length; i++) m_Type[i].OnChange += new CfgData.DataChangeDelegate(Cfg_Instrument_OnChange);
            m_Email.OnChange += new CfgData.DataChangeDelegate(m_Email_OnChange);
            // The base call comes last so it sees the full set of items and the attached handlers.
            base.InitCfgData();
        }
        void m_IP_OnChange(CfgData cfg)
        {
            // Only selection 1 shows the address, mask and gateway; the DNS and Modbus port fields
            // stay visible whatever is chosen. In ApplyIOCtrl, selection 0 is the one that writes
            // EnableDHCP as 1.
            bool fenable = (m_IP.GetSelect() == 1);
            m_IPAddr.SetVisible(fenable);
            m_SubnetMask.SetVisible(fenable);
            m_Gateway.SetVisible(fenable);
        }
        void m_Email_OnChange(CfgData cfg)
        {
            // Any selection above 0 (index 0 of EnableTable) shows both the SMTP server group and
            // the address group.
            m_SmtpServer.SetVisible(m_Email.GetSelect() > 0);
            m_FromAddr.SetVisible(m_Email.GetSelect() > 0);
        }

        void Cfg_Instrument_OnChange(CfgData cfg)
        {
            // Both COM type items share this handler, so the SMS group stays visible while either
            // port has type index 2 selected.
            m_SMS.SetVisible(m_Type[0].GetSelect() == 2 || m_Type[1].GetSelect() == 2);
        }
        void m_IdleTime_OnChange(CfgData cfg)
        {
            // Scan rate is shown only when an idle time is chosen, that is, when the selection is
            // not index 0.
            m_ScanRate.SetVisible(m_IdleTime.GetSelect() > 0);
        }
        void m_Security_OnChange(CfgData cfg)
        {
            // Selection 1 reveals logout, password validity and the function level group together.
            m_Logout.SetVisible(m_Security.GetSelect() == 1);
            m_PswValidTime.SetVisible(m_Security.GetSelect() == 1);
            m_SecurityControl.SetVisible(m_Security.GetSelect() == 1);
        }
        public override void SetItems()
        {
            // LangTable is refreshed here before it is used. ApplySystem reads
            // LangTable[cfg.m_Language] from a static context, so SetItems must have run before
            // ApplySystem.
            LangTable = DataStore.GlobalFunctions.GetLanguages().ToArray();
            m_Lang.SetItems(LangTable);
            m_Security.SetItems(SecurityTable);
            // In demo mode the second security entry is removed, so every later entry moves down
            // one index while the stored value is not remapped.
            if (PR_Control.TempForDemo) m_Security.m_Items.RemoveAt(1);
            for (int i = 0; i < m_Levels.Length; i++) m_Levels[i].SetItems(LevelTable);
            m_Batch.SetItems(EnableTable);
            // The generated lists are cleared first because SetItems may run more than once, and
            // the loop below only appends.
            m_Volume.m_Items.Clear();            
            m_IdleTime.m_Items.Clear();
            m_ScanRate.m_Items.Clear();
            m_Bright.m_Items.Clear();
            m_ScreenSaver.m_Items.Clear();            
            m_Logout.m_Items.Clear();
            m_PswValidTime.m_Items.Clear();                     

            // One pass of 0..30 builds several lists with different ranges. Logout gets
            // EnableTable[0] then "1 Min".."20 Min" (21 entries, index k = k minutes). Volume gets
            // EnableTable[0] then "1".."10". Idle time gets EnableTable[0] then "1 Min".."10 Min".
            // Scan rate gets "5 Sec".."30 Sec" (index k = k+5 seconds). Brightness gets "0".."6".
            // Screen saver gets EnableTable[0], "1 Min" and then "10 Min".."60 Min".
            for (int i=0;i<31;i++)
            {
                if (i < 20)
                {
                    if (i == 0) m_Logout.m_Items.Add(EnableTable[0]);
                    m_Logout.m_Items.Add((i + 1).ToString()+" Min");
                }
                if (i < 11)
                {
                    if (i==0)
                    {
                        m_Volume.m_Items.Add(EnableTable[0]);
                        m_IdleTime.m_Items.Add(EnableTable[0]);
                    }
                    else
                    {
                        m_Volume.m_Items.Add(i.ToString());
                        m_IdleTime.m_Items.Add(i.ToString()+" Min");
                    }
                }
                // Scan rate has no off entry, so index 0 already means 5 seconds; for example,
                // index 3 is "8 Sec".
                if (i >= 5) m_ScanRate.m_Items.Add(i.ToString() + " Sec");
                if (i < 7)
                {
                    m_Bright.m_Items.Add(i.ToString());
                    if (i == 0)
                    {
                        m_ScreenSaver.m_Items.Add(EnableTable[0]);
                        m_ScreenSaver.m_Items.Add("1 Min");
                    }
                    else m_ScreenSaver.m_Items.Add((i * 10).ToString() + " Min");
                }

            }
            m_PswValidTime.SetItems(PswTimeTable);
            m_AutoHide.SetItems(new string[]{EnableTable[0],"10S","20S","30S","60S"});

            m_IP.SetItems(IPTable);

            for (int i = 0; i < 2; i++)
            {
                m_Type[i].SetItems(ComTable);
                m_NodeAddr[i].m_Items.Clear();
                // Addresses run from 1 to 247, so index j stands for address j+1; for example,
                // stored index 0 shows "1".
                for (int j = 0; j < 247; j++) m_NodeAddr[i].m_Items.Add((j + 1).ToString());
                m_BaudRate[i].m_Items.Clear();
                // Baud rates are stored by index into BaudRateTable, so reordering that table
                // changes the meaning of saved port settings.
                for (int j = 0; j < BaudRateTable.Length; j++) m_BaudRate[i].m_Items.Add(BaudRateTable[j].ToString());
                m_Format[i].SetItems(FormatTable);
                
            }
            m_SMSFormat.SetItems(SMSFormats);

            m_Email.SetItems(EnableTable);
            string[] sitems = new string[16];
            // Sixteen setpoint entries "5%".."20%"; index i means i+5 percent, which GetCfgData
            // and ApplyCfgData undo and redo with the same offset of 5.
            for (int i = 0; i < sitems.Length; i++) sitems[i] = (i + 5).ToString() + "%";
            m_SP.SetItems(sitems);
            m_ELOG.SetItems(EventLogTable);
            base.SetItems();
        }

        public override void GetCfgData(int Index)
        {
            // Reads the shared instrument configuration object and pushes each field into its
            // item; the list indices set in SetItems must already exist.
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;
            m_Name.SetTextData(cfg.m_Name);
            m_Lang.SetSelectData(cfg.m_Language);

            m_Security.SetSelectData(cfg.m_Security);
            // Stored levels start at 1 while list indices start at 0, so a stored level of 3
            // selects index 2.
            for (int i = 0; i < m_Levels.Length; i++) m_Levels[i].SetSelectData(cfg.m_SecurityLevels[i] - 1);
            m_Logout.SetSelectData(cfg.m_Logout);
            m_PswValidTime.SetSelectData(cfg.m_PswValidTime);
            m_Batch.SetSelectData(cfg.m_Batch);
            m_Volume.SetSelectData(cfg.m_Sound);

            m_AutoHide.SetSelectData(cfg.m_AutoHide);

            m_IdleTime.SetSelectData(cfg.m_ScanPage);
            m_ScanRate.SetSelectData(cfg.m_ScanRate);

            m_Bright.SetSelectData(cfg.m_LCDBright);
            m_ScreenSaver.SetSelectData(cfg.m_LCDAutosaver);

            m_IP.SetSelectData(cfg.m_IP);
            m_IPAddr.SetTextData(cfg.m_IPAddress);
            m_SubnetMask.SetTextData(cfg.m_IPMask);
            m_Gateway.SetTextData(cfg.m_IPGatway);
            m_DNS.SetTextData(cfg.m_IPDNSServer);
            m_MdsPort.SetTextData(cfg.m_TcpPort.ToString());

            m_Type[0].SetSelectData(cfg.m_Com1_Type);
            m_NodeAddr[0].SetSelectData(cfg.m_Com1_Address);
            m_BaudRate[0].SetSelectData(cfg.m_Com1_BaudRate);
            m_Format[0].SetSelectData(cfg.m_Com1_DataFormat);

            m_Type[1].SetSelectData(cfg.m_Com2_Type);
            m_NodeAddr[1].SetSelectData(cfg.m_Com2_Address);
            m_BaudRate[1].SetSelectData(cfg.m_Com2_BaudRate);
            m_Format[1].SetSelectData(cfg.m_Com2_DataFormat);

            m_SMSFormat.SetSelectData(cfg.m_SmsFormat);
            // Phones and recipients come from PR20_Global, not from cfg, and both loops assume
            // those arrays have at least ten entries.
            for (int i = 0; i < m_Phones.Length; i++) m_Phones[i].SetTextData(PR20_Global.m_Phone[i]);

            m_Email.SetSelectData(cfg.m_EmailEnable);
            m_Host.SetTextData(cfg.m_SMTPHost);
            m_SmtpPort.SetTextData(cfg.m_SMTPPort.ToString());
            m_User.SetTextData(cfg.m_SMTPUser);
            m_From.SetTextData(cfg.m_EmailAddr);
            for (int i = 0; i < m_ToAddr.Length; i++) m_ToAddr[i].SetTextData(PR20_Global.m_EmailAddrList[i]);

            // The percent setpoint is turned into a list index; a stored 12 selects index 7,
            // "12%".
            m_SP.SetSelectData((int)(PR20_Global.m_MemAlm.m_SetpointValue - 5));
            // The null arguments leave the parts of the event this page does not show untouched;
            // only the log choice and the two job checks are bound.
            GetEventData(PR20_Global.m_MemAlm, 0, null, null, m_ELOG, m_Job1, m_Job2, null);

            // The base call runs after every item is loaded; the title bar status then reflects
            // the page index passed in.
            base.GetCfgData(Index);
            // The title bar shows the instrument page status.
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_INSTRU, Index);
        }

        public override bool ApplyCfgData(int Idx)
        {
            // Writes each item back into the same shared object by reference, so changes take
            // effect in DataStore.GlobalFunctions.Instrument directly.
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;
            m_Name.ApplyTextData(ref cfg.m_Name);
            m_Lang.ApplySelData(ref cfg.m_Language);
            // The comparison must come before ApplySelData on the next line; once the selection is
            // written into cfg.m_Security the two values always match and the notice could not
            // fire.
            if (cfg.m_Security != m_Security.GetSelect()) DataStore.GlobalFunctions.ShowMsg("The Security setting of instrument has been changed. It will take effect after next power off and on!", "Message", MessageBoxButtons.OK);
            m_Security.ApplySelData(ref cfg.m_Security);
            m_Logout.ApplySelData(ref cfg.m_Logout);
            m_PswValidTime.ApplySelData(ref cfg.m_PswValidTime);
            // One scratch byte is reused for every level; each selection is read into it and
            // stored plus one, so index 2 becomes level 3.
            byte val=0;
            for (int i = 0; i < m_Levels.Length; i++)
            {
                m_Levels[i].ApplySelData(ref val);
                cfg.m_SecurityLevels[i] = (byte)(val + 1);
            }
            m_Batch.ApplySelData(ref cfg.m_Batch);
            m_Volume.ApplySelData(ref cfg.m_Sound);
            m_AutoHide.ApplySelData(ref cfg.m_AutoHide);
            m_IdleTime.ApplySelData(ref cfg.m_ScanPage);
            m_ScanRate.ApplySelData(ref cfg.m_ScanRate);
            m_Bright.ApplySelData(ref cfg.m_LCDBright);
            m_ScreenSaver.ApplySelData(ref cfg.m_LCDAutosaver);

            m_IP.ApplySelData(ref cfg.m_IP);
            m_IPAddr.ApplyTextData(ref cfg.m_IPAddress);
            m_SubnetMask.ApplyTextData(ref cfg.m_IPMask);
            m_Gateway.ApplyTextData(ref cfg.m_IPGatway);
            m_DNS.ApplyTextData(ref cfg.m_IPDNSServer);
            // The port text is written into the numeric m_TcpPort field by ApplyTextData.
            m_MdsPort.ApplyTextData(ref cfg.m_TcpPort);

            m_Type[0].ApplySelData(ref cfg.m_Com1_Type);
            m_NodeAddr[0].ApplySelData(ref cfg.m_Com1_Address);
            m_BaudRate[0].ApplySelData(ref cfg.m_Com1_BaudRate);
            m_Format[0].ApplySelData(ref cfg.m_Com1_DataFormat);

            m_Type[1].ApplySelData(ref cfg.m_Com2_Type);
            m_NodeAddr[1].ApplySelData(ref cfg.m_Com2_Address);
            m_BaudRate[1].ApplySelData(ref cfg.m_Com2_BaudRate);
            m_Format[1].ApplySelData(ref cfg.m_Com2_DataFormat);

            m_SMSFormat.ApplySelData(ref cfg.m_SmsFormat);
            for (int i = 0; i < m_Phones.Length; i++) m_Phones[i].ApplyTextData(ref PR20_Global.m_Phone[i]);

            m_Email.ApplySelData(ref cfg.m_EmailEnable);
            m_Host.ApplyTextData(ref cfg.m_SMTPHost);
            m_SmtpPort.ApplyTextData(ref cfg.m_SMTPPort);
            m_User.ApplyTextData(ref cfg.m_SMTPUser);
            m_From.ApplyTextData(ref cfg.m_EmailAddr);
            for (int i = 0; i < m_ToAddr.Length; i++) m_ToAddr[i].ApplyTextData(ref PR20_Global.m_EmailAddrList[i]);

            int ival = 0;
            // The setpoint index is turned back into a percent: index 7 stores 12.
            m_SP.ApplySelData(ref ival);
            PR20_Global.m_MemAlm.m_SetpointValue = (ushort)(ival + 5);
            ApplyEventData(PR20_Global.m_MemAlm, null,null, m_ELOG, m_Job1, m_Job2, null);


            // The device-side settings are pushed only when a CfgData item reported a change. The
            // change notice on the next line is sent on every apply, whether or not anything
            // changed.
            if (CfgData.s_Modified) ApplySystem();
            CfgData.ChangeNotify(CfgData.MessageType.RtCfgChanged, 0);
            return base.ApplyCfgData(Idx);
        }
        /// <summary>
        /// Static so it can run without a page instance; it reads only the stored configuration,
        /// never the page items.
        /// </summary>
        public static void ApplySystem()
        {
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;
            RealtimePageCtrl.m_TitleBar.SetTitle(cfg.m_Name);
            // The language is passed by name, taken from LangTable at the stored index, so
            // LangTable must be filled and cover that index.
            ControlsLib.GlobalFunctions.CallSysFunc(null, "ChangeLanguage", LangTable[cfg.m_Language], null);
            ApplyIOCtrl();
            AllIdleCtrl.Apply();
        }
        static void ApplyIOCtrl()
        {
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;
            SetVolume(cfg.m_Sound);
            SetBrightness(cfg.m_LCDBright);
            SetScreenSaver(cfg.m_LCDAutosaver);
            Cfg_SysInfo.GetIPInfo();
            // The registry path is built from the adapter name that Cfg_SysInfo.GetIPInfo sets on
            // the line above, which is why that call comes first.
            string RegPath = "HKEY_LOCAL_MACHINE\\Comm\\" + Cfg_SysInfo.Adapter + "\\Parms\\TcpIp";
            int idx = 0;
            // Stored IP choice 0 writes EnableDHCP = 1 and any other choice writes 0. The address,
            // mask and gateway are written either way, trimmed of spaces; the DNS value is not
            // written here.
            if (cfg.m_IP == 0) idx = 1;
            Registry.SetValue(RegPath, "EnableDHCP", idx, RegistryValueKind.DWord);
            Registry.SetValue(RegPath, "IpAddress", cfg.m_IPAddress.Trim(), RegistryValueKind.String);
            Registry.SetValue(RegPath, "Subnetmask", cfg.m_IPMask.Trim(), RegistryValueKind.String);
            Registry.SetValue(RegPath, "DefaultGateway", cfg.m_IPGatway.Trim(), RegistryValueKind.String);
            // The registry is flushed before the adapter is rebound so the driver reads the new
            // values.
            RegFlushKey(0x80000002);                       
            UpdatAdapter();                       
            ResetRS232("COM1");
            ResetRS232("COM2");
        }
        static void SetVolume(int value)
        {
            // List index to tag value: 0 stays 0, otherwise 5 + (index-1)*10, so index 1 gives 5
            // and index 10 gives 95.
            if (value > 0) value = 5 + (value - 1) * 10;
            ControlsLib.GlobalFunctions.CallSysFunc(null, "WriteTag", ControlsLib.GlobalFunctions.GetTagIndex("BeepVolume"), value);
        }
        static void SetBrightness(int value)
        {
            // Brightness index 0..6 maps to (index+4)*10, so 0 gives 40 and 6 gives 100.
            value = (value + 4) * 10;
            ControlsLib.GlobalFunctions.CallSysFunc(null, "WriteTag", ControlsLib.GlobalFunctions.GetTagIndex("Backlight"), value);
        }
        static void SetScreenSaver(int value)
        {
            // Index 0 (off) and index 1 (1 Min) are sent unchanged; from index 2 the value is
            // (index - 1) * 10, so 2..7 become 10..60. This matches the screen saver list built in
            // SetItems.
            if (value > 1) value = (value - 1) * 10;
            ControlsLib.GlobalFunctions.CallSysFunc(null, "WriteTag", ControlsLib.GlobalFunctions.GetTagIndex("ScreenSaverTime"), value);
        }
        static void ResetRS232(string com)
        {            
        }
        static void UpdatAdapter()
        {
            uint NumBytes = 0;
            IntPtr m_Handle;
            // The adapter name is encoded as UTF-16 and copied into a buffer 4 bytes longer, whose
            // tail is zero; for example, a 2-character name gives 4 bytes of text plus 4 zero
            // bytes, 8 in total.
            byte[] m_btAdapterSeriNo = System.Text.Encoding.Unicode.GetBytes(Cfg_SysInfo.Adapter);
            byte[] btAdapterSeriNo = new byte[m_btAdapterSeriNo.Length + 4];
            int i;
            for (i = 0; i < m_btAdapterSeriNo.Length; i++) btAdapterSeriNo[i] = m_btAdapterSeriNo[i];
            for (; i < btAdapterSeriNo.Length; i++) btAdapterSeriNo[i] = 0;
            // Opens the NDS0: device and sends the rebind control code with the name buffer as
            // input and no output buffer.
            m_Handle = CreateFile("NDS0:", 0, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            bool status = DeviceIoControl(m_Handle, IOCTL_NDIS_REBIND_ADAPTER, btAdapterSeriNo, (uint)btAdapterSeriNo.Length, null, 0, ref NumBytes, IntPtr.Zero);
        }
        

        public override void SetBtns(MyButton[] Btns)
        {
            // The base setup runs first. Button 0 is then relabelled for the email test and
            // buttons 1 to 3 are hidden; in demo mode button 0 is hidden too.
            base.SetBtns(Btns);
            Btns[0].SetText("Email\n\rTest");
            for (int i = 1; i <= 3; i++) Btns[i].Hide();
            if (PR_Control.TempForDemo) Btns[0].Hide();
        }

        public override void KeyFunc(Funcs funckey)
        {
            // Only Funcs.Left is handled here, by calling EmailTest; every other key goes to the
            // base page.
            if (funckey == Funcs.Left)
                EmailTest();
            else
                base.KeyFunc(funckey);
        }

        void EmailTest()
        {

        }
    }
    public class TBatchCfg
    {
        /// <summary>
        /// ByValTStr with SizeConst gives each string a fixed inline buffer of that many characters
        /// when the type is marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string m_Application;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string m_Supervisor;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string m_Manager;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string m_Name;
        public byte m_AutoInc;
        public byte m_Rez1;
        ushort m_LotNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 37)]
        public string[] m_Comment = new string[3];
        public byte[] m_Rez2 = new byte[5];
        AlarmData[] m_Alm = new AlarmData[2];
    }

    public class TAutoPrintCfg
    {
        public byte m_Type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
        public string m_PrintName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
        public string m_PrintPort;
        public byte m_Page;
        public byte m_Day;
        public byte m_Hour;
        public byte m_Min;
        public byte m_Sec;
        public byte m_ReportMode;
        /// <summary>
        /// Holds a 64-bit period; the surrounding byte fields hold small counts and selections.
        /// </summary>
        public ulong m_DataPeriod;
        public byte[] m_Rez = new byte[4];
    }
    public class TDICfg
    {
        public TagData m_Tag = null;
        /// <summary>
        /// Each digital input carries one tag and a two-slot alarm array, the same shape as
        /// TSysCfg.
        /// </summary>
        public AlarmData[] m_Alm = new AlarmData[2];
    }
    public class TDOCfg
    {
        public TagData m_Tag = null;
    }
    public class TAOCfg
    {
        public TagData m_Tag = null;        
    }
    public class TSysCfg
    {
        public TagData m_Tag = null;
        public AlarmData[] m_Alm = new AlarmData[2];
    }
    public class TMsgCfg
    {
        public TagData m_Tag = null;        
    }
}
