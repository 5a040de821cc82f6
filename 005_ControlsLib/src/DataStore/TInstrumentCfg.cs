using System;

namespace DataStore
{
    /// <summary>
    /// Instrument settings (GlobalFunctions.Instrument). Fields that 007's CfgData.Apply* methods
    /// take by ref have exactly the ref parameter's type. m_SecurityLevels holds 12 levels, the
    /// last index 001's InstrumentForm writes being 11. "Summmer" is the spelling the callers use.
    /// </summary>
    public class TInstrumentCfg
    {
        public ushort m_Ver;
        public int m_Model;
        public string m_Name = "";
        public string m_Password = "";
        public byte[] m_SecurityLevels = new byte[12];
        public byte m_Security;
        public byte m_Logout;
        public byte m_PswValidTime;
        public byte m_LogChange;
        public byte m_Batch;
        public byte m_Batch_Runtime;
        public byte m_Beta;
        public byte m_Demo;
        public byte m_Plus;
        public byte m_Language;
        public byte m_Sound;
        public byte m_DataTransfer;
        public byte m_AutoHide;
        public byte m_ScanPage;
        public byte m_ScanRate;
        public byte m_LCDBright;
        public byte m_LCDAutosaver;
        public byte m_ExtStorage;
        public byte m_AllowDownloadCustomPage;
        public byte m_Show_ShutDown;
        public byte m_Dump_Msg;
        public byte m_StartPage;
        public byte m_Naming_For_Channel_In_Expr;
        public byte m_AutoDump_Idle;
        public byte m_AutoDump_Interval;
        // Clock
        public byte m_DateStyle;
        public byte m_TimeZone;
        public byte m_SummmerEnable;
        public byte m_SummmerMonthStart;
        public byte m_SummmerDayStart;
        public byte m_SummmerHourStart;
        public byte m_SummmerMinStart;
        public byte m_SummmerMonthEnd;
        public byte m_SummmerDayEnd;
        public byte m_SummmerHourEnd;
        public byte m_SummmerMinEnd;
        public byte m_SNTP_Sync;
        public byte m_SNTP_Hour;
        public byte m_SNTP_Min;
        public byte m_SNTP_Sec;
        public byte m_SNTP_DayOfWeek;
        public byte m_SNTP_DayOfMonth;
        public byte m_SNTP_Month;
        // Network and serial ports
        public byte m_IP;
        public string m_IPAddress = "";
        public string m_IPMask = "";
        public string m_IPGatway = "";
        public string m_IPDNSServer = "";
        public ushort m_TcpPort;
        public byte m_Com1_Type;
        public byte m_Com1_Address;
        public byte m_Com1_BaudRate;
        public byte m_Com1_DataFormat;
        public byte m_Com2_Type;
        public byte m_Com2_Address;
        public byte m_Com2_BaudRate;
        public byte m_Com2_DataFormat;
        // SMS and e-mail
        public byte m_SmsFormat;
        public byte m_EmailEnable;
        public string m_SMTPHost = "";
        public ushort m_SMTPPort;
        public string m_SMTPUser = "";
        public string m_EmailAddr = "";
        // Communication settings that only 001's Communication page shows (audit group 15): the
        // web server and the Modbus server's register value type (0 integer, 1 floating point),
        // the Modbus master's sample rates, and the e-mail settings beside SMTP host, port, user
        // and From address. m_EmailAddrList holds the 10 To addresses (the recorder keeps them in
        // PR20_Global.m_EmailAddrList) and m_EmailGroups, per address, the e-mail groups it
        // belongs to (bit n set: group n+1).
        public byte m_WebServer;
        public byte m_ModbusValueType;
        public ushort m_EthSampleRate;
        public ushort m_EthTimeout;
        public ushort m_SerialSampleRate;
        public ushort m_SerialTimeout;
        public ushort m_SerialInterval;
        public byte m_EmailType;
        public byte m_SMTPAuth;
        public byte m_SMTPSSL;
        public string m_SMTPPassword = "";
        public string m_SMTPSender = "";
        public byte m_EmailSendHour;
        public byte m_EmailSendMin;
        public byte m_EmailSendSec;
        public string[] m_EmailAddrList = new string[] { "", "", "", "", "", "", "", "", "", "" };
        public ushort[] m_EmailGroups = new ushort[10];
    }
}
