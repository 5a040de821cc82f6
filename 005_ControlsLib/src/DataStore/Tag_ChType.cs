using System;

namespace DataStore
{
    /// <summary>
    /// TagData.m_ChType values; 3 is the totalizer (007 PR20_Global: Math 1, Counter 2,
    /// Totalizer 3).
    /// </summary>
    public enum Tag_ChType
    {
        Totalizer = 3,
    }
}
