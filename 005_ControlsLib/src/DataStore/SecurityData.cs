using System;

namespace DataStore
{
    /// <summary>
    /// One user account (GlobalFunctions.Users). An inactive user (m_Active 0) cannot log in.
    /// m_Permission 0 lets the security level decide what the user may do (against
    /// TInstrumentCfg.m_SecurityLevels); 1 lets m_Permissions decide, one flag per function in
    /// the order of m_SecurityLevels.
    /// </summary>
    public class SecurityData
    {
        public string m_User = "";
        public string m_Password = "";
        public short m_SecurityLevel;
        public byte m_Active = 1;
        public byte m_Permission;
        public byte[] m_Permissions = new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    }
}
