/*
 * Dialog that asks for a record name, either for a new record or when renaming one. Callers pick
 * the mode with SetNewRecord or SetEditRecord, then pass the combo box of existing names to
 * SetRecords. After an OK result they read NewRecord, Pos and Insert. The constructor hides the
 * insert-position controls and shortens the form to 200 pixels, leaving the name box and buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataStore;
using System.Data;

namespace ControlsLib
{
	public class NewRecordDlg : DlgBase
	{
		private MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox RecordBox;
		private System.Windows.Forms.Label LbInsert;
		private System.Windows.Forms.CheckBox InsertBox;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private TextBox NameBox;
		public bool IsNew = true;
		private string OldName = "";
		public string NewRecord = "";
		public int Pos = 0;
		public bool Insert = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NewRecordDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.NameBox.IsAlpha = false;
			this.NameBox.TextAlignRight = false;

			GlobalFunctions.CenterWindow(this);
			this.NameBox.Focus();
			UpdateLanguage();
			this.NameBox.PropertiesInited();
			RecordBox.Hide();
			LbInsert.Hide();
			InsertBox.Hide();
			OKBtn.Anchor = AnchorStyles.Bottom;
			CancelBtn.Anchor = AnchorStyles.Bottom;
			this.Height = 200;
			m_BtnCancel = CancelBtn;
		}

		public void SetNewRecord()
		{
			IsNew = true;
			UpdateLanguage();
		}

		public void SetEditRecord()
		{
			IsNew = false;
			UpdateLanguage();
		}

		public void UpdateLanguage()
		{
			if (IsNew) this.Text = LanguageTool.LangFuncs.GetString("New Record");
			else this.Text = LanguageTool.LangFuncs.GetString("Edit Data Record");
			label1.Text = LanguageTool.LangFuncs.GetString("Record name");
			InsertBox.Text = LanguageTool.LangFuncs.GetString("Insert");
			LbInsert.Text = LanguageTool.LangFuncs.GetString("InsertMsg");
			OKBtn.Text = LanguageTool.LangFuncs.GetString("OK");
			CancelBtn.Text = LanguageTool.LangFuncs.GetString("Cancel");
		}

		public void SetRecords(System.Windows.Forms.ComboBox Records)
		{
			if (IsNew)
			{
				string sName = "NewRecord";
				// Finds the first free default name: with NewRecord and NewRecord1 taken, the loop
				// tries NewRecord1, then NewRecord2, which is free.
				for (int i = 1; Records.Items.Contains(sName); i++) sName = "NewRecord" + i.ToString();
				NameBox.Text = sName;
			}
			else
			{
				NameBox.Text = Records.Text;
				// Kept so OK can tell an unchanged name from a rename.
				OldName = NameBox.Text;
			}

			RecordBox.Items.Clear();
			for (int i = 0; i < Records.Items.Count; i++) RecordBox.Items.Add(Records.Items[i]);
			if (RecordBox.Items.Count > 0)	RecordBox.SelectedIndex = 0;
			// Syncs LbInsert, RecordBox and Insert with the check box's current state; the handler
			// ignores its arguments, so nulls are fine.
			InsertBox_CheckStateChanged(null, null);
			InsertBox.Enabled = RecordBox.Items.Count > 0;
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// A new name must not match any existing one; in edit mode only a changed name is
			// checked, so keeping the old name passes. On a clash the message is shown and the
			// dialog stays open.
			if ((IsNew || !IsNew && (NameBox.Text != OldName)) && RecordBox.Items.Contains(NameBox.Text))
				GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("NameExistsMsg"), "", MessageBoxButtons.OK);
			else
			{
				NewRecord = NameBox.Text;
				// Pos takes the selection, which SetRecords sets to the first entry, and stays as
				// it was when the list is empty.
				if (RecordBox.Items.Count > 0) Pos = RecordBox.SelectedIndex;
				// Setting DialogResult closes a modally shown dialog with OK.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void InsertBox_CheckStateChanged(object sender, System.EventArgs e)
		{
			LbInsert.Enabled = InsertBox.Checked;
			RecordBox.Enabled = InsertBox.Checked;
			Insert = InsertBox.Checked;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.RecordBox = new System.Windows.Forms.ComboBox();
			this.LbInsert = new System.Windows.Forms.Label();
			this.InsertBox = new System.Windows.Forms.CheckBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.NameBox = new TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(25, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(349, 20);
			this.label1.Text = "Record Name:";
			// 
			// RecordBox
			// 
			this.RecordBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.RecordBox.Location = new System.Drawing.Point(25, 146);
			this.RecordBox.Name = "RecordBox";
			this.RecordBox.Size = new System.Drawing.Size(349, 26);
			this.RecordBox.TabIndex = 3;
			// 
			// LbInsert
			// 
			this.LbInsert.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.LbInsert.Location = new System.Drawing.Point(25, 123);
			this.LbInsert.Name = "LbInsert";
			this.LbInsert.Size = new System.Drawing.Size(349, 20);
			this.LbInsert.Text = "Posotion to insert at:";
			// 
			// InsertBox
			// 
			this.InsertBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.InsertBox.Location = new System.Drawing.Point(25, 88);
			this.InsertBox.Name = "InsertBox";
			this.InsertBox.Size = new System.Drawing.Size(100, 20);
			this.InsertBox.TabIndex = 5;
			this.InsertBox.Text = "Insert";
			this.InsertBox.CheckStateChanged += new System.EventHandler(this.InsertBox_CheckStateChanged);
			// 
			// OKBtn
			// 
			this.OKBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.OKBtn.Location = new System.Drawing.Point(155, 205);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(99, 40);
			this.OKBtn.TabIndex = 6;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.CancelBtn.Location = new System.Drawing.Point(275, 205);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(99, 40);
			this.CancelBtn.TabIndex = 7;
			this.CancelBtn.Text = "Cancel";
			// 
			// NameBox
			// 
			this.NameBox.TextFont = new MyFont("Tahoma", 12, System.Drawing.FontStyle.Bold);
			this.NameBox.Location = new System.Drawing.Point(25, 38);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(349, 26);
			this.NameBox.TabIndex = 8;
			// 
			// NewRecordDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(398, 268);
			this.Controls.Add(this.NameBox);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.InsertBox);
			this.Controls.Add(this.RecordBox);
			this.Controls.Add(this.LbInsert);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewRecordDlg";
			this.Text = "New Record";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
