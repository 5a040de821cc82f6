using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The communication page: Ethernet, serial, Modbus and e-mail, one tab each. Initial is set
    /// by MainForm while the texts and lists load.
    /// </summary>
    public class CommunicationForm : PageForm
    {
        public bool Initial = false;

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("Communication");
        }

        public void CreateTagList()
        {
            SetTabs(new string[] { LangFuncs.GetString("S_TreeItemEthernet"), LangFuncs.GetString("S_FormMessageSerial"), LangFuncs.GetString("S_FormMessageModbus"), LangFuncs.GetString("S_TreeItemEmail") }, 0);
        }

        public void GetCommData()
        {
        }

        public bool ApplyCommData()
        {
            return true;
        }
    }
}
