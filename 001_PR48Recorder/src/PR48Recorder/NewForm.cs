using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// New project (Bank false): the project name and where its configuration comes from, a
    /// storage folder (radioButton1) or the recorder over Modbus TCP (radioButton2); OK sets the
    /// project in RecorderGlobal. Bank settings (Bank true): the same source choice without a
    /// name, read by MainForm.BankMenuItem_Click.
    /// </summary>
    public class NewForm : Form
    {
        public RadioButton radioButton1 = new RadioButton();
        public RadioButton radioButton2 = new RadioButton();
        public TextBox StoragePath = new TextBox();
        public TextBox IPAddress = new TextBox();
        private TextBox ProjectName = new TextBox();
        private bool m_Bank;

        public NewForm(bool Bank)
        {
            Label NameLabel = new Label();
            m_Bank = Bank;
            NameLabel.SetBounds(12, 15, 150, 23);
            NameLabel.Text = LangFuncs.GetString("Name");
            ProjectName.SetBounds(168, 12, 220, 23);
            NameLabel.Visible = ProjectName.Visible = !Bank;
            radioButton1.SetBounds(12, 47, 150, 23);
            radioButton1.Text = LangFuncs.GetString("S_FormMessageStorage");
            radioButton1.Checked = (RecorderGlobal.m_ImportType != "Modbus_TCP");
            StoragePath.SetBounds(168, 44, 220, 23);
            radioButton2.SetBounds(12, 79, 150, 23);
            radioButton2.Text = LangFuncs.GetString("S_FormMessageModbus");
            radioButton2.Checked = (RecorderGlobal.m_ImportType == "Modbus_TCP");
            IPAddress.SetBounds(168, 76, 220, 23);
            if (radioButton1.Checked) StoragePath.Text = RecorderGlobal.m_SourcePath;
            else IPAddress.Text = RecorderGlobal.m_SourcePath;
            Button ButtonOk = DialogFrame.Finish(this, new Control[] { NameLabel, ProjectName, radioButton1, StoragePath, radioButton2, IPAddress }, 388, 112,
                Bank ? "S_MenuBank" : "Menu_New", new Size(400, 152), false);
            ButtonOk.Click += new EventHandler(ButtonOk_Click);
        }

        /// <summary>
        /// A new project needs a name; it goes beside the other projects in the historical folder.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (!m_Bank)
            {
                if (ProjectName.Text.Trim() == "")
                    return;
                RecorderGlobal.m_ProjectName = ProjectName.Text.Trim();
                RecorderGlobal.m_ProjectPath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName + ".daq";
                RecorderGlobal.m_ImportType = radioButton2.Checked ? "Modbus_TCP" : "Storage_Media";
                RecorderGlobal.m_SourcePath = radioButton2.Checked ? IPAddress.Text : StoragePath.Text;
                RecorderGlobal.m_GatewayNode = 0;
                RecorderGlobal.m_Timeout = 3000;
                RecorderGlobal.m_DllSetBuffer = Encoding.UTF8.GetBytes("502");
            }
            DialogResult = DialogResult.OK;
        }
    }
}
