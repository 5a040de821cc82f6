using System;

namespace DataStore
{
    /// <summary>
    /// One Modbus master connection (GlobalFunctions.PRConnections), the fields of 001's
    /// Communication page (audit group 15, leaves 54-58): m_Type 0 reaches the slave over
    /// Ethernet at m_IP:m_Port, 1 over the serial port.
    /// </summary>
    public class PRConnectionData
    {
        public string m_Name = "";
        public byte m_Type;
        public byte m_SlaveID = 1;
        public string m_IP = "";
        public ushort m_Port = 502;
    }

    /// <summary>
    /// One Modbus master command (GlobalFunctions.PRCommands), the fields of 001's Communication
    /// page (audit group 15, leaves 59-66): what it does (m_Action: read or write), over which
    /// entry of PRConnections, for the external channels m_FirstCh..m_LastCh (0-based), and the
    /// slave's registers: their kind (m_DeviceType), first register, data width (m_DataType) and
    /// value type (m_Type).
    /// </summary>
    public class PRCommandData
    {
        public byte m_Action;
        public int m_Connection;
        public int m_FirstCh;
        public int m_LastCh;
        public byte m_DeviceType;
        public ushort m_StartRegister;
        public byte m_DataType;
        public byte m_Type;
    }
}
