using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The editor of a channel's events (its AlarmData), one column per event: type, start
    /// condition, setpoint, log, message, job 1 and job 2 with their parameters, hysteresis,
    /// holding time, minutes and seconds. An analog editor (AI, Math, External, Controller) has
    /// every row; a digital one (DI) has no start condition, setpoint or hysteresis, and its
    /// setpoint follows the type as 007 Cfg_DI sets it (H 1, L 0). A page creates one, adds it
    /// to its editor panel, calls GetMultiLanguage, GetEvents for the entry shown and ApplyEvents
    /// from its Apply. Events the channel has no AlarmData for are shown disabled.
    /// </summary>
    public class EventEditor : UserControl
    {
        private const int LABEL_WIDTH = 170;
        private const int COLUMN_WIDTH = 128;
        private const int ROW_HEIGHT = 32;
        // The audit tree's event blocks, in its order; a digital editor has no start condition,
        // setpoint or hysteresis block.
        private enum Block { Type, Start, Setpoint, Log, Message, Job1, Job2, Hysteresis, Hold, Min, Sec }

        private int m_Count;
        private bool m_Analog;
        private List<Block> m_Blocks = new List<Block>();
        private List<AlarmData> m_Alarms = new List<AlarmData>();
        private int m_Decimal;
        private bool m_DigitalTypes;
        private List<Label> m_Labels = new List<Label>();
        private List<string> m_Keys = new List<string>();
        private Label[] m_No;
        private ComboBox[] m_Type, m_Start, m_Log, m_Hold, m_Min, m_Sec;
        private TextBox[] m_Setpoint, m_Msg, m_Hyst;
        private JobPicker[] m_Job1, m_Job2;

        /// <summary>
        /// An editor of Count events; Analog gives the start condition, setpoint and hysteresis
        /// rows.
        /// </summary>
        public EventEditor(int Count, bool Analog)
        {
            m_Count = Count;
            m_Analog = Analog;
            m_DigitalTypes = !Analog;
            foreach (Block b in Enum.GetValues(typeof(Block)))
                if (Analog || (b != Block.Start && b != Block.Setpoint && b != Block.Hysteresis))
                    m_Blocks.Add(b);
            m_No = new Label[Count];
            m_Type = new ComboBox[Count]; m_Start = new ComboBox[Count]; m_Log = new ComboBox[Count];
            m_Hold = new ComboBox[Count]; m_Min = new ComboBox[Count]; m_Sec = new ComboBox[Count];
            m_Setpoint = new TextBox[Count]; m_Msg = new TextBox[Count]; m_Hyst = new TextBox[Count];
            m_Job1 = new JobPicker[Count]; m_Job2 = new JobPicker[Count];

            int Row = 0;
            AddLabel("Events", Row);
            for (int i = 0; i < Count; i++)
                m_No[i] = (Label)Place(new Label(), i, Row);
            foreach (Block b in m_Blocks)
            {
                Row++;
                switch (b)
                {
                    case Block.Type: AddLabel("Type", Row); m_Type = Combos(Row); break;
                    case Block.Start: AddLabel("S_FormMessageStartCondition", Row); m_Start = Combos(Row); break;
                    case Block.Setpoint: AddLabel("Setpoint", Row); m_Setpoint = Texts(Row); break;
                    case Block.Log: AddLabel("Log", Row); m_Log = Combos(Row); break;
                    case Block.Message: AddLabel("S_TreeItemMessage", Row); m_Msg = Texts(Row); break;
                    case Block.Job1: m_Job1 = Jobs(ref Row, "1"); break;
                    case Block.Job2: m_Job2 = Jobs(ref Row, "2"); break;
                    case Block.Hysteresis: AddLabel("Hysteresis", Row); m_Hyst = Texts(Row); break;
                    case Block.Hold: AddLabel("S_FormMessageHoldingTime", Row); m_Hold = Combos(Row); break;
                    case Block.Min: AddLabel("Min.", Row); m_Min = Combos(Row); break;
                    case Block.Sec: AddLabel("S_TreeItemSec", Row); m_Sec = Combos(Row); break;
                }
            }
            for (int i = 0; i < Count; i++)
            {
                m_No[i].Text = (i + 1).ToString();
                m_Msg[i].MaxLength = 63;
                m_Type[i].SelectedIndexChanged += new EventHandler(Type_SelectedIndexChanged);
            }
            Size = new Size(LABEL_WIDTH + Count * COLUMN_WIDTH, (Row + 1) * ROW_HEIGHT);
        }

        /// <summary>
        /// Puts the editor into Group, below its caption; Group takes the editor's size.
        /// </summary>
        public void PutInGroup(GroupBox Group)
        {
            Group.Size = new Size(Width + 16, Height + 30);
            Location = new Point(8, 24);
            Group.Controls.Add(this);
        }

        /// <summary>
        /// Captions and lists in the current language; the choices shown stay.
        /// </summary>
        public void GetMultiLanguage()
        {
            for (int i = 0; i < m_Labels.Count; i++)
                m_Labels[i].Text = LangFuncs.GetString(m_Keys[i]) + (m_Keys[i] == "S_TreeItemJob" ? m_Labels[i].Tag : "");
            for (int i = 0; i < m_Count; i++)
            {
                FieldPanel.SetItems(m_Type[i], m_DigitalTypes ? PR20_Lib.Cfg_Base.EventTypeTable_DI : PR20_Lib.Cfg_Base.EvntTypeTable);
                FieldPanel.SetItems(m_Log[i], PR20_Lib.Cfg_Base.EventLogTable);
                FieldPanel.SetItems(m_Hold[i], PR20_Lib.Cfg_Base.EnableTable);
                FieldPanel.SetItems(m_Min[i], FieldPanel.Numbers(60));
                FieldPanel.SetItems(m_Sec[i], FieldPanel.Numbers(60));
                if (m_Analog)
                    FieldPanel.SetItems(m_Start[i], new string[] { "None", "Hold alarm start" });
                m_Job1[i].GetMultiLanguage();
                m_Job2[i].GetMultiLanguage();
            }
        }

        /// <summary>
        /// Shows the first Count events only, with the digital type list (No, H, L) when
        /// DigitalTypes, as 007 Cfg_Math does for counters and totalizers.
        /// </summary>
        public void ShowEvents(int Count, bool DigitalTypes)
        {
            if (DigitalTypes != m_DigitalTypes)
            {
                m_DigitalTypes = DigitalTypes;
                GetMultiLanguage();
            }
            foreach (Control c in Controls)
                if (c.Left >= LABEL_WIDTH)
                    c.Visible = (c.Left - LABEL_WIDTH) / COLUMN_WIDTH < Count;
        }

        /// <summary>
        /// Fills the editor from a channel's events (the first of Alarms, up to the editor's
        /// count); Decimal is the decimals setpoint and hysteresis are shown with.
        /// </summary>
        public void GetEvents(List<AlarmData> Alarms, int Decimal)
        {
            m_Alarms = Alarms;
            m_Decimal = Decimal;
            for (int i = 0; i < m_Count; i++)
            {
                bool Has = i < Alarms.Count;
                foreach (Control c in Controls)
                    if (c.Left == LABEL_WIDTH + i * COLUMN_WIDTH && c != m_No[i])
                        c.Enabled = Has;
                if (!Has)
                    continue;
                AlarmData Alm = Alarms[i];
                FieldPanel.Select(m_Type[i], TypeItem(Alm));
                Type_SelectedIndexChanged(m_Type[i], EventArgs.Empty);
                FieldPanel.Select(m_Log[i], Alm.m_Job);
                FieldPanel.Select(m_Hold[i], Alm.m_Hold);
                FieldPanel.Select(m_Min[i], Alm.m_HoldMin);
                FieldPanel.Select(m_Sec[i], Alm.m_HoldSec);
                m_Msg[i].Text = Alm.m_Msg;
                m_Job1[i].SetJob(Alm.m_Job1, Alm.m_Job1Parm1);
                m_Job2[i].SetJob(Alm.m_Job2, Alm.m_Job2Parm1);
                if (m_Analog)
                {
                    FieldPanel.Select(m_Start[i], Alm.m_Start);
                    m_Setpoint[i].Text = PageEdit.Format(Alm.m_SetpointValue, Decimal);
                    m_Hyst[i].Text = PageEdit.Format(Alm.m_Hysteresis, Decimal);
                }
            }
        }

        /// <summary>
        /// False, after a message, when a setpoint or hysteresis shown is no number.
        /// </summary>
        public bool CheckEvents()
        {
            for (int i = 0; m_Analog && i < m_Count && i < m_Alarms.Count; i++)
            {
                if (m_Setpoint[i].Enabled && !PageEdit.IsNumber(m_Setpoint[i], LangFuncs.GetString("Setpoint") + " " + (i + 1).ToString(), false))
                    return false;
                if (m_Hyst[i].Enabled && !PageEdit.IsNumber(m_Hyst[i], LangFuncs.GetString("Hysteresis") + " " + (i + 1).ToString(), false))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every changed value back into the events GetEvents was given, each logged first
        /// under the code Group + "." + leaf + Suffix, where leaf is LeafBase + count * block +
        /// event (blocks in the audit tree's order, events from 0: AI "0", 41, "." + channel; DI
        /// "1", 5; External "5", 14; Controller "6", 10). Returns false, writing nothing, when
        /// CheckEvents refuses.
        /// </summary>
        public bool ApplyEvents(string Group, int LeafBase, string Suffix)
        {
            if (!CheckEvents())
                return false;
            for (int i = 0; i < m_Count && i < m_Alarms.Count; i++)
            {
                AlarmData Alm = m_Alarms[i];
                if (m_Type[i].SelectedIndex >= 0 && m_Type[i].SelectedIndex != TypeItem(Alm))
                {
                    RecorderGlobal.WriteSecurityInfo(Code(Group, LeafBase, Block.Type, i, Suffix), PageEdit.ItemText(m_Type[i], TypeItem(Alm)));
                    Alm.m_Active = (m_Type[i].SelectedIndex == 0) ? 0 : 1;
                    if (m_Type[i].SelectedIndex > 0)
                        Alm.m_Type = m_Type[i].SelectedIndex - 1;
                    RecorderGlobal.m_Modified = true;
                }
                if (m_Analog)
                {
                    PageEdit.Combo(ref Alm.m_Start, m_Start[i], Code(Group, LeafBase, Block.Start, i, Suffix));
                    if (m_Setpoint[i].Enabled)
                        PageEdit.Number(ref Alm.m_SetpointValue, m_Setpoint[i], m_Decimal, Code(Group, LeafBase, Block.Setpoint, i, Suffix));
                    if (m_Hyst[i].Enabled)
                        PageEdit.Number(ref Alm.m_Hysteresis, m_Hyst[i], m_Decimal, Code(Group, LeafBase, Block.Hysteresis, i, Suffix));
                }
                else if (m_Type[i].SelectedIndex > 0)
                    Alm.m_SetpointValue = (m_Type[i].SelectedIndex == 1) ? 1.0 : 0.0;
                PageEdit.Combo(ref Alm.m_Job, m_Log[i], Code(Group, LeafBase, Block.Log, i, Suffix));
                PageEdit.Text(ref Alm.m_Msg, m_Msg[i], Code(Group, LeafBase, Block.Message, i, Suffix));
                m_Job1[i].ApplyJob(ref Alm.m_Job1, ref Alm.m_Job1Parm1, Code(Group, LeafBase, Block.Job1, i, Suffix));
                m_Job2[i].ApplyJob(ref Alm.m_Job2, ref Alm.m_Job2Parm1, Code(Group, LeafBase, Block.Job2, i, Suffix));
                PageEdit.Combo(ref Alm.m_Hold, m_Hold[i], Code(Group, LeafBase, Block.Hold, i, Suffix));
                PageEdit.Combo(ref Alm.m_HoldMin, m_Min[i], Code(Group, LeafBase, Block.Min, i, Suffix));
                PageEdit.Combo(ref Alm.m_HoldSec, m_Sec[i], Code(Group, LeafBase, Block.Sec, i, Suffix));
                PR20_Lib.PR20_Global.Check_DOProcess(Alm);
            }
            return true;
        }

        private string Code(string Group, int LeafBase, Block b, int Event, string Suffix)
        {
            return Group + "." + (LeafBase + m_Count * m_Blocks.IndexOf(b) + Event).ToString() + Suffix;
        }

        // The type list's item of an event: 0 when it is off, else its type + 1 (007 Cfg_Base.GetEventData).
        private static int TypeItem(AlarmData Alm)
        {
            return (Alm.m_Active == 0) ? 0 : Alm.m_Type + 1;
        }

        // An event of type Error (007 Cfg_Base.ControlEventType) has no setpoint or hysteresis.
        private void Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = Array.IndexOf(m_Type, sender);
            bool Value = m_Type[i].SelectedIndex != (int)PR20_Lib.EventType.Failure;
            if (m_Analog && i < m_Alarms.Count)
                m_Setpoint[i].Enabled = m_Hyst[i].Enabled = Value;
        }

        private void AddLabel(string Key, int Row)
        {
            Label l = new Label();
            l.Location = new Point(0, Row * ROW_HEIGHT + 4);
            l.Size = new Size(LABEL_WIDTH - 6, ROW_HEIGHT - 4);
            Controls.Add(l);
            m_Labels.Add(l);
            m_Keys.Add(Key);
        }

        private Control Place(Control c, int Event, int Row)
        {
            c.Location = new Point(LABEL_WIDTH + Event * COLUMN_WIDTH, Row * ROW_HEIGHT + 2);
            c.Width = COLUMN_WIDTH - 6;
            Controls.Add(c);
            return c;
        }

        private ComboBox[] Combos(int Row)
        {
            ComboBox[] Boxes = new ComboBox[m_Count];
            for (int i = 0; i < m_Count; i++)
            {
                Boxes[i] = (ComboBox)Place(new ComboBox(), i, Row);
                Boxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
            }
            return Boxes;
        }

        private TextBox[] Texts(int Row)
        {
            TextBox[] Boxes = new TextBox[m_Count];
            for (int i = 0; i < m_Count; i++)
                Boxes[i] = (TextBox)Place(new TextBox(), i, Row);
            return Boxes;
        }

        // A job row and its parameter row below it.
        private JobPicker[] Jobs(ref int Row, string No)
        {
            AddLabel("S_TreeItemJob", Row);
            m_Labels[m_Labels.Count - 1].Tag = No;
            ComboBox[] Job = Combos(Row);
            Row++;
            ComboBox[] Param = Combos(Row);
            JobPicker[] Pickers = new JobPicker[m_Count];
            for (int i = 0; i < m_Count; i++)
                Pickers[i] = new JobPicker(Job[i], Param[i]);
            return Pickers;
        }
    }
}
