using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LanguageTool;
using System.Runtime.InteropServices;
using DataStore;

namespace ControlsLib
{
	public class SetTextDlg : DataStore.DlgBase
	{
		#region 以下是原设计器产生的代码

		private ButtonBase[] Btns;
		private MainMenu mainMenu1;
		private System.Windows.Forms.TextBox textBox1;
		private Button Btn0;
		private Button Btn1;
		private Button Btn3;
		private Button Btn2;
		private Button Btn5;
		private Button Btn4;
		private Button Btn7;
		private Button Btn6;
		private Button Btn8;
		private Button Btn9;
		private Button Btn10;
		private Button Btn11;
		private Button Btn22;
		private Button Btn23;
		private Button Btn20;
		private Button Btn21;
		private Button Btn19;
		private Button Btn18;
		private Button Btn17;
		private Button Btn16;
		private Button Btn15;
		private Button Btn14;
		private Button Btn13;
		private Button Btn12;
		private Button Btn34;
		private Button Btn35;
		private Button Btn32;
		private Button Btn33;
		private Button Btn31;
		private Button Btn30;
		private Button Btn29;
		private Button Btn28;
		private Button Btn27;
		private Button Btn26;
		private Button Btn25;
		private Button Btn24;
		private Button Btn46;
		private Button Btn47;
		private Button Btn44;
		private Button Btn45;
		private Button Btn43;
		private Button Btn42;
		private Button Btn41;
		private Button Btn40;
		private Button Btn39;
		private Button Btn38;
		private Button Btn37;
		private Button Btn36;
		private Button BtnRight;
		private Button BtnLeft;
		private Button BtnSpace;
		private BitButton BtnAlt;
		private BitButton BtnCaps;
		private BitButton BtnShift;
		private Button BtnCopy;
		private Button BtnPaste;
		private Button BtnBS;
		private Button BtnCancel;
		private Button BtnOK;
		private string[] Key_English = new string[] 
										 {
											 @"1234567890-=qwertyuiop[]asdfghjkl;'`zxcvbnm,./\²",
											 @"!@#$%^&*()_+QWERTYUIOP{}ASDFGHJKL:""~ZXCVBNM<>?|°",
											 @"1234567890-=QWERTYUIOP[]ASDFGHJKL;'`ZXCVBNM,./\²",
											 @"!@#$%^&*()_+qwertyuiop{}asdfghjkl:""~zxcvbnm<>?|°",
											 @"1234567890-=qwertyuiop[]asdfghjkl;'`zxcvbnm,./\²",
											 @"1234567890-=QWERTYUIOP[]ASDFGHJKL;'`ZXCVBNM,./\²"
										 };

		private string[] Key_French = new string[] 
										{
											@"²&é""'(-è_çà)=azertyuiop $qsdfghjklmù*<wxcvbn,;:!",
											@"²1234567890°+AZERTYUIOP £QSDFGHJKLM%µ>WXCVBN?./§",
											@"²&é""'(-è_çà)=AZERTYUIOP $QSDFGHJKLMù*<WXCVBN,;:!",
											@"²1234567890°+azertyuiop £qsdfghjklm%µ>wxcvbn?./§",
											@"¤  #{[|`\^@]}âãê€  ûîôõ  à è  ùìò          ñ    ",
											@"¤  #{[|`\^@]}ÄÃË€  ÜÏÖÕ  À È  ÙÌÒ          Ñ    "
										};

		private string[] Key_German = new string[] 
										{
											@"^1234567890ß qwertzuiopü+asdfghjklöä#<yxcvbnm,.-",
											@"°!""§$%&/()=? QWERTZUIOPÜ*ASDFGHJKLÖÄ'<YXCVBNM;:-",
											@"^1234567890ß QWERTZUIOPÜ+ASDFGHJKLÖÄ#<YXCVBNM,.-",
											@"°!""§$%&/()=? qwertzuiopü*asdfghjklöä'<yxcvbnm;:-",
											@"@€²³~|µ{[]}\   êéè ûîô   âáà   úíó    ý    ùìò  ",
											@"@€²³~|µ{[]}\   ÊÉÈ ÛÎÔ   ÂÁÀ   ÚÍÓ    Ý    ÙÌÒ  "
										};

		private string[] Key_Italian = new string[] 
										 {
											 @"\1234567890'ìqwertyuiopè+asdfghjklòàù<zxcvbnm,.-",
											 @"|!""£$%&/()=?^QWERTYUIOPé*ASDFGHJKLç°§>ZXCVBNM;:_",
											 @"\1234567890'ìQWERTYUIOPè+ASDFGHJKLòàù<ZXCVBNM,.-",
											 @"|!""£$%&/()=?^qwertyuiopé*asdfghjklç°§>zxcvbnm;:_",
											 @"@#²³€[]                                          ",
											 @"@#²³€[]                                          "
										 };

		private string[] Key_Polish = new string[] 
										{
											@"°1234567890+'qwertzuiopżśasdfghjklłąó<yxcvbnm,.-",
											@"²!""#¤%&/()=?*QWERTZUIOPńćASDFGHJKLŁęź>YXCVBNM;:_",
											@"°1234567890+'QWERTZUIOPżśASDFGHJKLŁąó<YXCVBNM,.-",
											@"²!""#¤%&/()=?*qwertzuiopńćasdfghjklłęź>yxcvbnm;:_",
											@"~@{}§<>`\¦÷×€$ßę     ó   ąśđĐ    ł   żźć  ń      ",
											@"~@{}§<>`\¦÷×€$ßĘ     Ó   ĄŚđĐ    Ł   ŻŹĆ  Ń      "
										};

		private string[] Key_Spanish = new string[] 
										 {
											 @"º1234567890'¡qwertyuiop +asdfghjklñ ç<zxcvbnm,.-",
											 @"ª!""·$%&/()=?¿QWERTYUIOP *ASDFGHJKLÑ Ç>ZXCVBNM;:_",
											 @"º1234567890'¡QWERTYUIOP +ASDFGHJKLÑ Ç<ZXCVBNM,.-",
											 @"ª!""·$%&/()=?¿qwertyuiop *asdfghjklñ ç>zxcvbnm;:_",
											 @"\|@# €¬ []{}   êëéèûîôõ  âäáàã  ÿüïö    ýúíóñùìò ",
											 @"\|@# €¬ []{}   ÊËÉÈÛÎÔÕ  ÂÄÁÀÃ   ÜÏÖ    ÝÚÍÓÑÙÌÒ "
										 };

		bool m_Inited = false;
		TextAlignment m_DlgPos = TextAlignment.MiddleCenter;
		Point[] BtnPos = new Point[59];
		Size[] BtnSz = new Size[59];

		int OldLeft = -1;
		int OldWidth = -1;
		int NewLeft = -1;
		int NewWidth = -1;

		bool IsShift = false;
		bool IsCaps = false;
		bool IsAlt = false;

		private System.ComponentModel.IContainer components = null;

		#endregion

		public SetTextDlg()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			m_BtnCancel = BtnCancel;

			// Btns order is fixed: 0-47 character keys in four rows of 12, then 48 Shift, 49 Caps,
			// 50 Alt, 51 Space, 52 Backspace, 53 Left, 54 Right, 55 Copy, 56 Paste, 57 OK, 58
			// Cancel. SetKeyText and all the MoveBtns methods index by these numbers.
			Btns = new ButtonBase[59];
			Btns[0] = Btn0;
			Btns[1] = Btn1;
			Btns[2] = Btn2;
			Btns[3] = Btn3;
			Btns[4] = Btn4;
			Btns[5] = Btn5;
			Btns[6] = Btn6;
			Btns[7] = Btn7;
			Btns[8] = Btn8;
			Btns[9] = Btn9;
			Btns[10] = Btn10;
			Btns[11] = Btn11;
			Btns[12] = Btn12;
			Btns[13] = Btn13;
			Btns[14] = Btn14;
			Btns[15] = Btn15;
			Btns[16] = Btn16;
			Btns[17] = Btn17;
			Btns[18] = Btn18;
			Btns[19] = Btn19;
			Btns[20] = Btn20;
			Btns[21] = Btn21;
			Btns[22] = Btn22;
			Btns[23] = Btn23;
			Btns[24] = Btn24;
			Btns[25] = Btn25;
			Btns[26] = Btn26;
			Btns[27] = Btn27;
			Btns[28] = Btn28;
			Btns[29] = Btn29;
			Btns[30] = Btn30;
			Btns[31] = Btn31;
			Btns[32] = Btn32;
			Btns[33] = Btn33;
			Btns[34] = Btn34;
			Btns[35] = Btn35;
			Btns[36] = Btn36;
			Btns[37] = Btn37;
			Btns[38] = Btn38;
			Btns[39] = Btn39;
			Btns[40] = Btn40;
			Btns[41] = Btn41;
			Btns[42] = Btn42;
			Btns[43] = Btn43;
			Btns[44] = Btn44;
			Btns[45] = Btn45;
			Btns[46] = Btn46;
			Btns[47] = Btn47;
			Btns[48] = BtnShift;
			Btns[49] = BtnCaps;
			Btns[50] = BtnAlt;
			Btns[51] = BtnSpace;
			Btns[52] = BtnBS;
			Btns[53] = BtnLeft;
			Btns[54] = BtnRight;
			Btns[55] = BtnCopy;
			Btns[56] = BtnPaste;
			Btns[57] = BtnOK;
			Btns[58] = BtnCancel;

			for (int i = 0; i < Btns.Length; i++)
			{
				Btns[i].ShowSelect = false;
				Btns[i].BackColor = SystemColors.Control;

				// OK and Cancel are left out because the typing handler sends any other button's
				// caption to the text box, so they would type "OK" or "Cancel" instead of closing.
				if (i < 57 && Btns[i] as Button != null)
				{
					((Button)Btns[i]).Timing = new TimingData(true, 100, false, 0);
					((Button)Btns[i]).ButtonClicked += new Button.MyClickDelegate(SetTextDlg_MyClicked);
				}

				if (Btns[i] as BitButton != null)
				{
					((BitButton)Btns[i]).SwitchClicked += new BitButton.MyClickDelegate(SetTextDlg_SwitchClicked);
				}

				Btns[i].IsAlpha = false;
				Btns[i].m_PropInited = true;
				Btns[i].BackColor = Color.Silver;
			}

			if (DataStore.GlobalFunctions.m_UI == MoveFlashElementLib.PublicConfig.UI_MoveCAN)
			{
				if (DataStore.GlobalFunctions.m_ScreenBounds.Width == 640)
				{
					// wx comes from the designer width before the loop, so 60 gives 12 and every
					// key shrinks to 48. Btns[0] is narrowed first, so Space becomes 48*5+8 = 248
					// and Backspace 48*2+2 = 98.
					int wx = Btns[0].Width/5;
					int wd = 160;
					textBox1.Width -= wd;

					for (int i = 0; i < Btns.Length; i ++)
					{
						if (i < 55)
						{
							if (i == 51)
								Btns[i].Width = Btns[0].Width * 5 + 8;
							else if (i == 52)
								Btns[i].Width = Btns[0].Width * 2 + 2;
							else
								Btns[i].Width -= wx;

							// The first key of each group of 12 keeps its designer Left. The
							// others are packed 2 pixels after their left neighbour, so this needs
							// ascending order.
							if (i % 12 > 0)
								Btns[i].Left = Btns[i - 1].Right + 2;				
						}
					}				

					BtnCancel.Left = Btns[54].Right - BtnCancel.Width;
					BtnOK.Left = BtnCancel.Left - BtnOK.Width - 3;
					Width -= wd;
				}
			}

			GlobalFunctions.CenterWindow(this);

			m_Inited = true;

			BtnOK.OnClicked += new BcBase.ClickedDelegate(BtnOK_OnClicked);
			BtnCancel.OnClicked += new BcBase.ClickedDelegate(BtnCancel_OnClicked);
		}

		protected override void OnLoad(EventArgs e)
		{
			SetKeyText();
			UpdateLanguage();
			base.OnLoad(e);
		}

		public void UpdateLanguage()
		{
			this.Text = LangFuncs.GetString("Input");

			BtnCopy.Text = LangFuncs.GetString("Copy");
			BtnPaste.Text = LangFuncs.GetString("Paste");
			BtnOK.Text	= LangFuncs.GetString("OK");
			BtnCancel.Text = LangFuncs.GetString("Cancel");
		}

		public TextAlignment DlgPos
		{
			get
			{
				return m_DlgPos;
			}

			set
			{
				m_DlgPos = value;
				GlobalFunctions.CenterWindow(this, m_DlgPos);
				m_MiddleCenter = m_DlgPos == TextAlignment.MiddleCenter;
				UpdateLanguage();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Layout is skipped until the constructor has finished, so the width change for
			// 640-wide screens does not trigger a relayout halfway through.
			if (Btns == null || !m_Inited)
				return;

			this.SuspendLayout();

			// Portrait main forms use six columns. All other sizes use twelve columns by six rows.
			if (GlobalFunctions.m_MainForm.Size.Equals(new Size(272, 480)) ||
				GlobalFunctions.m_MainForm.Size.Equals(new Size(480, 800)))
			{
				MoveBtnsH_8X8();
				MoveBtnsV_8X8();
			}
			else
			{
				MoveBtnsH_12X6();
				MoveBtnsV_12X6();
			}

			this.ResumeLayout();
		}

		private void BtnCancel_OnClicked()
		{
			DialogResult = DialogResult.Cancel;
		}

		private void BtnOK_OnClicked()
		{
			DialogResult = DialogResult.OK;
		}

		public int MaxLen
		{
			set
			{
				// Zero means no limit and becomes 32767. TextBox rejects negative values with
				// ArgumentOutOfRangeException.
				if (value == 0)
				{
					value = System.Int16.MaxValue;
				}

				textBox1.MaxLength = value;
			}
		}

		private void MoveBtnsH_8X8()
		{
			int xMargin = 12;
			int xMargin1 = 12;
			int xGrap = ClientSize.Width - xMargin - xMargin1;
			int n = 6;
			int remain = xGrap % n;
			int margin = 3;
					
			textBox1.Left = xMargin;
			textBox1.Width = xGrap;
		
			// The leftover pixels are split over both side margins. For width 272: 248 % 6 = 2, so
			// the left margin is 13 and each key is 248/6 - 3 = 38 wide.
			if (remain > 0)
			{
				xMargin += remain / 2;
				xMargin1 += remain - remain / 2;
			}

			xGrap = xGrap / n - margin;

			int col = 0;

			for (int i = 0; i < 59; i ++)
			{
				col = i % n;

				// Space spans three columns and sits at columns 3-5 of row 8 after Shift, Caps and
				// Alt. Backspace, OK and Cancel span two columns.
				if (i == 51)
					Btns[i].Size = new Size(xGrap * 3 + margin * 2, Btns[i].Height);
				else if (i == 52 || i == 57 || i == 58)
					Btns[i].Size = new Size(xGrap * 2 + margin, Btns[i].Height);
				else
					Btns[i].Size = new Size(xGrap, Btns[i].Height);				
			}

			for (int i = 0; i < 59; i ++)
			{
				col = i % n;

				if (i < 52)
					Btns[i].Left = xMargin + xGrap * col + margin * col;
				else
				{
					if (i == 52)
						Btns[i].Left = xMargin;
					else if (i == 57)
						Btns[i].Left = Btns[2].Left ;
					else if (i == 58)
						Btns[i].Left = Btns[4].Left;
					else
						Btns[i].Left = Btns[i - 1].Right + margin;
				}
			}
		}

		private void MoveBtnsV_8X8()
		{
			// The 44-pixel top margin keeps the rows below the text box.
			int yMargin = 44;
			int yMargin1 = 4;
			int yGrap = ClientSize.Height - yMargin1 - yMargin;
			int n = 11;
			int n1 = 6;			
			int remain = yGrap % n;
			int margin = 4;

			if (remain > 0)
			{
				yMargin += remain / 2;
				yMargin1 += remain - remain / 2;
			}

			yGrap = yGrap / n - margin;

			int row = 0;

			for (int i = 0; i < 59; i ++)
			{
				// Keys 0-51 fill rows 0-8 at six per row. Backspace, arrows, Copy and Paste share
				// row 9, and OK and Cancel take row 10.
				if (i < 52)
					row = i / n1;
				else if (i < 57)
					row = 9;
				else
					row = 10;
			
				Btns[i].Top = yMargin + (yGrap + margin)* row;
				
				Btns[i].Height = yGrap;
			}
		}

		private void MoveBtnsH_12X6()
		{
			int xMargin = 12;
			int xMargin1 = 12;
			int xGrap = ClientSize.Width - xMargin - xMargin1;
			int n = 12;
			int remain = xGrap % n;
			int margin = 3;
					
			textBox1.Left = xMargin;
			textBox1.Width = xGrap;
		
			// For width 798: 774 % 12 = 6, so the left margin is 15, keys are 61 wide and Space is
			// 61*5+12 = 317.
			if (remain > 0)
			{
				xMargin += remain / 2;
				xMargin1 += remain - remain / 2;
			}

			xGrap = xGrap / n - margin;

			int col = 0;

			// Row 4 is Shift, Caps, Alt, Space (5 cols), Backspace (2), Left, Right. Copy and
			// Paste restart row 5 at the margin.
			for (int i = 0; i < 57; i ++)
			{
				col = i % n;

				if (i == 51 || i == 52 || i == 55 || i == 56)
				{
					if (i == 51)
						Btns[i].Size = new Size(xGrap * 5 + margin * 4, Btns[i].Height);
					else 
						Btns[i].Size = new Size(xGrap * 2 + margin, Btns[i].Height);

					if (i == 55)
						Btns[i].Left = xMargin;
					else
						Btns[i].Left = Btns[i - 1].Right + margin;					
				}
				else
				{
					Btns[i].Size = new Size(xGrap, Btns[i].Height);

					if (i == 53 || i == 54)
						Btns[i].Left = Btns[i - 1].Right + margin;
					else
						Btns[i].Left = xMargin + xGrap * col + margin * col;
				}
			}

			// OK and Cancel take columns 8-9 and 10-11 of the last row.
			BtnOK.Left = Btns[8].Left;
			BtnOK.Size = new Size(xGrap * 2 + margin, BtnOK.Height);
			BtnCancel.Left = Btns[10].Left;
			BtnCancel.Size = new Size(xGrap * 2 + margin, BtnCancel.Height);
		}

		private void MoveBtnsV_12X6()
		{
			int yMargin = 44;
			int yMargin1 = 4;
			int yGrap = ClientSize.Height - yMargin1 - yMargin;
			int n = 6;
			int n1 = 12;			
			// For height 455: 407 % 6 = 5, so the top margin is 46 and rows are 63 high.
			int remain = yGrap % n;
			int margin = 4;

			if (remain > 0)
			{
				yMargin += remain / 2;
				yMargin1 += remain - remain / 2;
			}

			yGrap = yGrap / n - margin;

			int row = 0;

			for (int i = 0; i < 59; i ++)
			{
				if (i < 48)
					row = i / n1;
				else if (i < 55)
					row = 4;
				else
					row = 5;
			
				Btns[i].Top = yMargin + (yGrap + margin)* row;
				
				Btns[i].Height = yGrap;
			}
		}

		public char PasswordChar
		{
			get
			{
				return textBox1.PasswordChar;
			}
			set
			{
				textBox1.PasswordChar = value;
			}
		}

		private string[] GetKeyMaps()
		{
			string curLang = LangFuncs.m_LangCtrl.GetCurLang();

			string[] result = Key_English;
			bool alt = false;

			switch (curLang)
			{
				case "French":
					result = Key_French;
					break;

				case "German":
					result = Key_German;
					break;

				case "Italian":
					result = Key_Italian;
					break;

				case "Polish":
					result = Key_Polish;
					break;

				case "Spanish":
					result = Key_Spanish;
					break;

				// Any language not listed, English included, gets the English map and no Alt key.
				default:
					alt = true;
					break;
			}

			HideAlt(alt);

			return result;
		}

		private void HideAlt(bool flg)
		{
			// Positions are captured only on the first call and reused afterwards. With Alt
			// hidden, Space keeps its right edge and grows left to Alt's left: for designer values
			// 149 and 212+312 that gives left 149 and width 375.
			if (OldLeft < 0)
			{
				OldLeft = BtnSpace.Left;
				OldWidth = BtnSpace.Width;
				NewLeft = BtnAlt.Left;
				NewWidth = BtnSpace.Width + BtnSpace.Left - BtnAlt.Left;
			}

			BtnAlt.ControlVisible = !flg;

			if (flg)
			{
				BtnSpace.Left = NewLeft;
				BtnSpace.Width = NewWidth;
			}
			else
			{
				BtnSpace.Left = OldLeft;
				BtnSpace.Width = OldWidth;
			}
		}

		private void SetKeyText()
		{
			string[] keyMap = GetKeyMaps();
			int keyIndex = 0;

			// Keymap rows by mode: 0 plain, 1 Shift, 2 Caps, 3 Shift+Caps, 4 Alt, 5 Alt+Caps.
			// Shift+Alt and Shift+Caps+Alt match no branch and fall back to row 0.
			if (IsShift && !IsCaps && !IsAlt)
				keyIndex = 1;
			else if (!IsShift && IsCaps && !IsAlt)
				keyIndex = 2;
			else if (IsShift && IsCaps && !IsAlt)
				keyIndex = 3;
			else if (!IsShift && !IsCaps && IsAlt)
				keyIndex = 4;
			else if (!IsShift && IsCaps && IsAlt)
				keyIndex = 5;

			// Keys 0-47 take the first 48 characters of the row in order, so every keymap string
			// needs at least 48 characters; a shorter one throws IndexOutOfRangeException here.
			for (int i = 0; i < 48; i ++)
			{
				Btns[i].Text = keyMap[keyIndex].ToCharArray()[i].ToString();
				Btns[i].Invalidate();
			}

			if (GlobalFunctions.m_MainForm.Size.Equals(new Size(480, 272)))
			{
				// Smaller labels keep Shift, Caps and Backspace (and in portrait Copy and Paste)
				// readable on small screens.
				BtnShift.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnCaps.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnBS.Font = new Font(Font.Name, 10, FontStyle.Regular);
			}
			else if (GlobalFunctions.m_MainForm.Size.Equals(new Size(272, 480)))
			{
				BtnShift.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnCaps.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnBS.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnCopy.Font = new Font(Font.Name, 10, FontStyle.Regular);
				BtnPaste.Font = new Font(Font.Name, 10, FontStyle.Regular);
			}
		}

		/// <summary>
		/// 事件：Shift、Alt和Caps按钮点击
		/// </summary>
		private void SetTextDlg_SwitchClicked(Control sender)
		{
			BitButton button = sender as BitButton;

			if (button != null)
			{
				if (button == BtnShift)
				{
					IsShift = button.Pushed;
				}
				else if (button == BtnCaps)
				{
					IsCaps = button.Pushed;
				}
				else if (button == BtnAlt)
				{
					IsAlt = button.Pushed;
				}

				SetKeyText();
			}		
		}

		/// <summary>
		/// 事件：普通按键点击
		/// </summary>
		private void SetTextDlg_MyClicked(Control sender)
		{
			Button button = sender as Button;

			if (button != null)
			{
				if (button == BtnBS)
					GlobalFunctions.KeyInString(textBox1, "\b");
				else if (button == BtnLeft)
					SelectedIdx = SelectedIdx - 1;
				else if (button == BtnRight)
					SelectedIdx = SelectedIdx + 1;
				else if (button == BtnCopy)
					GlobalFunctions.CopyString = Result;
				else if (button == BtnPaste)
					GlobalFunctions.KeyInString(textBox1, GlobalFunctions.CopyString);
				else
					GlobalFunctions.KeyInString(textBox1, button.Text);
			}

		}

		/// <summary>
		/// 属性：输入文本
		/// </summary>
		public string Result
		{
			get
			{
				return textBox1.Text;
			}

			set
			{
				textBox1.Text = value;
				textBox1.Focus();

				// Only the first assignment moves the caret to the end of the text.
				if (First)
				{
					First = false;
					SelectedIdx = textBox1.Text.Length;
				}
			}
		}

		/// <summary>
		/// 属性：编辑光标位置
		/// </summary>
		public int SelectedIdx
		{
			get
			{
				return textBox1.SelectionStart;
			}

			set
			{
				// Negative values are ignored, so Left at position 0 leaves the caret where it is.
				// Focus keeps the caret visible after a key tap.
				if (value >= 0)
					textBox1.SelectionStart = value;

				textBox1.Focus();
			}
		}

		public bool First = true;

		/// <summary>
		/// 清理所有正在使用的资源。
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.Btn0 = new Button();
			this.Btn1 = new Button();
			this.Btn3 = new Button();
			this.Btn2 = new Button();
			this.Btn5 = new Button();
			this.Btn4 = new Button();
			this.Btn7 = new Button();
			this.Btn6 = new Button();
			this.Btn8 = new Button();
			this.Btn9 = new Button();
			this.Btn10 = new Button();
			this.Btn11 = new Button();
			this.Btn22 = new Button();
			this.Btn23 = new Button();
			this.Btn20 = new Button();
			this.Btn21 = new Button();
			this.Btn19 = new Button();
			this.Btn18 = new Button();
			this.Btn17 = new Button();
			this.Btn16 = new Button();
			this.Btn15 = new Button();
			this.Btn14 = new Button();
			this.Btn13 = new Button();
			this.Btn12 = new Button();
			this.Btn34 = new Button();
			this.Btn35 = new Button();
			this.Btn32 = new Button();
			this.Btn33 = new Button();
			this.Btn31 = new Button();
			this.Btn30 = new Button();
			this.Btn29 = new Button();
			this.Btn28 = new Button();
			this.Btn27 = new Button();
			this.Btn26 = new Button();
			this.Btn25 = new Button();
			this.Btn24 = new Button();
			this.Btn46 = new Button();
			this.Btn47 = new Button();
			this.Btn44 = new Button();
			this.Btn45 = new Button();
			this.Btn43 = new Button();
			this.Btn42 = new Button();
			this.Btn41 = new Button();
			this.Btn40 = new Button();
			this.Btn39 = new Button();
			this.Btn38 = new Button();
			this.Btn37 = new Button();
			this.Btn36 = new Button();
			this.BtnRight = new Button();
			this.BtnLeft = new Button();
			this.BtnSpace = new Button();
			this.BtnAlt = new BitButton();
			this.BtnCaps = new BitButton();
			this.BtnShift = new BitButton();
			this.BtnCopy = new Button();
			this.BtnPaste = new Button();
			this.BtnCancel = new Button();
			this.BtnOK = new Button();
			this.BtnBS = new Button();

			this.SuspendLayout();

			// textBox1
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.textBox1.Location = new System.Drawing.Point(18, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(763, 26);
			this.textBox1.TabIndex = 0;

			// BtnAlt
			this.BtnAlt.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnAlt.Location = new System.Drawing.Point(149, 299);
			this.BtnAlt.Name = "BtnAlt";
			this.BtnAlt.Size = new System.Drawing.Size(60, 60);
			this.BtnAlt.TabIndex = 51;
			this.BtnAlt.Text = "Alt";

			// BtnBS
			this.BtnBS.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnBS.Location = new System.Drawing.Point(527, 299);
			this.BtnBS.Name = "BtnBS";
			this.BtnBS.Size = new System.Drawing.Size(123, 60);
			this.BtnBS.TabIndex = 53;
			this.BtnBS.Text = "Backspace";

			// Btn0
			this.Btn0.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn0.Location = new System.Drawing.Point(23, 44);
			this.Btn0.Name = "Btn0";
			this.Btn0.Size = new System.Drawing.Size(60, 60);
			this.Btn0.TabIndex = 1;
			this.Btn0.Text = "1";

			// Btn1
			this.Btn1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn1.Location = new System.Drawing.Point(86, 44);
			this.Btn1.Name = "Btn1";
			this.Btn1.Size = new System.Drawing.Size(60, 60);
			this.Btn1.TabIndex = 2;
			this.Btn1.Text = "2";

			// Btn3
			this.Btn3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn3.Location = new System.Drawing.Point(212, 44);
			this.Btn3.Name = "Btn3";
			this.Btn3.Size = new System.Drawing.Size(60, 60);
			this.Btn3.TabIndex = 4;
			this.Btn3.Text = "4";

			// Btn2
			this.Btn2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn2.Location = new System.Drawing.Point(149, 44);
			this.Btn2.Name = "Btn2";
			this.Btn2.Size = new System.Drawing.Size(60, 60);
			this.Btn2.TabIndex = 3;
			this.Btn2.Text = "3";

			// Btn5
			this.Btn5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn5.Location = new System.Drawing.Point(338, 44);
			this.Btn5.Name = "Btn5";
			this.Btn5.Size = new System.Drawing.Size(60, 60);
			this.Btn5.TabIndex = 6;
			this.Btn5.Text = "6";

			// Btn4
			this.Btn4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn4.Location = new System.Drawing.Point(275, 44);
			this.Btn4.Name = "Btn4";
			this.Btn4.Size = new System.Drawing.Size(60, 60);
			this.Btn4.TabIndex = 5;
			this.Btn4.Text = "5";

			// Btn7
			this.Btn7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn7.Location = new System.Drawing.Point(464, 44);
			this.Btn7.Name = "Btn7";
			this.Btn7.Size = new System.Drawing.Size(60, 60);
			this.Btn7.TabIndex = 8;
			this.Btn7.Text = "8";

			// Btn6
			this.Btn6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn6.Location = new System.Drawing.Point(401, 44);
			this.Btn6.Name = "Btn6";
			this.Btn6.Size = new System.Drawing.Size(60, 60);
			this.Btn6.TabIndex = 7;
			this.Btn6.Text = "7";

			// Btn8
			this.Btn8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn8.Location = new System.Drawing.Point(527, 44);
			this.Btn8.Name = "Btn8";
			this.Btn8.Size = new System.Drawing.Size(60, 60);
			this.Btn8.TabIndex = 10;
			this.Btn8.Text = "9";

			// Btn9
			this.Btn9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn9.Location = new System.Drawing.Point(590, 44);
			this.Btn9.Name = "Btn9";
			this.Btn9.Size = new System.Drawing.Size(60, 60);
			this.Btn9.TabIndex = 9;
			this.Btn9.Text = "0";

			// Btn10
			this.Btn10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn10.Location = new System.Drawing.Point(653, 44);
			this.Btn10.Name = "Btn10";
			this.Btn10.Size = new System.Drawing.Size(60, 60);
			this.Btn10.TabIndex = 12;
			this.Btn10.Text = "-";

			// Btn11
			this.Btn11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn11.Location = new System.Drawing.Point(716, 44);
			this.Btn11.Name = "Btn11";
			this.Btn11.Size = new System.Drawing.Size(60, 60);
			this.Btn11.TabIndex = 11;
			this.Btn11.Text = "=";

			// Btn22
			this.Btn22.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn22.Location = new System.Drawing.Point(653, 108);
			this.Btn22.Name = "Btn22";
			this.Btn22.Size = new System.Drawing.Size(60, 60);
			this.Btn22.TabIndex = 24;
			this.Btn22.Text = "{";

			// Btn23
			this.Btn23.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn23.Location = new System.Drawing.Point(716, 108);
			this.Btn23.Name = "Btn23";
			this.Btn23.Size = new System.Drawing.Size(60, 60);
			this.Btn23.TabIndex = 23;
			this.Btn23.Text = "}";

			// Btn20
			this.Btn20.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn20.Location = new System.Drawing.Point(527, 108);
			this.Btn20.Name = "Btn20";
			this.Btn20.Size = new System.Drawing.Size(60, 60);
			this.Btn20.TabIndex = 22;
			this.Btn20.Text = "O";

			// Btn21
			this.Btn21.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn21.Location = new System.Drawing.Point(590, 108);
			this.Btn21.Name = "Btn21";
			this.Btn21.Size = new System.Drawing.Size(60, 60);
			this.Btn21.TabIndex = 21;
			this.Btn21.Text = "P";

			// Btn19
			this.Btn19.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn19.Location = new System.Drawing.Point(464, 108);
			this.Btn19.Name = "Btn19";
			this.Btn19.Size = new System.Drawing.Size(60, 60);
			this.Btn19.TabIndex = 20;
			this.Btn19.Text = "I";

			// Btn18
			this.Btn18.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn18.Location = new System.Drawing.Point(401, 108);
			this.Btn18.Name = "Btn18";
			this.Btn18.Size = new System.Drawing.Size(60, 60);
			this.Btn18.TabIndex = 19;
			this.Btn18.Text = "U";

			// Btn17
			this.Btn17.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn17.Location = new System.Drawing.Point(338, 108);
			this.Btn17.Name = "Btn17";
			this.Btn17.Size = new System.Drawing.Size(60, 60);
			this.Btn17.TabIndex = 18;
			this.Btn17.Text = "Y";

			// Btn16
			this.Btn16.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn16.Location = new System.Drawing.Point(275, 108);
			this.Btn16.Name = "Btn16";
			this.Btn16.Size = new System.Drawing.Size(60, 60);
			this.Btn16.TabIndex = 17;
			this.Btn16.Text = "T";

			// Btn15
			this.Btn15.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn15.Location = new System.Drawing.Point(212, 108);
			this.Btn15.Name = "Btn15";
			this.Btn15.Size = new System.Drawing.Size(60, 60);
			this.Btn15.TabIndex = 16;
			this.Btn15.Text = "R";

			// Btn14
			this.Btn14.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn14.Location = new System.Drawing.Point(149, 108);
			this.Btn14.Name = "Btn14";
			this.Btn14.Size = new System.Drawing.Size(60, 60);
			this.Btn14.TabIndex = 15;
			this.Btn14.Text = "E";

			// Btn13
			this.Btn13.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn13.Location = new System.Drawing.Point(86, 108);
			this.Btn13.Name = "Btn13";
			this.Btn13.Size = new System.Drawing.Size(60, 60);
			this.Btn13.TabIndex = 14;
			this.Btn13.Text = "W";

			// Btn12
			this.Btn12.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn12.Location = new System.Drawing.Point(23, 108);
			this.Btn12.Name = "Btn12";
			this.Btn12.Size = new System.Drawing.Size(60, 60);
			this.Btn12.TabIndex = 13;
			this.Btn12.Text = "Q";

			// Btn34
			this.Btn34.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn34.Location = new System.Drawing.Point(653, 172);
			this.Btn34.Name = "Btn34";
			this.Btn34.Size = new System.Drawing.Size(60, 60);
			this.Btn34.TabIndex = 36;
			this.Btn34.Text = "'";

			// Btn35
			this.Btn35.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn35.Location = new System.Drawing.Point(716, 172);
			this.Btn35.Name = "Btn35";
			this.Btn35.Size = new System.Drawing.Size(60, 60);
			this.Btn35.TabIndex = 35;
			this.Btn35.Text = "`";

			// Btn32
			this.Btn32.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn32.Location = new System.Drawing.Point(527, 172);
			this.Btn32.Name = "Btn32";
			this.Btn32.Size = new System.Drawing.Size(60, 60);
			this.Btn32.TabIndex = 34;
			this.Btn32.Text = "L";

			// Btn33
			this.Btn33.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn33.Location = new System.Drawing.Point(590, 172);
			this.Btn33.Name = "Btn33";
			this.Btn33.Size = new System.Drawing.Size(60, 60);
			this.Btn33.TabIndex = 33;
			this.Btn33.Text = ";";

			// Btn31
			this.Btn31.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn31.Location = new System.Drawing.Point(464, 172);
			this.Btn31.Name = "Btn31";
			this.Btn31.Size = new System.Drawing.Size(60, 60);
			this.Btn31.TabIndex = 32;
			this.Btn31.Text = "K";

			// Btn30
			this.Btn30.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn30.Location = new System.Drawing.Point(401, 172);
			this.Btn30.Name = "Btn30";
			this.Btn30.Size = new System.Drawing.Size(60, 60);
			this.Btn30.TabIndex = 31;
			this.Btn30.Text = "J";

			// Btn29
			this.Btn29.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn29.Location = new System.Drawing.Point(338, 172);
			this.Btn29.Name = "Btn29";
			this.Btn29.Size = new System.Drawing.Size(60, 60);
			this.Btn29.TabIndex = 30;
			this.Btn29.Text = "H";

			// Btn28
			this.Btn28.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn28.Location = new System.Drawing.Point(275, 172);
			this.Btn28.Name = "Btn28";
			this.Btn28.Size = new System.Drawing.Size(60, 60);
			this.Btn28.TabIndex = 29;
			this.Btn28.Text = "G";

			// Btn27
			this.Btn27.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn27.Location = new System.Drawing.Point(212, 172);
			this.Btn27.Name = "Btn27";
			this.Btn27.Size = new System.Drawing.Size(60, 60);
			this.Btn27.TabIndex = 28;
			this.Btn27.Text = "F";

			// Btn26
			this.Btn26.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn26.Location = new System.Drawing.Point(149, 172);
			this.Btn26.Name = "Btn26";
			this.Btn26.Size = new System.Drawing.Size(60, 60);
			this.Btn26.TabIndex = 27;
			this.Btn26.Text = "D";

			// Btn25
			this.Btn25.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn25.Location = new System.Drawing.Point(86, 172);
			this.Btn25.Name = "Btn25";
			this.Btn25.Size = new System.Drawing.Size(60, 60);
			this.Btn25.TabIndex = 26;
			this.Btn25.Text = "S";

			// Btn24
			this.Btn24.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn24.Location = new System.Drawing.Point(23, 172);
			this.Btn24.Name = "Btn24";
			this.Btn24.Size = new System.Drawing.Size(60, 60);
			this.Btn24.TabIndex = 25;
			this.Btn24.Text = "A";

			// Btn46
			this.Btn46.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn46.Location = new System.Drawing.Point(653, 235);
			this.Btn46.Name = "Btn46";
			this.Btn46.Size = new System.Drawing.Size(60, 60);
			this.Btn46.TabIndex = 48;
			this.Btn46.Text = "\\";

			// Btn47
			this.Btn47.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn47.Location = new System.Drawing.Point(716, 235);
			this.Btn47.Name = "Btn47";
			this.Btn47.Size = new System.Drawing.Size(60, 60);
			this.Btn47.TabIndex = 47;

			// Btn44
			this.Btn44.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn44.Location = new System.Drawing.Point(527, 235);
			this.Btn44.Name = "Btn44";
			this.Btn44.Size = new System.Drawing.Size(60, 60);
			this.Btn44.TabIndex = 46;
			this.Btn44.Text = ".";

			// Btn45
			this.Btn45.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn45.Location = new System.Drawing.Point(590, 235);
			this.Btn45.Name = "Btn45";
			this.Btn45.Size = new System.Drawing.Size(60, 60);
			this.Btn45.TabIndex = 45;
			this.Btn45.Text = "/";

			// Btn43
			this.Btn43.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn43.Location = new System.Drawing.Point(464, 235);
			this.Btn43.Name = "Btn43";
			this.Btn43.Size = new System.Drawing.Size(60, 60);
			this.Btn43.TabIndex = 44;
			this.Btn43.Text = ",";

			// Btn42
			this.Btn42.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn42.Location = new System.Drawing.Point(401, 235);
			this.Btn42.Name = "Btn42";
			this.Btn42.Size = new System.Drawing.Size(60, 60);
			this.Btn42.TabIndex = 43;
			this.Btn42.Text = "M";

			// Btn41
			this.Btn41.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn41.Location = new System.Drawing.Point(338, 235);
			this.Btn41.Name = "Btn41";
			this.Btn41.Size = new System.Drawing.Size(60, 60);
			this.Btn41.TabIndex = 42;
			this.Btn41.Text = "N";

			// Btn40
			this.Btn40.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn40.Location = new System.Drawing.Point(275, 235);
			this.Btn40.Name = "Btn40";
			this.Btn40.Size = new System.Drawing.Size(60, 60);
			this.Btn40.TabIndex = 41;
			this.Btn40.Text = "B";

			// Btn39
			this.Btn39.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn39.Location = new System.Drawing.Point(212, 235);
			this.Btn39.Name = "Btn39";
			this.Btn39.Size = new System.Drawing.Size(60, 60);
			this.Btn39.TabIndex = 40;
			this.Btn39.Text = "V";

			// Btn38
			this.Btn38.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn38.Location = new System.Drawing.Point(149, 235);
			this.Btn38.Name = "Btn38";
			this.Btn38.Size = new System.Drawing.Size(60, 60);
			this.Btn38.TabIndex = 39;
			this.Btn38.Text = "C";

			// Btn37
			this.Btn37.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn37.Location = new System.Drawing.Point(86, 235);
			this.Btn37.Name = "Btn37";
			this.Btn37.Size = new System.Drawing.Size(60, 60);
			this.Btn37.TabIndex = 38;
			this.Btn37.Text = "X";

			// Btn36
			this.Btn36.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Btn36.Location = new System.Drawing.Point(23, 235);
			this.Btn36.Name = "Btn36";
			this.Btn36.Size = new System.Drawing.Size(60, 60);
			this.Btn36.TabIndex = 37;
			this.Btn36.Text = "Z";

			// BtnRight
			this.BtnRight.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnRight.Location = new System.Drawing.Point(716, 299);
			this.BtnRight.Name = "BtnRight";
			this.BtnRight.Size = new System.Drawing.Size(60, 60);
			this.BtnRight.TabIndex = 55;
			this.BtnRight.Text = "-->";

			// BtnLeft
			this.BtnLeft.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnLeft.Location = new System.Drawing.Point(653, 299);
			this.BtnLeft.Name = "BtnLeft";
			this.BtnLeft.Size = new System.Drawing.Size(60, 60);
			this.BtnLeft.TabIndex = 54;
			this.BtnLeft.Text = "<--";

			// BtnSpace
			this.BtnSpace.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnSpace.Location = new System.Drawing.Point(212, 299);
			this.BtnSpace.Name = "BtnSpace";
			this.BtnSpace.Size = new System.Drawing.Size(312, 60);
			this.BtnSpace.TabIndex = 52;
			this.BtnSpace.Text = " ";

			// BtnCaps
			this.BtnCaps.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnCaps.Location = new System.Drawing.Point(86, 299);
			this.BtnCaps.Name = "BtnCaps";
			this.BtnCaps.Size = new System.Drawing.Size(60, 60);
			this.BtnCaps.TabIndex = 50;
			this.BtnCaps.Text = "Caps";

			// BtnShift
			this.BtnShift.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnShift.Location = new System.Drawing.Point(23, 299);
			this.BtnShift.Name = "BtnShift";
			this.BtnShift.Size = new System.Drawing.Size(60, 60);
			this.BtnShift.TabIndex = 49;
			this.BtnShift.Text = "Shift";

			// BtnCopy
			this.BtnCopy.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnCopy.Location = new System.Drawing.Point(23, 371);
			this.BtnCopy.Name = "BtnCopy";
			this.BtnCopy.Size = new System.Drawing.Size(123, 70);
			this.BtnCopy.TabIndex = 56;
			this.BtnCopy.Text = "Copy";

			// BtnPaste
			this.BtnPaste.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnPaste.Location = new System.Drawing.Point(152, 371);
			this.BtnPaste.Name = "BtnPaste";
			this.BtnPaste.Size = new System.Drawing.Size(123, 70);
			this.BtnPaste.TabIndex = 57;
			this.BtnPaste.Text = "Paste";

			// btnCancel
			this.BtnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnCancel.Location = new System.Drawing.Point(653, 371);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(123, 70);
			this.BtnCancel.TabIndex = 59;
			this.BtnCancel.Text = "Cancel";

			// btnOK
			this.BtnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnOK.Location = new System.Drawing.Point(524, 371);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(123, 70);
			this.BtnOK.TabIndex = 58;
			this.BtnOK.Text = "OK";

			// SetTextDlg
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(798, 455);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnPaste);
			this.Controls.Add(this.BtnCopy);
			this.Controls.Add(this.BtnRight);
			this.Controls.Add(this.BtnLeft);
			this.Controls.Add(this.BtnBS);
			this.Controls.Add(this.BtnSpace);
			this.Controls.Add(this.BtnAlt);
			this.Controls.Add(this.BtnCaps);
			this.Controls.Add(this.BtnShift);
			this.Controls.Add(this.Btn46);
			this.Controls.Add(this.Btn47);
			this.Controls.Add(this.Btn44);
			this.Controls.Add(this.Btn45);
			this.Controls.Add(this.Btn43);
			this.Controls.Add(this.Btn42);
			this.Controls.Add(this.Btn41);
			this.Controls.Add(this.Btn40);
			this.Controls.Add(this.Btn39);
			this.Controls.Add(this.Btn38);
			this.Controls.Add(this.Btn37);
			this.Controls.Add(this.Btn36);
			this.Controls.Add(this.Btn34);
			this.Controls.Add(this.Btn35);
			this.Controls.Add(this.Btn32);
			this.Controls.Add(this.Btn33);
			this.Controls.Add(this.Btn31);
			this.Controls.Add(this.Btn30);
			this.Controls.Add(this.Btn29);
			this.Controls.Add(this.Btn28);
			this.Controls.Add(this.Btn27);
			this.Controls.Add(this.Btn26);
			this.Controls.Add(this.Btn25);
			this.Controls.Add(this.Btn24);
			this.Controls.Add(this.Btn22);
			this.Controls.Add(this.Btn23);
			this.Controls.Add(this.Btn20);
			this.Controls.Add(this.Btn21);
			this.Controls.Add(this.Btn19);
			this.Controls.Add(this.Btn18);
			this.Controls.Add(this.Btn17);
			this.Controls.Add(this.Btn16);
			this.Controls.Add(this.Btn15);
			this.Controls.Add(this.Btn14);
			this.Controls.Add(this.Btn13);
			this.Controls.Add(this.Btn12);
			this.Controls.Add(this.Btn10);
			this.Controls.Add(this.Btn11);
			this.Controls.Add(this.Btn8);
			this.Controls.Add(this.Btn9);
			this.Controls.Add(this.Btn7);
			this.Controls.Add(this.Btn6);
			this.Controls.Add(this.Btn5);
			this.Controls.Add(this.Btn4);
			this.Controls.Add(this.Btn3);
			this.Controls.Add(this.Btn2);
			this.Controls.Add(this.Btn1);
			this.Controls.Add(this.Btn0);
			this.Controls.Add(this.textBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Input";
			this.Name = "SetTextDlg";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
