using System;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Summary description for NumericDlg.
    /// </summary>
	public class NumericDlg : DlgBase
	{
		/// <summary>
		/// Keypad dialog for numeric entry. The typed text lives in textBox1 and is read and
		/// written through Result.
		/// </summary>
		private Button Btn7;
		private Button Btn8;
		private Button Btn9;
		private Button BtnBS;
		private Button BtnB;
		private Button Btn6;
		private Button Btn5;
		private Button Btn4;
		private Button BtnF;
		private Button Btn3;
		private Button Btn2;
		private Button Btn1;
		private Button BtnClr;
		private Button BtnSub;
		private Button BtnDot;
		private Button Btn0;
		private Button OkBtn;
		private Button CancelBtn;
		private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Order matters. Entries 0 to 15 are the 4x4 key grid, row by row, and 16 and 17 are OK
        /// and Cancel. MoveBtns_H and MoveBtns_V take the column from i % 4 and the row from i / 4.
        /// The event wiring below relies on i &lt; 16.
        /// </summary>
        private Button[] Btns;

        private bool m_Inited = false;
        private TextAlignment m_DlgPos = TextAlignment.MiddleCenter;
        /// <summary>
        /// When m_Min equals m_Max, OkBtn_Click does no range check. This includes both being zero
        /// after ResetValueRange.
        /// </summary>
        private double m_Max = 0;
        private double m_Min = 0;
        private bool m_SetRng = false;
        /// <summary>
        /// Only the first Result assignment selects all the text. Setting this back to true gives
        /// the select-all again on the next assignment.
        /// </summary>
        public bool First = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NumericDlg()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // InitDlg must run before the array is filled, because it creates the buttons. It also
            // replaces the 320x318 client size from InitializeComponent with 322x343.
            InitDlg();

            ///// Init the array. /////
            Btns = new Button[18];
            Btns[0] = Btn7;
            Btns[1] = Btn8;
            Btns[2] = Btn9;
            Btns[3] = BtnBS;

            Btns[4] = Btn4;
            Btns[5] = Btn5;
            Btns[6] = Btn6;
            Btns[7] = BtnB;

            Btns[8] = Btn1;
            Btns[9] = Btn2;
            Btns[10] = Btn3;
            Btns[11] = BtnF;

            Btns[12] = Btn0;
            Btns[13] = BtnDot;
            Btns[14] = BtnSub;
            Btns[15] = BtnClr;

            Btns[16] = OkBtn;
            Btns[17] = CancelBtn;

            for (int i = 0; i < Btns.Length; i++)
            {
                Btns[i].BackColor = SystemColors.Control;

                if (Btns[i] != null)
                {
                    Btns[i].Timing = new TimingData(true, 100, false, 0);

                    // Only the sixteen keypad keys go through NumericDlg_ButtonClicked. OK and
                    // Cancel get their own Click handlers below.
                    if (i < 16)
                        Btns[i].ButtonClicked += new Button.MyClickDelegate(NumericDlg_ButtonClicked);
                }

                // For root... //
                Btns[i].IsAlpha = false;
                Btns[i].m_PropInited = true;
            }

            OkBtn.Click += new EventHandler(OkBtn_Click);
            CancelBtn.Click += new EventHandler(CancelBtn_Click);

            GlobalFunctions.CenterWindow(this);

            // From here on OnResize returns early, so later resizes leave the buttons where they
            // are.
            m_Inited = true;

            m_BtnCancel = CancelBtn;
		}

        /// <summary>
        /// Refreshes only the OK and Cancel captions. The DlgPos setter calls it after
        /// repositioning.
        /// </summary>
        public void UpdateLanguage()
        {
            OkBtn.Text = LangFuncs.GetString(LanguageTool.Language.String.OK);
            CancelBtn.Text = LangFuncs.GetString(LanguageTool.Language.String.Cancel);
        }

        public TextAlignment DlgPos
        {
            get { return m_DlgPos; }
            // m_MiddleCenter records whether the dialog is centred.
            set { m_DlgPos = value; GlobalFunctions.CenterWindow(this, m_DlgPos); m_MiddleCenter = (m_DlgPos == TextAlignment.MiddleCenter); UpdateLanguage(); }
        }

        private void ResetValueRange()
        {
            m_Max = 0;
            m_Min = 0;
        }

        /// <summary>
        /// Puts the range in the title and enables checking in OkBtn_Click. Bounds are inclusive
        /// and are not reordered. With min above max, every number is either below min or above
        /// max, so every number is rejected.
        /// </summary>
        public void SetValueRange(double min, double max)
        {
            this.Text = LangFuncs.GetString(Language.String.Input) + " ( " + 
                        LangFuncs.GetString(Language.String.Range) + ": " + 
                        min + " ~ " + max + " )";

            m_SetRng = true;
            m_Max = max;
            m_Min = min;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);

            // Before the constructor fills Btns there is nothing to place.
            if (Btns == null || m_Inited) return;
            MoveBtns_H();
            MoveBtns_V();
        }

        /// <summary>
        /// Lays the 4x4 grid across the width with 15 px margins and 3 px gaps. At the 322 px
        /// client width the inner width is 292, and 292 % 4 = 0. Key width is 292 / 4 - 3 = 70,
        /// with columns at 15, 88, 161 and 234. OK and Cancel are 2 * 70 + 3 = 143 wide, at 15 and
        /// 161.
        /// </summary>
        private void MoveBtns_H()
        {
            int leftStart = 15;
            int rightStart = 15;

            // Main rect... //
            int miniWidth = ClientSize.Width - leftStart - rightStart;

            // Calculate the main width... //
            int rgn = 4;   // For target button size. //
            int lc = miniWidth % rgn;   // Left count. //
            int hgap = 3;

            // The text box is placed before the remainder adjustment. It therefore spans the full
            // inner width while the keys are centred inside it.
            textBox1.Left = leftStart;
            textBox1.Width = miniWidth;

            // Pixels left over from the division by 4 are split, with the smaller half going left.
            // A remainder of 3 moves the first column from 15 to 16.
            if (lc > 0)
            {
                leftStart += lc / 2;
                rightStart += lc - (lc / 2);
            }

            miniWidth = (miniWidth / rgn) - hgap;

            int rv, _div;
            for (int i = 0; i < Btns.Length; i++)
            {
                if (i < 16)
                {   // 0 ~ 15 (4x4)
                    rv = i % rgn;   // rgn is 4...   ( 0 ~ 3 )
                    Btns[i].Size = new Size(miniWidth, Btns[i].Height);
                    Btns[i].Left = leftStart + (miniWidth + hgap) * rv;
                }
                else
                {   // Ok & cancel ( 16 ~ 17 )
                    _div = (i - 16);
                    Btns[i].Size = new Size((miniWidth * 2) + hgap, Btns[i].Height);

                    // OK lines up with the first column and Cancel follows OK. This works because
                    // index 16 is placed before 17.
                    if (_div == 0)
                        Btns[i].Left = Btns[0].Left;
                    else
                        Btns[i].Left = Btns[i - 1].Right + hgap;
                }
            }
        }

        /// <summary>
        /// Five equal rows sit below a 44 px top band: four rows of keys and one for OK and Cancel,
        /// with 4 px gaps. At a 343 px client height the inner height is 295 and each row is 295 /
        /// 5 - 4 = 55. Row tops are 44, 103, 162, 221 and 280.
        /// </summary>
        private void MoveBtns_V()
        {
            int topStart = 44;
            int bottomStart = 4;

            // Main rect... //
            int miniHeight = ClientSize.Height - bottomStart - topStart;

            // Calculate the main height... //
            int rgn = 5;        // For target button size.
            int rz = 4;         // For Row...
            int lc = miniHeight % rgn;   // Left count.
            int vgap = 4;

            int rv;
            if (lc > 0)
            {
                topStart += lc / 2;
                bottomStart += lc - (lc / 2);
            }

            miniHeight = (miniHeight / rgn) - vgap;

            for (int i = 0; i < Btns.Length; i++)
            {
                // Keys 0 to 15 fall in rows 0 to 3. OK and Cancel share row 4.
                if (i < 16)
                    rv = i / rz;
                else
                    rv = 4;

                Btns[i].Top = topStart + ((miniHeight + vgap) * rv);
                Btns[i].Height = miniHeight;
            }
        }

        /// <summary>
        /// Closes with OK only for text that IsNumber accepts. Once a range with distinct bounds is
        /// set, the number must also lie inside it. Otherwise the message is shown and the dialog
        /// stays open.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            bool isnum = GlobalFunctions.IsNumber(Result);
            bool outOfRange = false;

            if (isnum)
            {
                if (m_SetRng)
                {
                    double dbl = double.Parse(Result);

                    // Bounds are inclusive. With range 0 ~ 100, 100 is accepted and 100.5 is
                    // rejected.
                    if (m_Min != m_Max)
                        outOfRange = (dbl < m_Min || dbl > m_Max);
                }
            }

            if (isnum && !outOfRange)
                this.DialogResult = DialogResult.OK;
            else            
                GlobalFunctions.ShowMsg(LangFuncs.GetString(Language.String.InvalidValueMsg));
        }

        protected override void OnClosed(EventArgs e)
        {
            // Clears the bounds so a reused dialog does not check against the last range. The
            // title and m_SetRng keep their values, but equal bounds skip the check.
            ResetValueRange();
            base.OnClosed(e);
        }
        
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clr, BS and the two arrows are commands. Any other key inserts its caption, so the
        /// captions of the digit, "." and "-" keys are exactly what gets typed.
        /// </summary>
        private void NumericDlg_ButtonClicked(System.Windows.Forms.Control sender)
        {
            Button btn = sender as Button;

            if (btn != null)
            {
                if (btn == BtnClr)
                    Result = "";
                else if (btn == BtnBS)
                    GlobalFunctions.KeyInString(textBox1, "\b");
                else if (btn == BtnB)
                    SelectedIdx--;
                else if (btn == BtnF)
                    SelectedIdx++;
                else GlobalFunctions.KeyInString(textBox1, btn.Text);
            }
        }

        /// <summary>
        /// Every assignment moves focus to the text box, including the empty string from Clr.
        /// </summary>
        public string Result
        {
            get { return textBox1.Text; }
            set 
            { 
                textBox1.Text = value;
                textBox1.Focus();

                if (First)
                {
                    First = false;
                    textBox1.SelectAll();
                }
            }
        }

        /// <summary>
        /// Caret position in the text box. Negative values are ignored, but focus still moves to
        /// the box.
        /// </summary>
        public int SelectedIdx
        {
            get
            {
                return textBox1.SelectionStart;
            }
            set
            {
                if (value >= 0)
                    textBox1.SelectionStart = value;

                textBox1.Focus();
            }
        }

        /// <summary>
        /// Builds the buttons at positions meant for a 322x343 client area. Every button has
        /// TabStop false, which leaves the text box as the only tab stop.
        /// </summary>
        private void InitDlg()
        {
            this.Btn7 = new Button();
            this.Btn8 = new Button();
            this.Btn9 = new Button();
            this.BtnBS = new Button();
            this.BtnB = new Button();
            this.Btn6 = new Button();
            this.Btn5 = new Button();
            this.Btn4 = new Button();
            this.BtnF = new Button();
            this.Btn3 = new Button();
            this.Btn2 = new Button();
            this.Btn1 = new Button();
            this.BtnClr = new Button();
            this.BtnSub = new Button();
            this.BtnDot = new Button();
            this.Btn0 = new Button();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Btn7
            // 
            this.Btn7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn7.Location = new System.Drawing.Point(15, 44);
            this.Btn7.Name = "Btn7";
            this.Btn7.Size = new System.Drawing.Size(70, 53);
            this.Btn7.TabIndex = 0;
            this.Btn7.TabStop = false;
            this.Btn7.Text = "7";
            // 
            // Btn8
            // 
            this.Btn8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn8.Location = new System.Drawing.Point(88, 44);
            this.Btn8.Name = "Btn8";
            this.Btn8.Size = new System.Drawing.Size(70, 53);
            this.Btn8.TabIndex = 1;
            this.Btn8.TabStop = false;
            this.Btn8.Text = "8";
            // 
            // Btn9
            // 
            this.Btn9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn9.Location = new System.Drawing.Point(161, 44);
            this.Btn9.Name = "Btn9";
            this.Btn9.Size = new System.Drawing.Size(70, 53);
            this.Btn9.TabIndex = 2;
            this.Btn9.TabStop = false;
            this.Btn9.Text = "9";
            // 
            // BtnBS
            // 
            this.BtnBS.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnBS.Location = new System.Drawing.Point(234, 44);
            this.BtnBS.Name = "BtnBS";
            this.BtnBS.Size = new System.Drawing.Size(70, 53);
            this.BtnBS.TabIndex = 3;
            this.BtnBS.TabStop = false;
            this.BtnBS.Text = "BS";
            // 
            // BtnB
            // 
            this.BtnB.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnB.Location = new System.Drawing.Point(234, 100);
            this.BtnB.Name = "BtnB";
            this.BtnB.Size = new System.Drawing.Size(70, 53);
            this.BtnB.TabIndex = 7;
            this.BtnB.TabStop = false;
            this.BtnB.Text = "<--";
            // 
            // Btn6
            // 
            this.Btn6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn6.Location = new System.Drawing.Point(161, 100);
            this.Btn6.Name = "Btn6";
            this.Btn6.Size = new System.Drawing.Size(70, 53);
            this.Btn6.TabIndex = 6;
            this.Btn6.TabStop = false;
            this.Btn6.Text = "6";
            // 
            // Btn5
            // 
            this.Btn5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn5.Location = new System.Drawing.Point(88, 100);
            this.Btn5.Name = "Btn5";
            this.Btn5.Size = new System.Drawing.Size(70, 53);
            this.Btn5.TabIndex = 5;
            this.Btn5.TabStop = false;
            this.Btn5.Text = "5";
            // 
            // Btn4
            // 
            this.Btn4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn4.Location = new System.Drawing.Point(15, 100);
            this.Btn4.Name = "Btn4";
            this.Btn4.Size = new System.Drawing.Size(70, 53);
            this.Btn4.TabIndex = 4;
            this.Btn4.TabStop = false;
            this.Btn4.Text = "4";
            // 
            // BtnF
            // 
            this.BtnF.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnF.Location = new System.Drawing.Point(234, 157);
            this.BtnF.Name = "BtnF";
            this.BtnF.Size = new System.Drawing.Size(70, 53);
            this.BtnF.TabIndex = 11;
            this.BtnF.TabStop = false;
            this.BtnF.Text = "-->";
            // 
            // Btn3
            // 
            this.Btn3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn3.Location = new System.Drawing.Point(161, 157);
            this.Btn3.Name = "Btn3";
            this.Btn3.Size = new System.Drawing.Size(70, 53);
            this.Btn3.TabIndex = 10;
            this.Btn3.TabStop = false;
            this.Btn3.Text = "3";
            // 
            // Btn2
            // 
            this.Btn2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn2.Location = new System.Drawing.Point(88, 157);
            this.Btn2.Name = "Btn2";
            this.Btn2.Size = new System.Drawing.Size(70, 53);
            this.Btn2.TabIndex = 9;
            this.Btn2.TabStop = false;
            this.Btn2.Text = "2";
            // 
            // Btn1
            // 
            this.Btn1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn1.Location = new System.Drawing.Point(15, 157);
            this.Btn1.Name = "Btn1";
            this.Btn1.Size = new System.Drawing.Size(70, 53);
            this.Btn1.TabIndex = 8;
            this.Btn1.TabStop = false;
            this.Btn1.Text = "1";
            // 
            // BtnClr
            // 
            this.BtnClr.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnClr.Location = new System.Drawing.Point(234, 214);
            this.BtnClr.Name = "BtnClr";
            this.BtnClr.Size = new System.Drawing.Size(70, 53);
            this.BtnClr.TabIndex = 15;
            this.BtnClr.TabStop = false;
            this.BtnClr.Text = "Clr";
            // 
            // BtnSub
            // 
            this.BtnSub.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnSub.Location = new System.Drawing.Point(161, 214);
            this.BtnSub.Name = "BtnSub";
            this.BtnSub.Size = new System.Drawing.Size(70, 53);
            this.BtnSub.TabIndex = 14;
            this.BtnSub.TabStop = false;
            this.BtnSub.Text = "-";
            // 
            // BtnDot
            // 
            this.BtnDot.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnDot.Location = new System.Drawing.Point(88, 214);
            this.BtnDot.Name = "BtnDot";
            this.BtnDot.Size = new System.Drawing.Size(70, 53);
            this.BtnDot.TabIndex = 13;
            this.BtnDot.TabStop = false;
            this.BtnDot.Text = ".";
            // 
            // Btn0
            // 
            this.Btn0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Btn0.Location = new System.Drawing.Point(15, 214);
            this.Btn0.Name = "Btn0";
            this.Btn0.Size = new System.Drawing.Size(70, 53);
            this.Btn0.TabIndex = 12;
            this.Btn0.TabStop = false;
            this.Btn0.Text = "0";
            // 
            // OkBtn
            // 
            this.OkBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.OkBtn.Location = new System.Drawing.Point(15, 273);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(143, 53);
            this.OkBtn.TabIndex = 16;
            this.OkBtn.TabStop = false;
            this.OkBtn.Text = "OK";
            // 
            // CancelBtn
            // 
            this.CancelBtn.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CancelBtn.Location = new System.Drawing.Point(161, 273);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(143, 53);
            this.CancelBtn.TabIndex = 17;
            this.CancelBtn.TabStop = false;
            this.CancelBtn.Text = "Cancel";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.textBox1.Location = new System.Drawing.Point(15, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(289, 26);
            this.textBox1.TabIndex = 18;
            // 
            // NumericDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            // The button coordinates above assume this size. It overrides the size set by
            // InitializeComponent.
            this.ClientSize = new System.Drawing.Size(322, 343);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.BtnClr);
            this.Controls.Add(this.BtnSub);
            this.Controls.Add(this.BtnDot);
            this.Controls.Add(this.Btn0);
            this.Controls.Add(this.BtnF);
            this.Controls.Add(this.Btn3);
            this.Controls.Add(this.Btn2);
            this.Controls.Add(this.Btn1);
            this.Controls.Add(this.BtnB);
            this.Controls.Add(this.Btn6);
            this.Controls.Add(this.Btn5);
            this.Controls.Add(this.Btn4);
            this.Controls.Add(this.BtnBS);
            this.Controls.Add(this.Btn9);
            this.Controls.Add(this.Btn8);
            this.Controls.Add(this.Btn7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumericDlg";
            this.Text = "Input";
            this.ResumeLayout(false);

        }
        #region Public properties
        /// <summary>
        /// Masks only what is shown. Result still returns the typed text.
        /// </summary>
        public char PasswordChar{
            get{
                return textBox1.PasswordChar;
            }
            set{
                textBox1.PasswordChar=value;
            }
        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // NumericDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 318);
            this.Name = "NumericDlg";
            this.Text = "NumericDlg";
            this.ResumeLayout(false);

		}
	}
}
