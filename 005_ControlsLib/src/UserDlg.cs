using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace ControlsLib
{
    /// <summary>
    /// Edits a user name and a security level from 1 to 9. OK closes the dialog only for a
    /// non-empty name that no other user has.
    /// </summary>
    public class UserDlg : DataStore.DlgBase
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private TextBox NameBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox LevelBox;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        /// <summary>
        /// Index of the user being edited, or -1 for a new one. It is skipped in the name-conflict
        /// check.
        /// </summary>
        int UserIdx = -1;
        
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            label1 = new System.Windows.Forms.Label();
            NameBox = new TextBox();
            label2 = new System.Windows.Forms.Label();
            LevelBox = new System.Windows.Forms.ComboBox();
            OKBtn = new System.Windows.Forms.Button();
            CancelBtn = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label1.Location = new Point(37, 16);
            label1.Name = "label1";
            label1.Size = new Size(135, 20);
            label1.Text = "User ID:";
            // 
            // NameBox
            //
            NameBox.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            NameBox.TextFont = new MyFont("Tahoma", 12, FontStyle.Bold);
            NameBox.Location = new Point(37, 39);
            NameBox.Name = "NameBox";
            NameBox.Size = new Size(322, 26);
            NameBox.TabIndex = 1;
            // 
            // label2
            // 
            label2.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label2.Location = new Point(37, 78);
            label2.Name = "label2";
            label2.Size = new Size(135, 20);
            label2.Text = "Security Level:";
            // 
            // LevelBox
            // 
            LevelBox.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            LevelBox.Items.Add("1");
            LevelBox.Items.Add("2");
            LevelBox.Items.Add("3");
            LevelBox.Items.Add("4");
            LevelBox.Items.Add("5");
            LevelBox.Items.Add("6");
            LevelBox.Items.Add("7");
            LevelBox.Items.Add("8");
            LevelBox.Items.Add("9");
            LevelBox.Location = new Point(37, 101);
            LevelBox.Name = "LevelBox";
            LevelBox.Size = new System.Drawing.Size(322, 26);
            LevelBox.TabIndex = 4;
            // 
            // OKBtn
            // 
            OKBtn.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            OKBtn.Location = new Point(188, 145);
            OKBtn.Name = "OKBtn";
            OKBtn.Size = new Size(88, 42);
            OKBtn.TabIndex = 5;
            OKBtn.Text = "OK";
            OKBtn.Click += new EventHandler(button1_Click);
            // 
            // CancelBtn
            // 
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            CancelBtn.Location = new Point(294, 145);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(88, 42);
            CancelBtn.TabIndex = 6;
            CancelBtn.Text = "Cancel";
            // 
            // UserDlg
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(398, 203);
            Controls.Add(CancelBtn);
            Controls.Add(OKBtn);
            Controls.Add(LevelBox);
            Controls.Add(label2);
            Controls.Add(NameBox);
            Controls.Add(label1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserDlg";
            Text = "UserDlg";
            ResumeLayout(false);

        }
        #endregion

        public UserDlg()
            : base()
        {
            InitializeComponent();
            NameBox.IsAlpha = false;
            GlobalFunctions.CenterWindow(this);
            NameBox.Decimal = 0;
            NameBox.TextAlignRight = false;
            NameBox.PropertiesInited();
        }

        public void SetUser(string Name, int Level, int Idx)
        {
            SetUser(Name, Level);
            UserIdx = Idx;
            // The first user's level cannot be changed.
            LevelBox.Enabled = (UserIdx != 0);
        }

        public void SetUser(string Name, int Level)
        {
            NameBox.Text = Name;
            // Levels 1 to 9 map to items 0 to 8, e.g. level 3 selects index 2. A level outside 1
            // to 9 makes the ComboBox throw ArgumentOutOfRangeException.
            LevelBox.SelectedIndex = Level - 1;
        }

        public string UserName
        {
            get { return NameBox.Text; }
            set { NameBox.Text = value; }
        }
        public int UserLevel
        {
            // With no item selected this gives 0.
            get { return LevelBox.SelectedIndex + 1; }
            set { LevelBox.SelectedIndex = value - 1; }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // OKBtn has no preset DialogResult. The dialog stays open until both checks pass.
            if (NameBox.Text == "")
                GlobalFunctions.ShowMsg(LangFuncs.GetString("NameEmptyMsg"), "", MessageBoxButtons.OK);
            else
            if (NameConflict(NameBox.Text))
                GlobalFunctions.ShowMsg(LangFuncs.GetString("NameConflictMsg"), "", MessageBoxButtons.OK);
            else
                DialogResult = DialogResult.OK;
        }

        bool NameConflict(string name)
        {
            for (int i = 0; i < DataStore.GlobalFunctions.Users.Length; i++)
                if (i != UserIdx && DataStore.GlobalFunctions.Users[i].m_User == name)
                    return true;
            return false;
        }

        public string GetNewName()
        {
            UserIdx = -1;
            // Counts up to the first free name, e.g. with User1 and User2 taken it returns User3.
            int Cnt = 1;
            string newName = "User" + Cnt.ToString();
            while (NameConflict(newName))
            {
                Cnt++;
                newName = "User" + Cnt.ToString();
            }
            return newName;
        }
    }
}
