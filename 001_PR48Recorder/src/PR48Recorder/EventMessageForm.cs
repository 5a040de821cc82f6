using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// Edits an event's message (AlarmData.m_Msg, at most 63 characters, the length the alarm
    /// list keeps); Edit writes it back.
    /// </summary>
    public class EventMessageForm : Form
    {
        public TextBox txtMessage = new TextBox();

        public EventMessageForm()
        {
            txtMessage.MaxLength = 63;
            txtMessage.SetBounds(12, 12, 476, 26);
            DialogFrame.Finish(this, new Control[] { txtMessage }, 488, 50, "S_TreeItemMessage", new Size(500, 90), true);
        }

        /// <summary>
        /// Shows Alarm's message; after OK a changed text is logged under the audit code Code
        /// (none when Code is empty), written and marks the configuration modified. True when
        /// the message changed.
        /// </summary>
        public static bool Edit(IWin32Window Owner, AlarmData Alarm, string Code)
        {
            EventMessageForm Dlg = new EventMessageForm();
            Dlg.txtMessage.Text = Alarm.m_Msg;
            if (Dlg.ShowDialog(Owner) != DialogResult.OK || Dlg.txtMessage.Text == Alarm.m_Msg)
                return false;
            if (Code != "")
                RecorderGlobal.WriteSecurityInfo(Code, Alarm.m_Msg);
            Alarm.m_Msg = Dlg.txtMessage.Text;
            RecorderGlobal.m_Modified = true;
            return true;
        }
    }
}
