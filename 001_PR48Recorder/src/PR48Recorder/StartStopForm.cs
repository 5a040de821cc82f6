using System;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The start/stop page: the jobs run when recording starts and stops (audit group 10: 1
    /// S_PR_EventAlarmJob_3, 2 S_PR_EventAlarmJob_2), in the job lists every page shares. No code
    /// of the program or the recorder reads such jobs, so the configuration has no place for
    /// them: the page shows the two job lists with no job, and they cannot be changed.
    /// </summary>
    public class StartStopForm : PageForm
    {
        private Panel panel2;
        private Label Job1Label, Job2Label;
        private JobPicker StartStopJob1, StartStopJob2;

        public StartStopForm()
        {
            panel2 = new Panel();
            panel2.Dock = DockStyle.Fill;
            Job1Label = new Label();
            Job1Label.SetBounds(20, 20, 300, 24);
            Job2Label = new Label();
            Job2Label.SetBounds(20, 56, 300, 24);
            ComboBox[] Boxes = new ComboBox[4];
            for (int i = 0; i < Boxes.Length; i++)
            {
                Boxes[i] = new ComboBox();
                Boxes[i].SetBounds(330 + 210 * (i % 2), 16 + 36 * (i / 2), 200, 27);
                Boxes[i].Enabled = false;
            }
            StartStopJob1 = new JobPicker(Boxes[0], Boxes[1]);
            StartStopJob2 = new JobPicker(Boxes[2], Boxes[3]);
            panel2.Controls.AddRange(new Control[] { Job1Label, Job2Label });
            panel2.Controls.AddRange(Boxes);
            Controls.Add(panel2);
            panel2.BringToFront();
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemStart");
            Job1Label.Text = LangFuncs.GetString("S_TreeItemJob") + " " + LangFuncs.GetString("S_PR_EventAlarmJob_3");
            Job2Label.Text = LangFuncs.GetString("S_TreeItemJob") + " " + LangFuncs.GetString("S_PR_EventAlarmJob_2");
            StartStopJob1.GetMultiLanguage();
            StartStopJob2.GetMultiLanguage();
        }

        public void GetStartStopData(int Idx)
        {
            StartStopJob1.SetJob(0, 0);
            StartStopJob2.SetJob(0, 0);
        }
    }
}
