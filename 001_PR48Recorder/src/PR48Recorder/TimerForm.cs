using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The timer page: one tab per scheduler of GlobalFunctions.Schedulers (ScheduleData): type,
    /// action, day/hour/min/sec and the two jobs, audit group 13 ("13.leaf.timer"). The type list
    /// and the day list by type are the recorder's (007 Cfg_Timer); an hour outside 0..23, or a
    /// minute or second outside 0..59, is refused.
    /// </summary>
    public class TimerForm : PageForm
    {
        private Panel panel2;
        private Label TypeLabel, ActionLabel, DayLabel, HourLabel, MinLabel, SecLabel, Job1Label, Job2Label;
        private ComboBox TimerType, TimerAction, TimerDay;
        private TextBox TimerHour, TimerMin, TimerSec;
        private JobPicker TimerJob1, TimerJob2;
        // The timer whose values the editors show; -1 is none.
        private int m_Shown = -1;
        // true while the lists or the editors are filled, so that no change handler runs
        private bool m_Filling = false;
        // the text the page showed for the stored day, the old day logged after a type change
        // has refilled the day list
        private string m_Day;

        public TimerForm()
        {
            panel2 = new Panel();
            panel2.Dock = DockStyle.Fill;
            m_Editor = panel2;
            TypeLabel = AddLabel(20, 20, 150);
            TimerType = AddCombo(180, 16);
            TimerType.SelectedIndexChanged += new EventHandler(TimerType_SelectedIndexChanged);
            ActionLabel = AddLabel(20, 56, 150);
            TimerAction = AddCombo(180, 52);
            DayLabel = AddLabel(20, 92, 150);
            TimerDay = AddCombo(180, 88);
            HourLabel = AddLabel(20, 128, 150);
            TimerHour = AddText(180, 124, 80);
            MinLabel = AddLabel(20, 164, 150);
            TimerMin = AddText(180, 160, 80);
            SecLabel = AddLabel(20, 200, 150);
            TimerSec = AddText(180, 196, 80);
            Job1Label = AddLabel(20, 236, 150);
            TimerJob1 = new JobPicker(AddCombo(180, 232), AddCombo(390, 232));
            Job2Label = AddLabel(20, 272, 150);
            TimerJob2 = new JobPicker(AddCombo(180, 268), AddCombo(390, 268));
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemTimer");
            TypeLabel.Text = LangFuncs.GetString("Type");
            ActionLabel.Text = LangFuncs.GetString("Action");
            DayLabel.Text = LangFuncs.GetString("Day");
            HourLabel.Text = LangFuncs.GetString("Hour");
            MinLabel.Text = LangFuncs.GetString("Min");
            SecLabel.Text = LangFuncs.GetString("Sec");
            Job1Label.Text = LangFuncs.GetString("S_TreeItemJob") + "1";
            Job2Label.Text = LangFuncs.GetString("S_TreeItemJob") + "2";
            TimerJob1.GetMultiLanguage();
            TimerJob2.GetMultiLanguage();
            m_Filling = true;
            FieldPanel.Fill(TimerType, Cfg_Base.TimerTypeTable);
            FieldPanel.Fill(TimerAction, Cfg_Base.EnableTable);
            m_Filling = false;
        }

        public void CreateTagList()
        {
            m_Shown = -1;
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemTimer"), (DataStore.GlobalFunctions.Schedulers == null) ? 0 : DataStore.GlobalFunctions.Schedulers.Length), RecorderGlobal.m_TimerIdx);
        }

        public void GetTimerData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyTimerData()
        {
            return ApplyEntry();
        }

        /// <summary>
        /// The day list of the type chosen (007 Cfg_Timer): the week days for Weekly, days 1..31
        /// and the last day for Monthly, 0..31 days otherwise; Daily shows no day.
        /// </summary>
        private void FillDays()
        {
            if (TimerType.SelectedIndex == 3)
                FieldPanel.Fill(TimerDay, Cfg_Base.WeekDays);
            else
            {
                TimerDay.Items.Clear();
                int First = (TimerType.SelectedIndex == 4) ? 1 : 0;
                for (int i = First; i <= 31; i++)
                    TimerDay.Items.Add(i.ToString());
                if (First == 1)
                    TimerDay.Items.Add(LangFuncs.GetString("Last day of Month"));
            }
            DayLabel.Visible = TimerDay.Visible = TimerType.SelectedIndex != 2;
        }

        /// <summary>
        /// Another type gives another day list, and the day goes back to its first entry.
        /// </summary>
        private void TimerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Filling)
                return;
            FillDays();
            TimerDay.SelectedIndex = 0;
        }

        protected override void GetEntry(int Idx)
        {
            m_Shown = -1;
            if (GlobalFunctions.Schedulers == null || Idx >= GlobalFunctions.Schedulers.Length)
                return;
            RecorderGlobal.m_TimerIdx = Idx;
            ScheduleData Timer = GlobalFunctions.Schedulers[Idx];
            m_Filling = true;
            FieldPanel.SelectOrNone(TimerType, Timer.m_Type);
            FillDays();
            m_Filling = false;
            FieldPanel.SelectOrNone(TimerAction, Timer.m_Action);
            FieldPanel.SelectOrNone(TimerDay, Timer.m_Day);
            TimerHour.Text = Timer.m_Hour.ToString();
            TimerMin.Text = Timer.m_Min.ToString();
            TimerSec.Text = Timer.m_Sec.ToString();
            TimerJob1.SetJob(Timer.m_Job1, Timer.m_Job1Parm1);
            TimerJob2.SetJob(Timer.m_Job2, Timer.m_Job2Parm1);
            m_Day = PageEdit.ItemText(TimerDay, Timer.m_Day);
            m_Shown = Idx;
        }

        protected override bool ApplyEntry()
        {
            if (m_Shown < 0 || GlobalFunctions.Schedulers == null || m_Shown >= GlobalFunctions.Schedulers.Length)
                return true;
            int Hour, Min, Sec;
            if (!PageEdit.ReadNumber(TimerHour, HourLabel.Text, 0, 23, out Hour) || !PageEdit.ReadNumber(TimerMin, MinLabel.Text, 0, 59, out Min)
                || !PageEdit.ReadNumber(TimerSec, SecLabel.Text, 0, 59, out Sec))
                return false;
            ScheduleData Timer = GlobalFunctions.Schedulers[m_Shown];
            string Idx = "." + m_Shown.ToString();
            PageEdit.Combo(ref Timer.m_Type, TimerType, "13.1" + Idx);
            PageEdit.Combo(ref Timer.m_Action, TimerAction, "13.2" + Idx);
            PageEdit.Combo(ref Timer.m_Day, TimerDay, "13.3" + Idx, m_Day);
            m_Day = PageEdit.ItemText(TimerDay, Timer.m_Day);
            PageEdit.Number(ref Timer.m_Hour, Hour, "13.4" + Idx);
            PageEdit.Number(ref Timer.m_Min, Min, "13.5" + Idx);
            PageEdit.Number(ref Timer.m_Sec, Sec, "13.6" + Idx);
            // the job owners (RecorderGlobal.UpdateJobOwners) include the timers' jobs
            if (TimerJob1.ApplyJob(ref Timer.m_Job1, ref Timer.m_Job1Parm1, "13.7" + Idx) | TimerJob2.ApplyJob(ref Timer.m_Job2, ref Timer.m_Job2Parm1, "13.8" + Idx))
                RecorderGlobal.UpdateJobOwners();
            return true;
        }
    }
}
