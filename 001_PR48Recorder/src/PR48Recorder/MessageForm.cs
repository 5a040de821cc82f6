using System;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The "please wait" notice shown (modeless) while a configuration loads or the language
    /// changes; the caller closes it.
    /// </summary>
    public class MessageForm : Form
    {
        public MessageForm()
        {
            Label Text1 = new Label();
            Text1.Dock = DockStyle.Fill;
            Text1.TextAlign = ContentAlignment.MiddleCenter;
            Text1.Text = LangFuncs.GetString("Please wait...");
            Controls.Add(Text1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 80);
        }
    }
}
