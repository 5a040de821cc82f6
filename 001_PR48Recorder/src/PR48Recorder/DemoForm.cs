using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The demo page (audit group 18): the recorder's demo flag, Instrument.m_Demo before firmware
    /// 123 and from then on the Demo value of FileList.ini, which MainForm keeps in CurrentDemo
    /// (ReadCustomPage reads it, RecorderGlobal.WritePRConfigure writes it).
    /// </summary>
    public class DemoForm : PageForm
    {
        private EditorRows m_Rows = new EditorRows();
        private ComboBox Demo = EditorRows.NewList(220);

        public DemoForm()
        {
            tabControl1.TabPages.Add("");
            m_Rows.Add(tabControl1.TabPages[0], "S_TreeItemDemo", Demo);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemDemo");
            tabControl1.TabPages[0].Text = LangFuncs.GetString("S_TreeItemDemo");
            m_Rows.Translate();
            FieldPanel.SetItems(Demo, Cfg_Base.EnableTable);
        }

        public void GetDemoData()
        {
            if (GlobalFunctions.Instrument.m_Ver < 123)
                FieldPanel.Select(Demo, GlobalFunctions.Instrument.m_Demo);
            else
                FieldPanel.Select(Demo, Convert.ToByte(RecorderGlobal.m_MainForm.CurrentDemo));
        }

        public bool ApplyDemoData()
        {
            if (GlobalFunctions.Instrument.m_Ver < 123)
                PageEdit.Combo(ref GlobalFunctions.Instrument.m_Demo, Demo, "18.1");
            else
            {
                int Value = Convert.ToByte(RecorderGlobal.m_MainForm.CurrentDemo);
                PageEdit.Combo(ref Value, Demo, "18.1");
                RecorderGlobal.m_MainForm.CurrentDemo = Value.ToString();
            }
            return true;
        }
    }
}
