using System;

namespace DataStore
{
    /// <summary>
    /// One PID controller (GlobalFunctions.Ctrls, in controller order): its name and its parameter
    /// text. The controller's channel is its tag (GlobalFunctions.Tags from 316).
    /// </summary>
    public class CtrlData
    {
        public string m_Name = "";
        public string m_Parameter = "";
    }
}
