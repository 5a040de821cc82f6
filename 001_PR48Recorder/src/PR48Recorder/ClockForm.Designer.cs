namespace PR48Recorder
{
    partial class ClockForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.SynMonth = new System.Windows.Forms.ComboBox();
            this.SynDay = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.SynSec = new System.Windows.Forms.ComboBox();
            this.SynHour = new System.Windows.Forms.ComboBox();
            this.SynMin = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.SynType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.SynTimeZone = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SendSynchronization = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.SynTime = new System.Windows.Forms.Label();
            this.SynDate = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FormDay = new System.Windows.Forms.ComboBox();
            this.ToDay = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ToMin = new System.Windows.Forms.ComboBox();
            this.ToHour = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.FormMin = new System.Windows.Forms.ComboBox();
            this.FormHour = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ToMonth = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.FormMonth = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ClockType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ClockDateStyle = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SynTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(957, 37);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(955, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "Clock";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Controls.Add(this.SynTimeZone);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.ClockDateStyle);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(957, 749);
            this.panel2.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.SynType);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Location = new System.Drawing.Point(183, 300);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(603, 255);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Synchronize via Internet";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.SynMonth);
            this.groupBox4.Controls.Add(this.SynDay);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.SynSec);
            this.groupBox4.Controls.Add(this.SynHour);
            this.groupBox4.Controls.Add(this.SynMin);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Location = new System.Drawing.Point(60, 59);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(463, 190);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Every Day";
            // 
            // SynMonth
            // 
            this.SynMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynMonth.FormattingEnabled = true;
            this.SynMonth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.SynMonth.Location = new System.Drawing.Point(110, 20);
            this.SynMonth.Name = "SynMonth";
            this.SynMonth.Size = new System.Drawing.Size(50, 27);
            this.SynMonth.TabIndex = 20;
            this.SynMonth.Tag = "14.4";
            this.SynMonth.SelectedIndexChanged += new System.EventHandler(this.SynMonth_SelectedIndexChanged);
            // 
            // SynDay
            // 
            this.SynDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynDay.FormattingEnabled = true;
            this.SynDay.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.SynDay.Location = new System.Drawing.Point(110, 53);
            this.SynDay.Name = "SynDay";
            this.SynDay.Size = new System.Drawing.Size(244, 27);
            this.SynDay.TabIndex = 19;
            this.SynDay.Tag = "14.5";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(37, 23);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(67, 26);
            this.label19.TabIndex = 18;
            this.label19.Text = "Month";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(37, 56);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(67, 26);
            this.label18.TabIndex = 17;
            this.label18.Text = "Day";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(37, 89);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 26);
            this.label13.TabIndex = 14;
            this.label13.Text = "Hour";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(37, 155);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(67, 26);
            this.label16.TabIndex = 16;
            this.label16.Text = "Sec";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SynSec
            // 
            this.SynSec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynSec.FormattingEnabled = true;
            this.SynSec.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.SynSec.Location = new System.Drawing.Point(110, 152);
            this.SynSec.Name = "SynSec";
            this.SynSec.Size = new System.Drawing.Size(50, 27);
            this.SynSec.TabIndex = 13;
            this.SynSec.Tag = "14.8";
            // 
            // SynHour
            // 
            this.SynHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynHour.FormattingEnabled = true;
            this.SynHour.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.SynHour.Location = new System.Drawing.Point(110, 86);
            this.SynHour.Name = "SynHour";
            this.SynHour.Size = new System.Drawing.Size(50, 27);
            this.SynHour.TabIndex = 11;
            this.SynHour.Tag = "14.6";
            // 
            // SynMin
            // 
            this.SynMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynMin.FormattingEnabled = true;
            this.SynMin.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.SynMin.Location = new System.Drawing.Point(110, 119);
            this.SynMin.Name = "SynMin";
            this.SynMin.Size = new System.Drawing.Size(50, 27);
            this.SynMin.TabIndex = 12;
            this.SynMin.Tag = "14.7";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(37, 122);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(67, 26);
            this.label15.TabIndex = 15;
            this.label15.Text = "Min";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SynType
            // 
            this.SynType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynType.FormattingEnabled = true;
            this.SynType.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.SynType.Location = new System.Drawing.Point(263, 26);
            this.SynType.Name = "SynType";
            this.SynType.Size = new System.Drawing.Size(140, 27);
            this.SynType.TabIndex = 2;
            this.SynType.Tag = "14.3";
            this.SynType.SelectedIndexChanged += new System.EventHandler(this.SynType_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(132, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(127, 29);
            this.label12.TabIndex = 1;
            this.label12.Text = "Type";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SynTimeZone
            // 
            this.SynTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SynTimeZone.FormattingEnabled = true;
            this.SynTimeZone.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.SynTimeZone.Location = new System.Drawing.Point(364, 45);
            this.SynTimeZone.Name = "SynTimeZone";
            this.SynTimeZone.Size = new System.Drawing.Size(422, 27);
            this.SynTimeZone.TabIndex = 18;
            this.SynTimeZone.Tag = "14.2";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SendSynchronization);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.SynTime);
            this.groupBox2.Controls.Add(this.SynDate);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Location = new System.Drawing.Point(183, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(603, 201);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Date/Tme Synchronization";
            // 
            // SendSynchronization
            // 
            this.SendSynchronization.Location = new System.Drawing.Point(207, 151);
            this.SendSynchronization.Name = "SendSynchronization";
            this.SendSynchronization.Size = new System.Drawing.Size(152, 35);
            this.SendSynchronization.TabIndex = 5;
            this.SendSynchronization.Text = "Synchronization ";
            this.SendSynchronization.UseVisualStyleBackColor = true;
            this.SendSynchronization.Click += new System.EventHandler(this.SendSynchronization_Click);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(22, 85);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(561, 77);
            this.label14.TabIndex = 4;
            this.label14.Text = "Date/Time Synchronization is to adjust the clock of the recoder and then the syst" +
                "em date/time of both PC and recoder will be the same. It only functions when you" +
                " press \'Synchronize\' button below.";
            // 
            // SynTime
            // 
            this.SynTime.Location = new System.Drawing.Point(240, 55);
            this.SynTime.Name = "SynTime";
            this.SynTime.Size = new System.Drawing.Size(167, 26);
            this.SynTime.TabIndex = 3;
            this.SynTime.Text = "08:11:56";
            // 
            // SynDate
            // 
            this.SynDate.Location = new System.Drawing.Point(240, 25);
            this.SynDate.Name = "SynDate";
            this.SynDate.Size = new System.Drawing.Size(167, 26);
            this.SynDate.TabIndex = 2;
            this.SynDate.Text = "04/01/13";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(70, 55);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 26);
            this.label11.TabIndex = 1;
            this.label11.Text = "Time :";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(70, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(167, 26);
            this.label10.TabIndex = 0;
            this.label10.Text = "Date :";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(193, 43);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(168, 29);
            this.label17.TabIndex = 17;
            this.label17.Text = "Time Zone";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.FormDay);
            this.groupBox1.Controls.Add(this.ToDay);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.ToMin);
            this.groupBox1.Controls.Add(this.ToHour);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.FormMin);
            this.groupBox1.Controls.Add(this.FormHour);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.ToMonth);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.FormMonth);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.ClockType);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(183, 570);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(603, 135);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Summer Time";
            // 
            // FormDay
            // 
            this.FormDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormDay.FormattingEnabled = true;
            this.FormDay.Location = new System.Drawing.Point(263, 55);
            this.FormDay.Name = "FormDay";
            this.FormDay.Size = new System.Drawing.Size(50, 27);
            this.FormDay.TabIndex = 17;
            this.FormDay.Tag = "14.10";
            // 
            // ToDay
            // 
            this.ToDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToDay.FormattingEnabled = true;
            this.ToDay.Location = new System.Drawing.Point(263, 95);
            this.ToDay.Name = "ToDay";
            this.ToDay.Size = new System.Drawing.Size(50, 27);
            this.ToDay.TabIndex = 16;
            this.ToDay.Tag = "14.11";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(404, 98);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 19);
            this.label9.TabIndex = 15;
            this.label9.Text = ":";
            // 
            // ToMin
            // 
            this.ToMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToMin.FormattingEnabled = true;
            this.ToMin.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.ToMin.Location = new System.Drawing.Point(425, 95);
            this.ToMin.Name = "ToMin";
            this.ToMin.Size = new System.Drawing.Size(50, 27);
            this.ToMin.TabIndex = 14;
            this.ToMin.Tag = "14.11";
            // 
            // ToHour
            // 
            this.ToHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToHour.FormattingEnabled = true;
            this.ToHour.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.ToHour.Location = new System.Drawing.Point(348, 95);
            this.ToHour.Name = "ToHour";
            this.ToHour.Size = new System.Drawing.Size(50, 27);
            this.ToHour.TabIndex = 13;
            this.ToHour.Tag = "14.11";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(404, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 19);
            this.label8.TabIndex = 12;
            this.label8.Text = ":";
            // 
            // FormMin
            // 
            this.FormMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormMin.FormattingEnabled = true;
            this.FormMin.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.FormMin.Location = new System.Drawing.Point(425, 55);
            this.FormMin.Name = "FormMin";
            this.FormMin.Size = new System.Drawing.Size(50, 27);
            this.FormMin.TabIndex = 11;
            this.FormMin.Tag = "14.10";
            // 
            // FormHour
            // 
            this.FormHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormHour.FormattingEnabled = true;
            this.FormHour.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.FormHour.Location = new System.Drawing.Point(348, 55);
            this.FormHour.Name = "FormHour";
            this.FormHour.Size = new System.Drawing.Size(50, 27);
            this.FormHour.TabIndex = 10;
            this.FormHour.Tag = "14.10";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(237, 98);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(15, 19);
            this.label7.TabIndex = 8;
            this.label7.Text = "/";
            // 
            // ToMonth
            // 
            this.ToMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToMonth.FormattingEnabled = true;
            this.ToMonth.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.ToMonth.Location = new System.Drawing.Point(181, 95);
            this.ToMonth.Name = "ToMonth";
            this.ToMonth.Size = new System.Drawing.Size(50, 27);
            this.ToMonth.TabIndex = 7;
            this.ToMonth.Tag = "14.11";
            this.ToMonth.SelectedIndexChanged += new System.EventHandler(this.ToMonth_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 19);
            this.label6.TabIndex = 6;
            this.label6.Text = "/";
            // 
            // FormMonth
            // 
            this.FormMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormMonth.FormattingEnabled = true;
            this.FormMonth.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.FormMonth.Location = new System.Drawing.Point(181, 55);
            this.FormMonth.Name = "FormMonth";
            this.FormMonth.Size = new System.Drawing.Size(50, 27);
            this.FormMonth.TabIndex = 4;
            this.FormMonth.Tag = "14.10";
            this.FormMonth.SelectedIndexChanged += new System.EventHandler(this.FormMonth_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(76, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(99, 26);
            this.label5.TabIndex = 3;
            this.label5.Text = "To";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(76, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 29);
            this.label4.TabIndex = 2;
            this.label4.Text = "Form";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ClockType
            // 
            this.ClockType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClockType.FormattingEnabled = true;
            this.ClockType.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.ClockType.Location = new System.Drawing.Point(263, 20);
            this.ClockType.Name = "ClockType";
            this.ClockType.Size = new System.Drawing.Size(140, 27);
            this.ClockType.TabIndex = 1;
            this.ClockType.Tag = "14.9";
            this.ClockType.SelectedIndexChanged += new System.EventHandler(this.ClockType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(132, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 29);
            this.label3.TabIndex = 0;
            this.label3.Text = "Type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ClockDateStyle
            // 
            this.ClockDateStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClockDateStyle.FormattingEnabled = true;
            this.ClockDateStyle.Items.AddRange(new object[] {
            "MM/dd/yy",
            "dd/MM/yy",
            "yyyy/MM/dd"});
            this.ClockDateStyle.Location = new System.Drawing.Point(364, 10);
            this.ClockDateStyle.Name = "ClockDateStyle";
            this.ClockDateStyle.Size = new System.Drawing.Size(140, 27);
            this.ClockDateStyle.TabIndex = 1;
            this.ClockDateStyle.Tag = "14.1";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(176, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 31);
            this.label2.TabIndex = 0;
            this.label2.Text = "Date Style";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SynTimer
            // 
            this.SynTimer.Tick += new System.EventHandler(this.SynTimer_Tick);
            // 
            // ClockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 786);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ClockForm";
            this.Text = "ClockForm";
            this.Shown += new System.EventHandler(this.ClockForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ClockForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox ClockDateStyle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox ClockType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox FormMonth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox ToMonth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox ToMin;
        private System.Windows.Forms.ComboBox ToHour;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox FormMin;
        private System.Windows.Forms.ComboBox FormHour;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label SynTime;
        private System.Windows.Forms.Label SynDate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button SendSynchronization;
        private System.Windows.Forms.Timer SynTimer;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox SynType;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox SynSec;
        private System.Windows.Forms.ComboBox SynMin;
        private System.Windows.Forms.ComboBox SynHour;
        private System.Windows.Forms.ComboBox SynTimeZone;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox SynMonth;
        private System.Windows.Forms.ComboBox SynDay;
        private System.Windows.Forms.ComboBox FormDay;
        private System.Windows.Forms.ComboBox ToDay;
    }
}
