namespace PR48Recorder
{
    partial class InstrumentForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.InsShowMsg = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.InsDataTransfer = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.InstStorage = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.InstVolume = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.InstBatchControl = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.InstName = new System.Windows.Forms.TextBox();
            this.InstLanguage = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.InstLogChange = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.SecurityAccount = new System.Windows.Forms.ComboBox();
            this.SecurityInstrument = new System.Windows.Forms.ComboBox();
            this.SecurityClock = new System.Windows.Forms.ComboBox();
            this.SecurityChannel = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.SecurityBatch = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.SecurityLogin = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.SecurityShotdown = new System.Windows.Forms.ComboBox();
            this.SecurityStop = new System.Windows.Forms.ComboBox();
            this.SecurityConfig = new System.Windows.Forms.ComboBox();
            this.SecurityOperate = new System.Windows.Forms.ComboBox();
            this.SecurityClear = new System.Windows.Forms.ComboBox();
            this.SecurityDump = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.InstPasswordValidity = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.InstLogout = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.InstSecurity = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.InstFunBotton = new System.Windows.Forms.GroupBox();
            this.InsShutDown = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.InstAutoHide = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.InstScanRate = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.InstIdleTime = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.InstScreenSaver = new System.Windows.Forms.ComboBox();
            this.InstBrightness = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.InstPowerOn = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.InstCustomPage = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.InstPowerOn2 = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.InstMathExpression = new System.Windows.Forms.GroupBox();
            this.InsMathExpression = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.AutoDumpGrop = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.InsIdleTime = new System.Windows.Forms.ComboBox();
            this.InsInterval = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.InstFunBotton.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.InstMathExpression.SuspendLayout();
            this.AutoDumpGrop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(959, 37);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(957, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "Instrument";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(959, 621);
            this.panel2.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(959, 621);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.AutoDumpGrop);
            this.tabPage1.Controls.Add(this.InsShowMsg);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.InsDataTransfer);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.InstStorage);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.InstVolume);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.InstBatchControl);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.InstName);
            this.tabPage1.Controls.Add(this.InstLanguage);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 28);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(951, 589);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Tag = "Basic";
            this.tabPage1.Text = "Basic";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // InsShowMsg
            // 
            this.InsShowMsg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsShowMsg.FormattingEnabled = true;
            this.InsShowMsg.Items.AddRange(new object[] {
            "English"});
            this.InsShowMsg.Location = new System.Drawing.Point(297, 213);
            this.InsShowMsg.Name = "InsShowMsg";
            this.InsShowMsg.Size = new System.Drawing.Size(164, 27);
            this.InsShowMsg.TabIndex = 13;
            this.InsShowMsg.Tag = "16.7";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(47, 216);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(244, 27);
            this.label23.TabIndex = 12;
            this.label23.Text = "Show message at the end";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InsDataTransfer
            // 
            this.InsDataTransfer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsDataTransfer.FormattingEnabled = true;
            this.InsDataTransfer.Items.AddRange(new object[] {
            "English"});
            this.InsDataTransfer.Location = new System.Drawing.Point(297, 145);
            this.InsDataTransfer.Name = "InsDataTransfer";
            this.InsDataTransfer.Size = new System.Drawing.Size(164, 27);
            this.InsDataTransfer.TabIndex = 11;
            this.InsDataTransfer.Tag = "16.5";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(47, 148);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(244, 27);
            this.label19.TabIndex = 10;
            this.label19.Text = "Data Transfer";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstStorage
            // 
            this.InstStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstStorage.FormattingEnabled = true;
            this.InstStorage.Items.AddRange(new object[] {
            "English"});
            this.InstStorage.Location = new System.Drawing.Point(297, 81);
            this.InstStorage.Name = "InstStorage";
            this.InstStorage.Size = new System.Drawing.Size(164, 27);
            this.InstStorage.TabIndex = 9;
            this.InstStorage.Tag = "16.3";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(47, 84);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(244, 27);
            this.label15.TabIndex = 8;
            this.label15.Text = "External Storage";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstVolume
            // 
            this.InstVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstVolume.FormattingEnabled = true;
            this.InstVolume.Items.AddRange(new object[] {
            "Disable",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.InstVolume.Location = new System.Drawing.Point(652, 78);
            this.InstVolume.Name = "InstVolume";
            this.InstVolume.Size = new System.Drawing.Size(164, 27);
            this.InstVolume.TabIndex = 7;
            this.InstVolume.Tag = "16.4";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(463, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(183, 27);
            this.label5.TabIndex = 6;
            this.label5.Text = "Volume";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstBatchControl
            // 
            this.InstBatchControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstBatchControl.Enabled = false;
            this.InstBatchControl.FormattingEnabled = true;
            this.InstBatchControl.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.InstBatchControl.Location = new System.Drawing.Point(652, 148);
            this.InstBatchControl.Name = "InstBatchControl";
            this.InstBatchControl.Size = new System.Drawing.Size(164, 27);
            this.InstBatchControl.TabIndex = 5;
            this.InstBatchControl.Tag = "16.6";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(463, 151);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(183, 27);
            this.label4.TabIndex = 4;
            this.label4.Text = "Batch Control";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(463, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(183, 27);
            this.label3.TabIndex = 3;
            this.label3.Text = "Language";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstName
            // 
            this.InstName.Location = new System.Drawing.Point(297, 19);
            this.InstName.MaxLength = 18;
            this.InstName.Name = "InstName";
            this.InstName.Size = new System.Drawing.Size(164, 27);
            this.InstName.TabIndex = 2;
            this.InstName.Tag = "16.1";
            // 
            // InstLanguage
            // 
            this.InstLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstLanguage.FormattingEnabled = true;
            this.InstLanguage.Items.AddRange(new object[] {
            "English",
            "SimplifiedChinese",
            "TraditionalChinese",
            "Japanese",
            "Korean",
            "French",
            "German",
            "Italian",
            "Polish",
            "Spanish",
            "Portuguese",
            "Brazil Portuguese",
            "Russian",
            "Thai",
            "Czech",
            "Danish",
            "Dutch",
            "Swedish",
            "Turkish",
            "Greek"});
            this.InstLanguage.Location = new System.Drawing.Point(652, 19);
            this.InstLanguage.Name = "InstLanguage";
            this.InstLanguage.Size = new System.Drawing.Size(164, 27);
            this.InstLanguage.TabIndex = 1;
            this.InstLanguage.Tag = "16.2";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(43, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(248, 27);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.InstLogChange);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.InstPasswordValidity);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.InstLogout);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.InstSecurity);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Location = new System.Drawing.Point(4, 28);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(951, 589);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Tag = "Secutiry";
            this.tabPage2.Text = "Secutiry";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // InstLogChange
            // 
            this.InstLogChange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstLogChange.FormattingEnabled = true;
            this.InstLogChange.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.InstLogChange.Location = new System.Drawing.Point(660, 67);
            this.InstLogChange.Name = "InstLogChange";
            this.InstLogChange.Size = new System.Drawing.Size(113, 27);
            this.InstLogChange.TabIndex = 8;
            this.InstLogChange.Tag = "16.11";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(463, 70);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(191, 27);
            this.label22.TabIndex = 7;
            this.label22.Text = "Log reason for change";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.SecurityAccount);
            this.groupBox5.Controls.Add(this.SecurityInstrument);
            this.groupBox5.Controls.Add(this.SecurityClock);
            this.groupBox5.Controls.Add(this.SecurityChannel);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.SecurityBatch);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.SecurityLogin);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.SecurityShotdown);
            this.groupBox5.Controls.Add(this.SecurityStop);
            this.groupBox5.Controls.Add(this.SecurityConfig);
            this.groupBox5.Controls.Add(this.SecurityOperate);
            this.groupBox5.Controls.Add(this.SecurityClear);
            this.groupBox5.Controls.Add(this.SecurityDump);
            this.groupBox5.Controls.Add(this.label43);
            this.groupBox5.Controls.Add(this.label42);
            this.groupBox5.Controls.Add(this.label41);
            this.groupBox5.Controls.Add(this.label40);
            this.groupBox5.Controls.Add(this.label39);
            this.groupBox5.Controls.Add(this.label38);
            this.groupBox5.Location = new System.Drawing.Point(111, 113);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(643, 326);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Security Level of Functions";
            // 
            // SecurityAccount
            // 
            this.SecurityAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityAccount.FormattingEnabled = true;
            this.SecurityAccount.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityAccount.Location = new System.Drawing.Point(183, 226);
            this.SecurityAccount.Name = "SecurityAccount";
            this.SecurityAccount.Size = new System.Drawing.Size(103, 27);
            this.SecurityAccount.TabIndex = 23;
            this.SecurityAccount.Tag = "16.20";
            // 
            // SecurityInstrument
            // 
            this.SecurityInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityInstrument.FormattingEnabled = true;
            this.SecurityInstrument.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityInstrument.Location = new System.Drawing.Point(470, 179);
            this.SecurityInstrument.Name = "SecurityInstrument";
            this.SecurityInstrument.Size = new System.Drawing.Size(103, 27);
            this.SecurityInstrument.TabIndex = 22;
            this.SecurityInstrument.Tag = "16.19";
            // 
            // SecurityClock
            // 
            this.SecurityClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityClock.FormattingEnabled = true;
            this.SecurityClock.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityClock.Location = new System.Drawing.Point(183, 179);
            this.SecurityClock.Name = "SecurityClock";
            this.SecurityClock.Size = new System.Drawing.Size(103, 27);
            this.SecurityClock.TabIndex = 21;
            this.SecurityClock.Tag = "16.18";
            // 
            // SecurityChannel
            // 
            this.SecurityChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityChannel.FormattingEnabled = true;
            this.SecurityChannel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityChannel.Location = new System.Drawing.Point(470, 132);
            this.SecurityChannel.Name = "SecurityChannel";
            this.SecurityChannel.Size = new System.Drawing.Size(103, 27);
            this.SecurityChannel.TabIndex = 20;
            this.SecurityChannel.Tag = "16.17";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(5, 229);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(177, 34);
            this.label27.TabIndex = 19;
            this.label27.Text = "User Account";
            this.label27.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(316, 182);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(151, 34);
            this.label26.TabIndex = 18;
            this.label26.Text = "Instrument";
            this.label26.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(29, 182);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(151, 34);
            this.label25.TabIndex = 17;
            this.label25.Text = "Clock";
            this.label25.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(316, 135);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(151, 34);
            this.label16.TabIndex = 16;
            this.label16.Text = "Channel";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SecurityBatch
            // 
            this.SecurityBatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityBatch.FormattingEnabled = true;
            this.SecurityBatch.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityBatch.Location = new System.Drawing.Point(183, 273);
            this.SecurityBatch.Name = "SecurityBatch";
            this.SecurityBatch.Size = new System.Drawing.Size(103, 27);
            this.SecurityBatch.TabIndex = 15;
            this.SecurityBatch.Tag = "16.22";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(31, 276);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(151, 27);
            this.label17.TabIndex = 14;
            this.label17.Text = "Batch";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SecurityLogin
            // 
            this.SecurityLogin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityLogin.FormattingEnabled = true;
            this.SecurityLogin.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityLogin.Location = new System.Drawing.Point(183, 35);
            this.SecurityLogin.Name = "SecurityLogin";
            this.SecurityLogin.Size = new System.Drawing.Size(103, 27);
            this.SecurityLogin.TabIndex = 13;
            this.SecurityLogin.Tag = "16.12";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(31, 38);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(151, 34);
            this.label14.TabIndex = 12;
            this.label14.Text = "Login From PC";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SecurityShotdown
            // 
            this.SecurityShotdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityShotdown.FormattingEnabled = true;
            this.SecurityShotdown.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityShotdown.Location = new System.Drawing.Point(470, 273);
            this.SecurityShotdown.Name = "SecurityShotdown";
            this.SecurityShotdown.Size = new System.Drawing.Size(103, 27);
            this.SecurityShotdown.TabIndex = 11;
            this.SecurityShotdown.Tag = "16.23";
            // 
            // SecurityStop
            // 
            this.SecurityStop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityStop.FormattingEnabled = true;
            this.SecurityStop.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityStop.Location = new System.Drawing.Point(470, 226);
            this.SecurityStop.Name = "SecurityStop";
            this.SecurityStop.Size = new System.Drawing.Size(103, 27);
            this.SecurityStop.TabIndex = 10;
            this.SecurityStop.Tag = "16.21";
            // 
            // SecurityConfig
            // 
            this.SecurityConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityConfig.FormattingEnabled = true;
            this.SecurityConfig.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityConfig.Location = new System.Drawing.Point(183, 132);
            this.SecurityConfig.Name = "SecurityConfig";
            this.SecurityConfig.Size = new System.Drawing.Size(103, 27);
            this.SecurityConfig.TabIndex = 9;
            this.SecurityConfig.Tag = "16.16";
            // 
            // SecurityOperate
            // 
            this.SecurityOperate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityOperate.FormattingEnabled = true;
            this.SecurityOperate.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityOperate.Location = new System.Drawing.Point(470, 82);
            this.SecurityOperate.Name = "SecurityOperate";
            this.SecurityOperate.Size = new System.Drawing.Size(103, 27);
            this.SecurityOperate.TabIndex = 8;
            this.SecurityOperate.Tag = "16.15";
            // 
            // SecurityClear
            // 
            this.SecurityClear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityClear.FormattingEnabled = true;
            this.SecurityClear.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityClear.Location = new System.Drawing.Point(183, 82);
            this.SecurityClear.Name = "SecurityClear";
            this.SecurityClear.Size = new System.Drawing.Size(103, 27);
            this.SecurityClear.TabIndex = 7;
            this.SecurityClear.Tag = "16.14";
            // 
            // SecurityDump
            // 
            this.SecurityDump.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityDump.FormattingEnabled = true;
            this.SecurityDump.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.SecurityDump.Location = new System.Drawing.Point(470, 35);
            this.SecurityDump.Name = "SecurityDump";
            this.SecurityDump.Size = new System.Drawing.Size(103, 27);
            this.SecurityDump.TabIndex = 6;
            this.SecurityDump.Tag = "16.13";
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(316, 276);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(151, 27);
            this.label43.TabIndex = 5;
            this.label43.Text = "Shotdown";
            this.label43.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(316, 229);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(151, 34);
            this.label42.TabIndex = 4;
            this.label42.Text = "Pause";
            this.label42.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(31, 135);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(151, 34);
            this.label41.TabIndex = 3;
            this.label41.Text = "Config";
            this.label41.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(316, 85);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(151, 34);
            this.label40.TabIndex = 2;
            this.label40.Text = "Operate";
            this.label40.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(31, 85);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(151, 34);
            this.label39.TabIndex = 1;
            this.label39.Text = "Clear";
            this.label39.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(316, 38);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(151, 34);
            this.label38.TabIndex = 0;
            this.label38.Text = "Dump";
            this.label38.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstPasswordValidity
            // 
            this.InstPasswordValidity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstPasswordValidity.Enabled = false;
            this.InstPasswordValidity.FormattingEnabled = true;
            this.InstPasswordValidity.Items.AddRange(new object[] {
            "Unlimited",
            "30 days",
            "60 days",
            "90 days"});
            this.InstPasswordValidity.Location = new System.Drawing.Point(294, 67);
            this.InstPasswordValidity.Name = "InstPasswordValidity";
            this.InstPasswordValidity.Size = new System.Drawing.Size(163, 27);
            this.InstPasswordValidity.TabIndex = 5;
            this.InstPasswordValidity.Tag = "16.10";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(136, 70);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(155, 27);
            this.label8.TabIndex = 4;
            this.label8.Text = "Password validity";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstLogout
            // 
            this.InstLogout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstLogout.Enabled = false;
            this.InstLogout.FormattingEnabled = true;
            this.InstLogout.Items.AddRange(new object[] {
            "Disable",
            "1 Min",
            "2 Min",
            "3 Min",
            "4 Min",
            "5 Min",
            "6 Min",
            "7 Min",
            "8 Min",
            "9 Min",
            "10 Min",
            "11 Min",
            "12 Min",
            "13 Min",
            "14 Min",
            "15 Min",
            "16 Min",
            "17 Min",
            "18 Min",
            "19 Min",
            "20 Min"});
            this.InstLogout.Location = new System.Drawing.Point(660, 19);
            this.InstLogout.Name = "InstLogout";
            this.InstLogout.Size = new System.Drawing.Size(113, 27);
            this.InstLogout.TabIndex = 3;
            this.InstLogout.Tag = "16.9";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(500, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(154, 27);
            this.label7.TabIndex = 2;
            this.label7.Text = "Logout";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InstSecurity
            // 
            this.InstSecurity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstSecurity.Enabled = false;
            this.InstSecurity.FormattingEnabled = true;
            this.InstSecurity.Items.AddRange(new object[] {
            "Normal",
            "CFR-21"});
            this.InstSecurity.Location = new System.Drawing.Point(294, 22);
            this.InstSecurity.Name = "InstSecurity";
            this.InstSecurity.Size = new System.Drawing.Size(163, 27);
            this.InstSecurity.TabIndex = 1;
            this.InstSecurity.Tag = "16.8";
            this.InstSecurity.SelectedIndexChanged += new System.EventHandler(this.InstSecurity_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(136, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(155, 27);
            this.label6.TabIndex = 0;
            this.label6.Text = "Security";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.InstFunBotton);
            this.tabPage8.Controls.Add(this.InstAutoHide);
            this.tabPage8.Controls.Add(this.label9);
            this.tabPage8.Location = new System.Drawing.Point(4, 28);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(951, 589);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Tag = "Tool Bar";
            this.tabPage8.Text = "Tool Bar";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // InstFunBotton
            // 
            this.InstFunBotton.Controls.Add(this.InsShutDown);
            this.InstFunBotton.Controls.Add(this.label20);
            this.InstFunBotton.Location = new System.Drawing.Point(186, 150);
            this.InstFunBotton.Name = "InstFunBotton";
            this.InstFunBotton.Size = new System.Drawing.Size(476, 132);
            this.InstFunBotton.TabIndex = 2;
            this.InstFunBotton.TabStop = false;
            this.InstFunBotton.Text = "Function button";
            // 
            // InsShutDown
            // 
            this.InsShutDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsShutDown.FormattingEnabled = true;
            this.InsShutDown.Items.AddRange(new object[] {
            "Disable",
            "10S",
            "20S",
            "30S",
            "60S"});
            this.InsShutDown.Location = new System.Drawing.Point(259, 54);
            this.InsShutDown.Name = "InsShutDown";
            this.InsShutDown.Size = new System.Drawing.Size(141, 27);
            this.InsShutDown.TabIndex = 2;
            this.InsShutDown.Tag = "16.25";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(19, 46);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(223, 40);
            this.label20.TabIndex = 1;
            this.label20.Text = "ShutDown";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // InstAutoHide
            // 
            this.InstAutoHide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstAutoHide.FormattingEnabled = true;
            this.InstAutoHide.Items.AddRange(new object[] {
            "Disable",
            "10S",
            "20S",
            "30S",
            "60S"});
            this.InstAutoHide.Location = new System.Drawing.Point(445, 82);
            this.InstAutoHide.Name = "InstAutoHide";
            this.InstAutoHide.Size = new System.Drawing.Size(141, 27);
            this.InstAutoHide.TabIndex = 1;
            this.InstAutoHide.Tag = "16.24";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(120, 74);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(320, 40);
            this.label9.TabIndex = 0;
            this.label9.Text = "AutoHide";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.InstScanRate);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.InstIdleTime);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Location = new System.Drawing.Point(4, 28);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(951, 589);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Tag = "Scan Page";
            this.tabPage3.Text = "Scan Page";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // InstScanRate
            // 
            this.InstScanRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstScanRate.FormattingEnabled = true;
            this.InstScanRate.Items.AddRange(new object[] {
            "5 Sec",
            "6 Sec",
            "7 Sec",
            "8 Sec",
            "9 Sec",
            "10 Sec",
            "11 Sec",
            "12 Sec",
            "13 Sec",
            "14 Sec",
            "15 Sec",
            "16 Sec",
            "17 Sec",
            "18 Sec",
            "19 Sec",
            "20 Sec",
            "21 Sec",
            "22 Sec",
            "23 Sec",
            "24 Sec",
            "25 Sec",
            "26 Sec",
            "27 Sec",
            "28 Sec",
            "29 Sec",
            "30 Sec"});
            this.InstScanRate.Location = new System.Drawing.Point(445, 158);
            this.InstScanRate.Name = "InstScanRate";
            this.InstScanRate.Size = new System.Drawing.Size(141, 27);
            this.InstScanRate.TabIndex = 3;
            this.InstScanRate.Tag = "16.27";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(108, 150);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(331, 40);
            this.label11.TabIndex = 2;
            this.label11.Text = "Scan Rate";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // InstIdleTime
            // 
            this.InstIdleTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstIdleTime.FormattingEnabled = true;
            this.InstIdleTime.Items.AddRange(new object[] {
            "Disable",
            "1 Min",
            "2 Min",
            "3 Min",
            "4 Min",
            "5 Min",
            "6 Min",
            "7 Min",
            "8 Min",
            "9 Min",
            "10 Min"});
            this.InstIdleTime.Location = new System.Drawing.Point(445, 82);
            this.InstIdleTime.Name = "InstIdleTime";
            this.InstIdleTime.Size = new System.Drawing.Size(141, 27);
            this.InstIdleTime.TabIndex = 1;
            this.InstIdleTime.Tag = "16.26";
            this.InstIdleTime.SelectedIndexChanged += new System.EventHandler(this.InstIdleTime_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(108, 74);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(331, 40);
            this.label10.TabIndex = 0;
            this.label10.Text = "Idle Time";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.InstScreenSaver);
            this.tabPage4.Controls.Add(this.InstBrightness);
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Location = new System.Drawing.Point(4, 28);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(951, 589);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Tag = "LCD";
            this.tabPage4.Text = "LCD";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // InstScreenSaver
            // 
            this.InstScreenSaver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstScreenSaver.FormattingEnabled = true;
            this.InstScreenSaver.Items.AddRange(new object[] {
            "Disable",
            "1 Min",
            "10 Min",
            "20 Min",
            "30 Min",
            "40 Min",
            "50 Min",
            "60 Min"});
            this.InstScreenSaver.Location = new System.Drawing.Point(445, 158);
            this.InstScreenSaver.Name = "InstScreenSaver";
            this.InstScreenSaver.Size = new System.Drawing.Size(141, 27);
            this.InstScreenSaver.TabIndex = 3;
            this.InstScreenSaver.Tag = "16.29";
            // 
            // InstBrightness
            // 
            this.InstBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstBrightness.FormattingEnabled = true;
            this.InstBrightness.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.InstBrightness.Location = new System.Drawing.Point(445, 82);
            this.InstBrightness.Name = "InstBrightness";
            this.InstBrightness.Size = new System.Drawing.Size(141, 27);
            this.InstBrightness.TabIndex = 2;
            this.InstBrightness.Tag = "16.28";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(108, 150);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(331, 40);
            this.label13.TabIndex = 1;
            this.label13.Text = "Screen Saver";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(108, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(331, 40);
            this.label12.TabIndex = 0;
            this.label12.Text = "Brightness";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.InstPowerOn);
            this.tabPage5.Controls.Add(this.label21);
            this.tabPage5.Controls.Add(this.InstCustomPage);
            this.tabPage5.Controls.Add(this.label18);
            this.tabPage5.Location = new System.Drawing.Point(4, 28);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(951, 589);
            this.tabPage5.TabIndex = 8;
            this.tabPage5.Tag = "Custom Page";
            this.tabPage5.Text = "Custom Page";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // InstPowerOn
            // 
            this.InstPowerOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstPowerOn.FormattingEnabled = true;
            this.InstPowerOn.Location = new System.Drawing.Point(445, 158);
            this.InstPowerOn.Name = "InstPowerOn";
            this.InstPowerOn.Size = new System.Drawing.Size(141, 27);
            this.InstPowerOn.TabIndex = 3;
            this.InstPowerOn.Tag = "16.31";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(108, 150);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(331, 40);
            this.label21.TabIndex = 2;
            this.label21.Text = "Power on go to page";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // InstCustomPage
            // 
            this.InstCustomPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstCustomPage.FormattingEnabled = true;
            this.InstCustomPage.Location = new System.Drawing.Point(445, 82);
            this.InstCustomPage.Name = "InstCustomPage";
            this.InstCustomPage.Size = new System.Drawing.Size(141, 27);
            this.InstCustomPage.TabIndex = 1;
            this.InstCustomPage.Tag = "16.30";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(108, 74);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(331, 40);
            this.label18.TabIndex = 0;
            this.label18.Text = "Allow download via ethernet";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.InstPowerOn2);
            this.tabPage6.Controls.Add(this.label24);
            this.tabPage6.Location = new System.Drawing.Point(4, 28);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(951, 589);
            this.tabPage6.TabIndex = 9;
            this.tabPage6.Tag = "Power On";
            this.tabPage6.Text = "Power On";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // InstPowerOn2
            // 
            this.InstPowerOn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstPowerOn2.FormattingEnabled = true;
            this.InstPowerOn2.Location = new System.Drawing.Point(445, 82);
            this.InstPowerOn2.Name = "InstPowerOn2";
            this.InstPowerOn2.Size = new System.Drawing.Size(141, 27);
            this.InstPowerOn2.TabIndex = 4;
            this.InstPowerOn2.Tag = "16.32";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(108, 74);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(331, 40);
            this.label24.TabIndex = 3;
            this.label24.Text = "Power on go to page";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.InstMathExpression);
            this.tabPage7.Location = new System.Drawing.Point(4, 28);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(951, 589);
            this.tabPage7.TabIndex = 10;
            this.tabPage7.Tag = "Math";
            this.tabPage7.Text = "Math";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // InstMathExpression
            // 
            this.InstMathExpression.Controls.Add(this.InsMathExpression);
            this.InstMathExpression.Controls.Add(this.label28);
            this.InstMathExpression.Location = new System.Drawing.Point(196, 59);
            this.InstMathExpression.Name = "InstMathExpression";
            this.InstMathExpression.Size = new System.Drawing.Size(548, 146);
            this.InstMathExpression.TabIndex = 1;
            this.InstMathExpression.TabStop = false;
            this.InstMathExpression.Text = "Expression";
            // 
            // InsMathExpression
            // 
            this.InsMathExpression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsMathExpression.FormattingEnabled = true;
            this.InsMathExpression.Items.AddRange(new object[] {
            "Channel Code",
            "Channel Name"});
            this.InsMathExpression.Location = new System.Drawing.Point(76, 81);
            this.InsMathExpression.Name = "InsMathExpression";
            this.InsMathExpression.Size = new System.Drawing.Size(240, 27);
            this.InsMathExpression.TabIndex = 1;
            this.InsMathExpression.SelectedIndexChanged += new System.EventHandler(this.InsMathExpression_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(72, 39);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(388, 26);
            this.label28.TabIndex = 0;
            this.label28.Text = "Naming Mode for Channel Variable:";
            // 
            // AutoDumpGrop
            // 
            this.AutoDumpGrop.Controls.Add(this.InsInterval);
            this.AutoDumpGrop.Controls.Add(this.InsIdleTime);
            this.AutoDumpGrop.Controls.Add(this.label30);
            this.AutoDumpGrop.Controls.Add(this.label29);
            this.AutoDumpGrop.Location = new System.Drawing.Point(113, 279);
            this.AutoDumpGrop.Name = "AutoDumpGrop";
            this.AutoDumpGrop.Size = new System.Drawing.Size(703, 142);
            this.AutoDumpGrop.TabIndex = 14;
            this.AutoDumpGrop.TabStop = false;
            this.AutoDumpGrop.Text = "Auto-Dump";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(18, 44);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(198, 27);
            this.label29.TabIndex = 13;
            this.label29.Text = "Idle Time";
            this.label29.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(21, 89);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(195, 27);
            this.label30.TabIndex = 14;
            this.label30.Text = "Interval";
            this.label30.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // InsIdleTime
            // 
            this.InsIdleTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsIdleTime.FormattingEnabled = true;
            this.InsIdleTime.Items.AddRange(new object[] {
            "English"});
            this.InsIdleTime.Location = new System.Drawing.Point(222, 41);
            this.InsIdleTime.Name = "InsIdleTime";
            this.InsIdleTime.Size = new System.Drawing.Size(164, 27);
            this.InsIdleTime.TabIndex = 15;
            this.InsIdleTime.Tag = "16.5";
            this.InsIdleTime.SelectedIndexChanged += new System.EventHandler(this.InsIdleTime_SelectedIndexChanged);
            // 
            // InsInterval
            // 
            this.InsInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsInterval.FormattingEnabled = true;
            this.InsInterval.Items.AddRange(new object[] {
            "English"});
            this.InsInterval.Location = new System.Drawing.Point(222, 86);
            this.InsInterval.Name = "InsInterval";
            this.InsInterval.Size = new System.Drawing.Size(164, 27);
            this.InsInterval.TabIndex = 16;
            this.InsInterval.Tag = "16.5";
            // 
            // InstrumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(959, 658);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "InstrumentForm";
            this.Text = "InstrumentForm";
            this.Shown += new System.EventHandler(this.InstrumentForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.InstFunBotton.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.InstMathExpression.ResumeLayout(false);
            this.AutoDumpGrop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ComboBox InsDataTransfer;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox InstStorage;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox InstVolume;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox InstBatchControl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox InstName;
        private System.Windows.Forms.ComboBox InstLanguage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox SecurityBatch;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox SecurityLogin;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox SecurityShotdown;
        private System.Windows.Forms.ComboBox SecurityStop;
        private System.Windows.Forms.ComboBox SecurityConfig;
        private System.Windows.Forms.ComboBox SecurityOperate;
        private System.Windows.Forms.ComboBox SecurityClear;
        private System.Windows.Forms.ComboBox SecurityDump;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox InstPasswordValidity;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox InstLogout;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox InstSecurity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.ComboBox InstAutoHide;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ComboBox InstScanRate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox InstIdleTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ComboBox InstScreenSaver;
        private System.Windows.Forms.ComboBox InstBrightness;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ComboBox InstPowerOn;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox InstCustomPage;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox InstFunBotton;
        private System.Windows.Forms.ComboBox InsShutDown;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox InstLogChange;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox InsShowMsg;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox InstPowerOn2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox SecurityChannel;
        private System.Windows.Forms.ComboBox SecurityAccount;
        private System.Windows.Forms.ComboBox SecurityInstrument;
        private System.Windows.Forms.ComboBox SecurityClock;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.GroupBox InstMathExpression;
        private System.Windows.Forms.ComboBox InsMathExpression;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox AutoDumpGrop;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox InsInterval;
        private System.Windows.Forms.ComboBox InsIdleTime;
    }
}
