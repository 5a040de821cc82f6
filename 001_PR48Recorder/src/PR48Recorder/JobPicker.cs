using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// A job ComboBox and its parameter ComboBox, as the event, timer, batch, start/stop, profile
    /// and system-event editors show them. The job list is the recorder's job numbering (007
    /// PR20_Global.JobTable: the item index is the stored job); the parameter list follows the
    /// job (007 PR20_Global.GetJobParamType): DO channels, timers (+ All), totalizers, counters,
    /// reports, max/min/average channels from RecorderGlobal's lists, and the e-mail group for
    /// "Send Email" (MainForm.EMailUpdate takes the group from the parameter). The totalizer,
    /// counter, report and max/min/average lists show only real names, while the stored
    /// parameter is the slot in the full list (as 007 SetJobDlg maps them). Other jobs have no
    /// parameter (0).
    /// </summary>
    public class JobPicker
    {
        public ComboBox m_Job;
        public ComboBox m_Param;
        private const int EMAIL_GROUPS = 10;

        public JobPicker(ComboBox Job, ComboBox Param)
        {
            m_Job = Job;
            m_Param = Param;
            m_Job.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Param.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Job.SelectedIndexChanged += new EventHandler(Job_SelectedIndexChanged);
        }

        /// <summary>
        /// The job names in the current language; the job shown stays selected.
        /// </summary>
        public void GetMultiLanguage()
        {
            int Job = m_Job.SelectedIndex;
            int Param = m_Param.SelectedIndex;
            m_Job.Items.Clear();
            m_Job.Items.AddRange(JobNames());
            FieldPanel.SelectOrNone(m_Job, Job);
            if (Param >= 0 && Param < m_Param.Items.Count)
                m_Param.SelectedIndex = Param;
        }

        /// <summary>
        /// Shows a stored job and its parameter.
        /// </summary>
        public void SetJob(int Job, int Param)
        {
            if (m_Job.Items.Count == 0)
                GetMultiLanguage();
            m_Job.SelectedIndex = (Job >= 0 && Job < m_Job.Items.Count) ? Job : 0;
            FillParams();
            FieldPanel.Select(m_Param, ParamToItem(m_Job.SelectedIndex, Param));
        }

        /// <summary>
        /// The job and parameter shown, as stored values.
        /// </summary>
        public void GetJob(ref int Job, ref int Param)
        {
            Job = Math.Max(m_Job.SelectedIndex, 0);
            Param = ItemToParam(Job, m_Param.SelectedIndex);
        }

        /// <summary>
        /// Writes the job shown into Job and Param when it differs, logging the old job under the
        /// audit code Code first; true when it changed.
        /// </summary>
        public bool ApplyJob(ref int Job, ref int Param, string Code)
        {
            int NewJob = 0, NewParam = 0;
            GetJob(ref NewJob, ref NewParam);
            if (NewJob == Job && NewParam == Param)
                return false;
            RecorderGlobal.WriteSecurityInfo(Code, JobText(Job, Param));
            Job = NewJob;
            Param = NewParam;
            RecorderGlobal.m_Modified = true;
            return true;
        }

        /// <summary>
        /// The job names, the item index being the stored job. Jobs 2 and 3 are named by this
        /// recorder's own keys (S_PR_EventAlarmJob_), the others by S_EventAlarmJob_.
        /// </summary>
        public static string[] JobNames()
        {
            string[] Names = new string[PR20_Lib.PR20_Global.JobTable.Length];
            for (int i = 0; i < Names.Length; i++)
                Names[i] = LangFuncs.GetString(((i == 2 || i == 3) ? "S_PR_EventAlarmJob_" : "S_EventAlarmJob_") + i.ToString());
            return Names;
        }

        /// <summary>
        /// The parameter list job Job offers (empty for a job without parameter).
        /// </summary>
        public static List<string> ParamNames(int Job)
        {
            List<string> Names = new List<string>();
            int i;
            switch (ParamType(Job))
            {
                case 0:
                    for (i = 0; RecorderGlobal.m_DOCfg != null && i < RecorderGlobal.m_DOCfg.Length; i++)
                        Names.Add(RecorderGlobal.m_DOCfg[i].m_Tag.m_Name);
                    break;
                case 1:
                    for (i = 0; GlobalFunctions.Schedulers != null && i < GlobalFunctions.Schedulers.Length; i++)
                        Names.Add(LangFuncs.GetString("S_TreeItemTimer") + (i + 1).ToString());
                    // any parameter from the timer count on is all timers (007 PR20_Global.GetJobData)
                    Names.Add(LangFuncs.GetString("All"));
                    break;
                case 2: Names.AddRange(RecorderGlobal.TolzNameListforUI); break;
                case 3: Names.AddRange(RecorderGlobal.ContNameListforUI); break;
                case 4: Names.AddRange(RecorderGlobal.ReportNameListforUI); break;
                case 5: Names.AddRange(RecorderGlobal.MaxMinAveNameListforUI); break;
                case 6:
                    for (i = 0; i < EMAIL_GROUPS; i++)
                        Names.Add(LangFuncs.GetString("Group") + " " + (i + 1).ToString());
                    break;
            }
            return Names;
        }

        /// <summary>
        /// The text of a stored job for the audit log: the job name, and "_" and the parameter's
        /// name when the job has one.
        /// </summary>
        public static string JobText(int Job, int Param)
        {
            string[] Names = JobNames();
            string Text = (Job >= 0 && Job < Names.Length) ? Names[Job] : Job.ToString();
            List<string> Params = ParamNames(Job);
            int Idx = ParamToItem(Job, Param);
            if (Params.Count > 0)
                Text += "_" + ((Idx >= 0 && Idx < Params.Count) ? Params[Idx] : Param.ToString());
            return Text;
        }

        // 0 DO, 1 timer, 2 totalizer, 3 counter, 4 report, 5 max/min/average, 6 e-mail group, -1 none
        private static int ParamType(int Job)
        {
            int Type = -1;
            PR20_Lib.PR20_Global.GetJobParamType(ref Type, Job);
            if (Job == PR20_Lib.PR20_Global.JB_SEND_MAIL)
                return 6;
            return (Type >= 0 && Type <= 5) ? Type : -1;
        }

        // The full list a stored parameter indexes, for the jobs whose list shows only real names.
        private static List<string> FullList(int Job)
        {
            switch (ParamType(Job))
            {
                case 2: return RecorderGlobal.TolzNameList;
                case 3: return RecorderGlobal.ContNameList;
                case 4: return RecorderGlobal.ReportNameList;
                case 5: return RecorderGlobal.MaxMinAveNameList;
            }
            return null;
        }

        private static int ParamToItem(int Job, int Param)
        {
            List<string> Full = FullList(Job);
            if (Full == null)
                return (ParamType(Job) == 1) ? Math.Min(Param, ParamNames(Job).Count - 1) : Param;
            return (Param >= 0 && Param < Full.Count) ? ParamNames(Job).IndexOf(Full[Param]) : -1;
        }

        private static int ItemToParam(int Job, int Item)
        {
            List<string> Full = FullList(Job);
            if (Item < 0)
                return 0;
            if (Full == null)
                return Item;
            return Math.Max(Full.IndexOf(ParamNames(Job)[Item]), 0);
        }

        private void FillParams()
        {
            m_Param.Items.Clear();
            m_Param.Items.AddRange(ParamNames(m_Job.SelectedIndex).ToArray());
            m_Param.Enabled = m_Param.Items.Count > 0;
        }

        private void Job_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillParams();
            if (m_Param.Items.Count > 0)
                m_Param.SelectedIndex = 0;
        }
    }
}
