using System;

namespace DataStore
{
    /// <summary>
    /// One marker (GlobalFunctions.MarkerDatas): its text and the display page it belongs to.
    /// </summary>
    public class MarkerData
    {
        public byte m_Page;
        public string m_Text = "";
    }
}
