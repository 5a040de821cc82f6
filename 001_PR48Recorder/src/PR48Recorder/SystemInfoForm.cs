using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The system information page: model, firmware and the channel counts, read only.
    /// </summary>
    public class SystemInfoForm : PageForm
    {
        private Label Info = new Label();

        public SystemInfoForm()
        {
            Info.Dock = DockStyle.Fill;
            tabControl1.TabPages.Add("");
            tabControl1.TabPages[0].Controls.Add(Info);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemSystemInfo");
            tabControl1.TabPages[0].Text = LangFuncs.GetString("S_TreeItemSystemInfo");
        }

        /// <summary>
        /// The model, firmware version and beta, the configuration's version, the channel counts
        /// of the configuration and the date code.
        /// </summary>
        public void GetSystemData()
        {
            Info.Text = LangFuncs.GetString("Model") + ": " + GlobalFunctions.Instrument.m_Model.ToString() + "\n"
                + LangFuncs.GetString("Version") + ": " + GlobalFunctions.Instrument.m_Ver.ToString() + "\n"
                + LangFuncs.GetString("Beta") + ": " + GlobalFunctions.Instrument.m_Beta.ToString() + "\n"
                + LangFuncs.GetString("Configuration") + ": " + GlobalFunctions.Header.Version.ToString() + "\n"
                + "AI " + RecorderGlobal.m_PR30_AI.ToString() + ", Math " + RecorderGlobal.m_PR30_MATH.ToString()
                + ", DI " + RecorderGlobal.m_PR30_DI.ToString() + ", AO " + RecorderGlobal.m_PR30_AO.ToString()
                + ", DO " + RecorderGlobal.m_PR30_DO.ToString() + ", " + LangFuncs.GetString("External") + " " + RecorderGlobal.m_PR30_EXTERNAL.ToString()
                + ", " + LangFuncs.GetString("S_TreeItemController") + " " + RecorderGlobal.m_PR30_CONTROLLER.ToString() + "\n"
                + LangFuncs.GetString("Date Code") + ": " + RecorderGlobal.m_DateCode.ToString();
        }
    }
}
