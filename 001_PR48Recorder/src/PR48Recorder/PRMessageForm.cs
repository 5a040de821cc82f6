using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The message page (no tree node opens it): one row per event of the configuration, the
    /// AI/Math, DI, External and Controller channels' events and the memory event, with the
    /// message text the event uses (AlarmData.m_Msg, at most 63 characters). SetDisplayForm only
    /// shows it, so it loads itself whenever it is shown.
    /// </summary>
    public class PRMessageForm : PageForm
    {
        private DataGridView Messages = new DataGridView();
        // the event of each row, and the audit code of its message (as ChannelForm.ApplyEventMessage)
        private List<AlarmData> m_Events = new List<AlarmData>();
        private List<string> m_Codes = new List<string>();

        public PRMessageForm()
        {
            tabControl1.TabPages.Add("");
            Messages.Dock = DockStyle.Fill;
            Messages.AllowUserToAddRows = Messages.AllowUserToDeleteRows = false;
            Messages.RowHeadersVisible = false;
            Messages.Columns.Add("Event", "");
            Messages.Columns.Add("Message", "");
            Messages.Columns[0].ReadOnly = true;
            Messages.Columns[0].Width = 250;
            Messages.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ((DataGridViewTextBoxColumn)Messages.Columns[1]).MaxInputLength = 63;
            tabControl1.TabPages[0].Controls.Add(Messages);
            VisibleChanged += new EventHandler(PRMessageForm_VisibleChanged);
        }

        private void PRMessageForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                GetMultiLanguage();
        }

        /// <summary>
        /// Captions, and the rows: every event and its message, as stored.
        /// </summary>
        public void GetMultiLanguage()
        {
            label1.Text = tabControl1.TabPages[0].Text = LangFuncs.GetString("S_TreeItemMessage");
            Messages.Columns[0].HeaderText = LangFuncs.GetString("Event");
            Messages.Columns[1].HeaderText = LangFuncs.GetString("S_TreeItemMessage");
            Messages.Rows.Clear();
            m_Events.Clear();
            m_Codes.Clear();
            PRTagCfg[] Cfgs = RecorderGlobal.m_TagCfg ?? new PRTagCfg[0];
            for (int i = 0; i < Cfgs.Length; i++)
            {
                if (i < RecorderGlobal.m_PR30_AI)
                    AddEvents(Cfgs[i], "0.", 61, i);
                else
                    AddEvents(Cfgs[i], "2.", 61, i - RecorderGlobal.m_PR30_AI);
            }
            Cfgs = RecorderGlobal.m_DICfg ?? new PRTagCfg[0];
            for (int i = 0; i < Cfgs.Length; i++)
                AddEvents(Cfgs[i], "1.", 9, i);
            Cfgs = RecorderGlobal.m_ExtTagCfg ?? new PRTagCfg[0];
            for (int i = 0; i < Cfgs.Length; i++)
                AddEvents(Cfgs[i], "5.", 34, i);
            Cfgs = RecorderGlobal.m_ControllerTagCfg ?? new PRTagCfg[0];
            for (int i = 0; i < Cfgs.Length; i++)
                AddEvents(Cfgs[i], "6.", 30, i);
            if (RecorderGlobal.m_MemoryEvent != null)
                AddEvent(LangFuncs.GetString("Memory Event"), RecorderGlobal.m_MemoryEvent, "16.33");
        }

        /// <summary>
        /// The rows of a channel's events; event k's message is leaf Leaf+k of audit group Group.
        /// </summary>
        private void AddEvents(PRTagCfg Cfg, string Group, int Leaf, int Ch)
        {
            for (int k = 0; k < Cfg.m_Alm.Count; k++)
                AddEvent(Cfg.m_Tag.m_Name + " " + LangFuncs.GetString("Event") + " " + (k + 1).ToString(), Cfg.m_Alm[k], Group + (Leaf + k).ToString() + "." + Ch.ToString());
        }

        private void AddEvent(string Caption, AlarmData Event, string Code)
        {
            Messages.Rows.Add(Caption, Event.m_Msg);
            m_Events.Add(Event);
            m_Codes.Add(Code);
        }

        /// <summary>
        /// Writes each changed message back.
        /// </summary>
        public bool ApplyInstruData()
        {
            Messages.EndEdit();
            for (int i = 0; i < m_Events.Count; i++)
            {
                string Text = (Messages.Rows[i].Cells[1].Value == null) ? "" : Messages.Rows[i].Cells[1].Value.ToString();
                if (m_Events[i].m_Msg == Text)
                    continue;
                RecorderGlobal.WriteSecurityInfo(m_Codes[i], m_Events[i].m_Msg);
                m_Events[i].m_Msg = Text;
                RecorderGlobal.m_Modified = true;
            }
            return true;
        }
    }
}
