using System;

namespace DataStore
{
    /// <summary>
    /// One profile segment (GlobalFunctions.Segments): the profile it belongs to (negative for
    /// none) and its position in that profile.
    /// </summary>
    public class SegmentData
    {
        public int m_Index;
        public int m_Profile;
    }
}
