using System;

namespace DataStore
{
    /// <summary>
    /// One set-point profile (GlobalFunctions.Profiles): its name, its two jobs with their
    /// parameters (the profile job, and the job of its end segment) and how many times it runs.
    /// Its segments are the GlobalFunctions.Segments whose m_Profile is its index.
    /// </summary>
    public class ProfileCfg
    {
        public string m_Name = "";
        public int m_Job1;
        public int m_Job1Parm1;
        public int m_Job2;
        public int m_Job2Parm1;
        public int m_Cycle;
    }
}
