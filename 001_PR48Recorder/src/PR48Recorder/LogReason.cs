using System;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// Asks why the configuration was changed; CheckLogReason reads txtLogReason after OK.
    /// </summary>
    public class LogReason : Form
    {
        public TextBox txtLogReason = new TextBox();

        public LogReason()
        {
            Button ButtonOk = new Button();
            Button ButtonCancel = new Button();
            txtLogReason.Multiline = true;
            txtLogReason.SetBounds(12, 12, 376, 90);
            ButtonOk.SetBounds(212, 112, 85, 28);
            ButtonOk.Text = LangFuncs.GetString("OK");
            ButtonOk.DialogResult = DialogResult.OK;
            ButtonCancel.SetBounds(303, 112, 85, 28);
            ButtonCancel.Text = LangFuncs.GetString("Cancel");
            ButtonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtLogReason, ButtonOk, ButtonCancel });
            AcceptButton = ButtonOk;
            CancelButton = ButtonCancel;
            Text = LangFuncs.GetString("S_FormMessageLogReason...");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 152);
        }
    }
}
