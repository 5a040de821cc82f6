using System;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Label Text1 = new Label();
            Button ButtonOk = new Button();
            Text1.Dock = DockStyle.Fill;
            Text1.TextAlign = ContentAlignment.MiddleCenter;
            Text1.Text = LangFuncs.GetString("S_FormMessageBCConfigure") + "\n" + Application.ProductVersion;
            ButtonOk.Dock = DockStyle.Bottom;
            ButtonOk.Text = LangFuncs.GetString("OK");
            ButtonOk.DialogResult = DialogResult.OK;
            // The label is added before the button because docking takes controls from last to
            // first. The button then claims the bottom strip and the label fills the rest. With
            // DialogResult set, the button closes the dialog.
            Controls.Add(Text1);
            Controls.Add(ButtonOk);
            AcceptButton = ButtonOk;
            Text = LangFuncs.GetString("Menu_About");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 140);
        }
    }
}
