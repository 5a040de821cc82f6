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
            txtLogReason.Multiline = true;
            txtLogReason.SetBounds(12, 12, 376, 90);
            DialogFrame.Finish(this, new Control[] { txtLogReason }, 388, 112, "S_FormMessageLogReason...", new Size(400, 152), true);
        }
    }
}
