using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// System information page (read only): model, network adapter and its IP settings. The
    /// static part reads the settings of the machine's first working network interface, which
    /// Cfg_Instrument needs for the adapter's registry path and the factory defaults take as the
    /// starting address.
    /// </summary>
    class Cfg_SysInfo : Cfg_Base
    {
        public static string Adapter = "";
        public static string MacAddr = "";
        public static string IPAddr = "";
        public static string IPMask = "";
        public static string Gateway = "";

        private CfgData m_Model, m_Adapter, m_Mac, m_IP, m_Mask, m_Gateway;

        public Cfg_SysInfo()
        {
        }

        public override void InitialTabs()
        {
            m_Tabs = 1;
            base.InitialTabs();
            tc.TabPages[0].Text = "System";
        }

        public override void InitCfgData()
        {
            m_Model = new CfgData("Model", CfgDef.TYPE_STATICTEXT);
            m_Adapter = new CfgData("Adapter", CfgDef.TYPE_STATICTEXT);
            m_Mac = new CfgData("MAC Address", CfgDef.TYPE_STATICTEXT);
            m_IP = new CfgData("IP Address", CfgDef.TYPE_STATICTEXT);
            m_Mask = new CfgData("Subnet Mask", CfgDef.TYPE_STATICTEXT);
            m_Gateway = new CfgData("Gateway", CfgDef.TYPE_STATICTEXT);
            base.InitCfgData();
        }

        public override void GetCfgData(int Index)
        {
            GetIPInfo();
            m_Model.SetTextData("PR" + DataStore.GlobalFunctions.m_Model.ToString());
            m_Adapter.SetTextData(Adapter);
            m_Mac.SetTextData(MacAddr);
            m_IP.SetTextData(IPAddr);
            m_Mask.SetTextData(IPMask);
            m_Gateway.SetTextData(Gateway);
            base.GetCfgData(Index);
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_SYS, Index);
        }

        /// <summary>
        /// Reads the first interface that is up, is not the loopback and has an IPv4 address.
        /// Without one, the fields keep their values.
        /// </summary>
        public static void GetIPInfo()
        {
            NetworkInterface[] Nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface Nic in Nics)
            {
                if (Nic.OperationalStatus != OperationalStatus.Up || Nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                IPInterfaceProperties Props = Nic.GetIPProperties();
                foreach (UnicastIPAddressInformation Addr in Props.UnicastAddresses)
                {
                    if (Addr.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    Adapter = Nic.Name;
                    MacAddr = BitConverter.ToString(Nic.GetPhysicalAddress().GetAddressBytes());
                    IPAddr = Addr.Address.ToString();
                    // Mono leaves some of these unimplemented on some systems; they stay empty.
                    try { IPMask = Addr.IPv4Mask.ToString(); }
                    catch (NotImplementedException) { IPMask = ""; }
                    Gateway = "";
                    try
                    {
                        foreach (GatewayIPAddressInformation Gw in Props.GatewayAddresses)
                            if (Gw.Address.AddressFamily == AddressFamily.InterNetwork) { Gateway = Gw.Address.ToString(); break; }
                    }
                    catch (NotImplementedException) { }
                    return;
                }
            }
        }

        /// <summary>
        /// Name and MAC address of the adapter, and its address, mask and gateway. The references
        /// are left as they are when no working interface is found, or a value is unknown.
        /// </summary>
        public static void GetIPInfo(ref string AdapterName, ref string Mac, ref string IP, ref string Mask, ref string Gw)
        {
            GetIPInfo();
            if (Adapter == "") return;
            AdapterName = Adapter;
            Mac = MacAddr;
            IP = IPAddr;
            if (IPMask != "") Mask = IPMask;
            if (Gateway != "") Gw = Gateway;
        }
    }
}
