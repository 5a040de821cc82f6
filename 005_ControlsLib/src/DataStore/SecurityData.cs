using System;

namespace DataStore
{
    /// <summary>
    /// One user account (GlobalFunctions.Users).
    /// </summary>
    public class SecurityData
    {
        public string m_User = "";
        public string m_Password = "";
        public short m_SecurityLevel;
    }
}
