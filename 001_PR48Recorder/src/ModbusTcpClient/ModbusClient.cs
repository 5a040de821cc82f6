using System;

namespace ModbusTcpClient
{
    /// <summary>
    /// The project's Modbus TCP connection (RecorderGlobal.m_ModbusClient). It keeps the settings
    /// the project was opened with; the frames themselves are sent over their own TcpClient by
    /// MainForm (upload) and ClockForm (clock synchronisation).
    /// </summary>
    public class ModbusClient
    {
        public int m_BankNum;
        public int m_GatewayNode;
        public int m_Timeout;
        public string m_ImportType = "";
        public string m_SourcePath = "";
        public byte[] m_BankCfg = new byte[0];

        public void InitialModbus_TCP(int BankNum, int GatewayNode, int Timeout, string ImportType, string SourcePath)
        {
            m_BankNum = BankNum;
            m_GatewayNode = GatewayNode;
            m_Timeout = Timeout;
            m_ImportType = ImportType;
            m_SourcePath = SourcePath;
        }

        /// <summary>
        /// DllSetBuffer holds the device's TCP port as decimal text (RecorderGlobal.ReadBankConfigure).
        /// </summary>
        public void TransmitDefaultBankCfg(byte[] DllSetBuffer)
        {
            m_BankCfg = DllSetBuffer;
        }
    }
}
