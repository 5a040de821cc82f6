/*
 * An owner-drawn text box that keeps its own Text, paints it with a 3D frame, and pairs it with a
 * real MyTextBox editor. The editor is added to the form only when the soft keyboard is off; with
 * it on, a click opens the shared text or numeric dialog instead. The Text setter formats analog
 * values, mirrors them into the editor, and writes the bound tag when the change came from the
 * user. UpdateBinding applies incoming tag values clamped to Minimum and Maximum, and
 * NumericUpDown derives from this class and routes numeric entry through its Value. BcGeneral adds
 * a font holder, and MyTest paints a purple area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Security.Cryptography;
using DataStore;
using System.Data.Common;

namespace ControlsLib
{
	public class MyTest : BcTransparent
	{
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

		}

		private System.ComponentModel.IContainer components = null;

		public MyTest()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Bounds is a Rectangle, so this call picks the Rectangle overload, which only forwards to
		/// the base; the purple fill runs only when a caller uses the Point overload.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			ParentPaint(pe.Graphics, Bounds);
			base.OnPaint (pe);
		}
		public override void ParentPaint(Graphics g, Point Pos)
		{
			g.FillRectangle(GlobalFunctions.GetBrush(Color.Purple), new Rectangle(Pos.X, Pos.Y, Width, Height));
			base.ParentPaint (g, Pos);
		}
		public override void ParentPaint(Graphics g, Rectangle ClipRectangle)
		{
			base.ParentPaint (g, ClipRectangle);
		}
	}

	public class BcGeneral : AlphaControl
	{
		public MyFont m_Font;
		private System.ComponentModel.IContainer components = null;

		public BcGeneral()
		{
			InitializeComponent();
		}
		public MyFont TextFont
		{
			get{ return m_Font; }
			set{ m_Font = value; }
		}
		/// <summary>
		/// After the base creates the font, TextFontChanged gives subclasses a hook, which does
		/// nothing here.
		/// </summary>
		public override void CreateFont()
		{
			base.CreateFont();
			TextFontChanged();
		}
		public virtual void TextFontChanged()
		{
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
				if( m_Font!=null )
				{
					m_Font.Dispose();
					m_Font = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code	
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
	/// <summary>
	/// TextBox ActiveX control class.
	/// </summary>
	public class TextBox : BcGeneral
	{
		internal MyTextBox TextBox1;
		/// <summary>
		/// Both brushes come from the shared cache, so they are replaced here and never disposed.
		/// </summary>
		private Brush BackBr, ForeBr;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
				if( sf!=null )
				{
					sf.Dispose();
					sf = null;
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private StringFormat sf = null;
		private bool m_TextAlignRight = true;
		private char m_PswChr = '\0';
		private bool m_MaskPassword = false;
		private NumericUpDown TmpCtrl = null;
		/// <summary>
		/// The value range for numeric entry, checked by WriteTag and applied by UpdateBinding; the
		/// defaults leave plus or minus 1e10 open.
		/// </summary>
		internal double m_Max = 1e10, m_Min = -1e10;
		private bool m_SoftKeyboardEnable = true;
		private TextAlignment m_KeyboardAlign = TextAlignment.MiddleCenter;
		private bool Editing = false;
		private bool keyDown = false;
		/// <summary>
		/// Set by NumericUpDown.OnMouseDown to record whether a press landed outside its buttons.
		/// </summary>
		internal bool ClientClicked = true;
		public int MaxStringLen = 0;
		//测试obj使用,用于下名优化数据类型的装入和装出
		private double dbV = 0;
		/// <summary>
		/// The text area. It is in the control's own coordinates when not alpha, and offset by
		/// CtrlPos when alpha so drawing lands on the parent's surface.
		/// </summary>
		internal Rectangle ClientRect = Rectangle.Empty;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public TextBox()
		{
			InitializeComponent();
			
			_IsTextBox = true;
			sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Near;
			sf.Alignment = StringAlignment.Near;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			
			BackColor = Color.White;
			// The editor starts at (2, 2) relative to this control; SetParent later shifts it into
			// form coordinates.
			TextBox1 = new MyTextBox();
			TextBox1.BorderStyle = BorderStyle.None;
			TextBox1.Location = new System.Drawing.Point(2, 2);
			TextBox1.Resize += TextBox1_Resize;
			TextBox1.KeyDown += TextBox1_KeyDown;
			TextBox1.TextChanged += TextBox1_TextChanged;
			TextBox1.MouseDown += TextBox1_MouseDown;
			TextBox1.LostFocus += TextBox1_LostFocus;
		}

		public override void Initialize()
		{
			base.Initialize ();
			// The real editor is shown only on non-alpha controls.
			TextBox1.Visible = !IsAlpha;
		}

		void TextBox1_Resize(object sender, EventArgs e)
		{
			// Keeps a 2-pixel frame above and below the editor.
			Height = TextBox1.Height + 4;
		}
		/// <summary>
		/// 请将该控件安装到指定的Form中去.
		/// </summary>
		/// <param name="Fm"></param>
		public override void SetParent(ScreenFm Fm)
		{
			// The font is created before base.SetParent and before the editor copies Font.
			CreateFont();
			base.SetParent(Fm);
			SetParent(Fm.Controls);
		}
		public void SetParent(Control.ControlCollection Ctrls)
		{
			// The editor joins the form only with the soft keyboard off. For a control at (50,
			// 100), the editor moves from (2, 2) to (52, 102).
			if( !SoftKeyboardEnable )
				Ctrls.Add(TextBox1);
			Point CP = Location;
			Point SP = TextBox1.Location;
			TextBox1.Location = new Point(CP.X + SP.X, CP.Y + SP.Y);
			TextBox1.Font = Font;
			TextBox1.BringToFront();
		}

		public void SetFontForTextBox()
		{
			TextBox1.Font = Font;
		}
		public override void OnControlVisible (bool flg)
		{
			if( TextBox1!=null )
				TextBox1.Visible = flg;		
		}

		/// <summary>
		/// 设置或获取文本是否右对齐.
		/// </summary>
		public bool TextAlignRight
		{
			get{ return m_TextAlignRight; }
			set{ 
				m_TextAlignRight = value;
				UpdateControl();
				if( m_TextAlignRight )
					TextBox1.TextAlign = HorizontalAlignment.Right;
				else
					TextBox1.TextAlign = HorizontalAlignment.Left;
			}
		}
		/// <summary>
		/// 设置或获取隐藏密码的密码符.
		/// </summary>
		public char PasswordChar
		{
			get{ return m_PswChr; }
			set{ 
				m_PswChr = value;
				// Any character other than the null character is stored as '*', so setting '#'
				// masks with '*'; the null character turns masking off.
				if( m_PswChr != '\0' )
					m_PswChr = '*';
				TextBox1.PasswordChar = m_PswChr;
			}
		}
		/// <summary>
		/// 设置或获取是否显示"*"作为密码符.
		/// </summary>
		public bool MaskPassword
		{
			get{ return m_MaskPassword; }
			set{ 
				m_MaskPassword = value;
				if( m_MaskPassword )
					PasswordChar = '*';
				else
					PasswordChar = '\0';
			}
		}
		/// <summary>
		/// 设置或获取最大值.
		/// </summary>
		public double Maximum
		{
			get{ return m_Max; }
			set{ 
				m_Max = value;
				// Lowering the limit below the current numeric text pulls the display down. A
				// NumericUpDown gets Value = max, and any other box has its text reformatted, so
				// "150" with Maximum 100 and Decimal 2 becomes "100.00". Minimum below mirrors
				// this.
				if( GlobalFunctions.IsNumber(Text) )
				{
					if( double.Parse(Text)>m_Max )
					{
						TmpCtrl = this as NumericUpDown;
						if( TmpCtrl!=null )
							TmpCtrl.Value = m_Max;
						else
							Text = GlobalFunctions.GetTrendValue(m_Max, Decimal, Rounding);
					}
				}
			}
		}
		/// <summary>
		/// 设置或获取最小值.
		/// </summary>
		public double Minimum
		{
			get{ return m_Min; }
			set{ 
				m_Min = value;
				if( GlobalFunctions.IsNumber(Text) )
				{
					if( double.Parse(Text)<m_Min )
					{
						TmpCtrl = this as NumericUpDown;
						if( TmpCtrl!=null )
							TmpCtrl.Value = m_Min;
						else
							Text = GlobalFunctions.GetTrendValue(m_Min, Decimal, Rounding);
					}
				}
			}
		}
		/// <summary>
		/// 设置或获取是否允许软键盘输入.
		/// </summary>
		public bool SoftKeyboardEnable
		{
			get{ return m_SoftKeyboardEnable; }
			set{ m_SoftKeyboardEnable = value; }
		}
		/// <summary>
		/// 设置或获取软键盘菜单出现的位置.
		/// </summary>
		public TextAlignment KeyboardAlign
		{
			get{ return m_KeyboardAlign; }
			set{ m_KeyboardAlign = value; }
		}
		/// <summary>
		/// 定位到下一个可操作控件.
		/// </summary>
		public void SelectNextControl()
		{
			if( ParentIsFm() )
				ParentFm.SelectNextControl(this);
		}
		/// <summary>
		/// 输入数据的代码.
		/// </summary>
		/// <param name="text"></param>
		public void EnterData(string text)
		{
			// Public entry with UserClick set, so a plain box's Text setter writes the tag, while
			// a NumericUpDown goes through the numeric path.
			UserClick = true;
			NumericUpDown CurNum = this as NumericUpDown;
			if( CurNum!=null )
				EnterData(CurNum, text);
			else
				this.Text = text;
		}

		void EnterData(string text, bool hasfocus)
		{
			// Editing is cleared first so TextChanged mirrors the editor text again. Focus is
			// restored only when the commit came from Enter, not when it came from focus loss.
			Editing = false;
			UserClick = true;
			NumericUpDown CurNum = this as NumericUpDown;
			if( CurNum!=null )
				EnterData(CurNum, text);
			else
				this.Text = text;
			if( hasfocus )
				SetFocus();
			DelayUpdate();
		}

		void EnterData(NumericUpDown num, string text)
		{
			// Non-numeric text is dropped. The Value setter clamps the number and clears
			// UserClick, so the explicit WriteTag is what sends it.
			if( !GlobalFunctions.IsNumber(text) )
				return;
			num.DelayUpdate();
			num.Value = double.Parse(text);
			WriteTag();
		}

		void TextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			keyDown = true;
			UserClick = true;
			Editing = true;
			// Keys.Enter has value 13; Enter commits the editor text and keeps focus.
			if( e.KeyValue == 13 )
				EnterData(TextBox1.Text, true);
		}

		void TextBox1_TextChanged(object sender, EventArgs e)
		{
			// Typing that fails the security check restores the editor from Text. Otherwise editor
			// changes reach Text only when not Editing; while the user is typing, the value is
			// committed later by Enter or on focus loss.
			if( keyDown &&  !CheckSecurity() )
			{
				keyDown = false;
				TextBox1.Text = Text;
			}
			else
			{
				if( !Editing )
					Text = TextBox1.Text;
			}
		}
		/// <summary>
		/// 当鼠标左键按下时激发.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A press shows the editor unless the box is used by a dialog or is a ComboBox. Entry
			// starts on every press of a non-alpha box; an alpha box starts it only when it is not
			// used by a dialog and the press falls inside the editor bounds.
			if( !UsedByDialog && ( this as ComboBox )==null )
				TextBox1.Visible = true;
			if( !(IsAlpha && (UsedByDialog || !TextBox1.Bounds.Contains(e.X, e.Y))) )
				TextBox1_MouseDown(null, null);
		}

		public static string GetTextFromDlg(string Text, char PswChar, int MaxLen)
		{
			return GetTextFromDlg(Text, PswChar, MaxLen, TextAlignment.MiddleCenter);
		}
		/// <summary>
		/// The text dialog is shared and created on first need. OK returns its result, and any
		/// other result returns Text unchanged.
		/// </summary>
		public static string GetTextFromDlg(string Text, char PswChar, int MaxLen, TextAlignment pos)
		{
			if( GlobalFunctions.TextDlg==null )
				GlobalFunctions.TextDlg = new SetTextDlg();
			SetTextDlg TextDlg = GlobalFunctions.TextDlg;
			TextDlg.DlgPos = pos;
			TextDlg.MaxLen = MaxLen;
			TextDlg.PasswordChar = PswChar;
			TextDlg.First = true;
			TextDlg.Result = Text;
			if( TextDlg.ShowDialog()==DialogResult.OK )
				Text = TextDlg.Result;
			return Text;
		}
		
		/// <summary>
		/// A string tag gets Text as it is. A numeric tag gets the parsed number only inside
		/// Minimum to Maximum; out of range, the tag's current value is reloaded through
		/// UpdateBinding with CanUpdate forced on. With range 0 to 100, typing 150 writes nothing
		/// and shows the tag value again, and text that is not a number writes nothing.
		/// </summary>
		public override void WriteTag()
		{
			if( _TagBinding.TagBinding!="" )
			{
				if( _TagBinding.TagType == GlobalFunctions.TagTypes.String )
					GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, Text);
				else
				{
					if( GlobalFunctions.IsNumber(Text) )
					{
                        double a = double.Parse(Text);
						if( (a>=m_Min) &&(a<=m_Max) )
						{
							GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, a);
						}
						else
						{
							int TagIdx = GlobalFunctions.GetTagIndex(_TagBinding.TagBinding);
							CanUpdate = true;
							UpdateBinding(DataStore.GlobalFunctions.Tags[TagIdx].ValueDouble);
						}
					}
				}
			}
		}

		public override void InitStringList ()
		{
			base.InitStringList ();
			// Combo boxes and NumericUpDown controls add nothing here, while a plain box adds its
			// current Text.
			if( _IsComboBox || _IsNumericUpDown )
				return;
			m_StringList.Add(Text);
		}

		public override void UpdateStrings (System.Collections.Generic.List<string> StrLst)
		{
			// StrLst must have at least one entry; the first entry becomes Text.
			Text = StrLst[0];
			base.UpdateStrings (StrLst);
		}

		public override void InitialControl()
		{
			_WriteDesignTimeValue();
		}

		public override void UpdateBinding (object value)
		{
			// With CanUpdate set, a string tag's value is shown as it is. A numeric value must be
			// a boxed double; it is clamped and formatted, so 123.45 with Maximum 100 and Decimal
			// 1 shows "100.0". Without CanUpdate, the value is only compared with the display for
			// CheckStartWait.
			if( CanUpdate )
			{
				if( _TagBinding.TagType == GlobalFunctions.TagTypes.String )
					Text = value.ToString();
				else
				{
					dbV = (double)value;
					if( dbV > m_Max )
						dbV = m_Max;
					else if( dbV < m_Min )
						dbV = m_Min;
					Text = GlobalFunctions.GetTagValue(_TagBinding.TagType, Decimal, dbV, Rounding);
				}
			}
			else
			{
				if( _TagBinding.TagType == GlobalFunctions.TagTypes.Analog )
					CheckStartWait(Text == GlobalFunctions.GetTagValue(_TagBinding.TagType, Decimal, value, Rounding));
				else
					CheckStartWait(Text == value.ToString());
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// The setter also runs while properties are not yet inited, so a first assignment
				// of identical text is still formatted and mirrored. Analog text goes through
				// GetTrendValue, so "3.14159" with Decimal 2 and rounding becomes "3.14", while
				// text that is not a number passes unchanged.
				if( (base.Text != value) || (!m_PropInited) )
				{
					if( _TagBinding.TagType == GlobalFunctions.TagTypes.Analog && this as ComboBox==null )
						base.Text = GlobalFunctions.GetTrendValue(value, Decimal, Rounding, false);
					else
						base.Text = value;
					TextBox1.Text = base.Text;
					if( this as ComboBox != null )
						return;
					// UserClick is cleared before WriteTag because an out-of-range write reloads
					// the tag through UpdateBinding, which sets Text again; clearing it first
					// keeps that second pass from writing.
					if( UserClick )
					{
						UserClick = false;
						WriteTag();
					}
					if( _IsTextBox )
						OnChange_Base();
				}
			}
		}

		/// <summary>
		/// <see cref="Control.OnPaint"/> 的重写.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			ShowText(pe.Graphics, Text);
			// The frame rectangle is one pixel short on each axis because Draw3DFrame draws on its
			// right and bottom edges.
			GlobalFunctions.Draw3DFrame(pe.Graphics, new Rectangle(0, 0, Width - 1, Height - 1));
			base.OnPaint(pe);
		}

		public override void Draw(Graphics gx)
		{
			ShowText(gx, Text);
			GlobalFunctions.Draw3DFrame(gx, new Rectangle(CtrlPos.X, CtrlPos.Y, Width - 1, Height - 1));
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Placing the box on a form triggers PropertiesInited, which sizes it and positions
			// the editor.
			if( ParentFm!=null || (Parent!=null && Parent is Form) )
				PropertiesInited();
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Height always follows the editor plus a 4-pixel frame, so a resize can change only
			// the width.
			Height = TextBox1.Height + 4;
			TextBox1.Width = Width - 4;
			base.OnResize(e);
		}

		public override void PropertiesInited()
		{
			base.PropertiesInited();
			BackBr = GlobalFunctions.GetBrush(BackColor);
			ForeBr = GlobalFunctions.GetBrush(ForeColor);
			Graphics g = CreateGraphics();
			int Hi = (int)g.MeasureString("123", Font).Height + 4;
			Height = Hi;
			g.Dispose();
			UpdatePosition();
			if( Parent!=null && Parent is Form )
				SetParent(Parent.Controls);
		}

		public override void UpdatePosition()
		{
			// The editor lives in the parent's coordinates, hence Left and Top plus the 2-pixel
			// frame.
			TextBox1.Location = new Point(Left + 2, Top + 2);
			int TmpX = CtrlPos.X;
			int TmpY = CtrlPos.Y;
			if( !IsAlpha )
				ClientRect = new Rectangle(2, 2, Width - 4, Height - 4);
			else
				ClientRect = new Rectangle(TmpX + 2, TmpY + 2, Width - 4, Height - 4);
		}
		/// <summary>
		/// 是否允许输入,用于密码控制.
		/// </summary>
		/// <param name="Flg"></param>
		public void SetEnable(bool Flg)
		{
			// Disabling hides the editor and paints a silver background; enabling restores
			// BackColor.
			Enable = Flg;
			TextBox1.Visible = Flg;
			if( Flg )
				BackBr = GlobalFunctions.GetBrush(BackColor);
			else
				BackBr = GlobalFunctions.GetBrush(Color.Silver);
		}

		private void ShowText(Graphics g, string text)
		{
			// With a password character set, each character is replaced, so "abc" draws as "***".
			if( PasswordChar != '\0' )
			{
				int Len = text.Length;
				text = "";
				for(int i=0;i<Len;i++)
					text += PasswordChar.ToString();
			}
			BackBr = GlobalFunctions.GetBrush(BackColor);
			if( Focused || GlobalFunctions.FocusedControl==this )
				ForeBr = GlobalFunctions.GetBrush(Color.White);
			else
				ForeBr = GlobalFunctions.GetBrush(ForeColor);
			int Wi = (int)g.MeasureString(text, Font).Width;
			if( TextAlignRight )
			{
				// Right-aligned italic text is widened by half an average character width: a width
				// of 60 over 6 characters adds 5.
				if( Font.Style == FontStyle.Italic && text.Length > 0 )
					Wi += Wi/text.Length / 2;
			}
			g.FillRectangle(BackBr, ClientRect);
			// A focused box paints a blue block behind the text, as wide as the text but no wider
			// than ClientRect, and draws the text in white.
			if( Focused || GlobalFunctions.FocusedControl==this )
			{
				Rectangle WRc;
				if( TextAlignRight )
					WRc = new Rectangle(ClientRect.Right - Wi, ClientRect.Top, Wi, ClientRect.Height);
				else
					WRc = new Rectangle(ClientRect.Left, ClientRect.Top, Wi, ClientRect.Height);
				if( WRc.Width > ClientRect.Width )
					WRc = ClientRect;
				g.FillRectangle(GlobalFunctions.GetBrush(Color.Blue), WRc);
			}
			// A Transparent ForeColor skips drawing the text, though the background and highlight
			// are still painted.
			if( ForeColor!=Color.Transparent )
			{
				if( TextAlignRight )
				{
					// Right-aligned text that fits is drawn starting at Right - Wi; text wider
					// than the area is drawn into ClientRect from its left edge.
					if( Wi <= ClientRect.Width )
						g.DrawString(text, Font, ForeBr, ClientRect.Right - Wi, ClientRect.Top, sf);
					else
						g.DrawString(text, Font, ForeBr, ClientRect, sf);
				}
				else
				{
					g.DrawString(text, Font, ForeBr, ClientRect, sf);
				}
			}
		}

		public override void SetFocus()
		{
			if( !(Parent is ScreenFm) && ParentFm==null )
				return;
			ShowFocus();
		}
		/// <summary>
		/// 使其获得焦点,用于软键盘输入或在TextBox上面绘制输入的数值.
		/// </summary>
		internal void ShowFocus()
		{
			// Replaces the global FocusedControl, and the previous box hides its editor and
			// repaints unfocused. If the editor is on the form and visible, it takes real focus
			// with all text selected; otherwise the box redraws itself directly in the focused
			// colors.
			TextBox OldFocused = GlobalFunctions.FocusedControl;
			GlobalFunctions.FocusedControl = this;
			if( OldFocused!=null && OldFocused!=this )
			{
				OldFocused.LostFocus();
				OldFocused.Refresh();
			}
			if( !SoftKeyboardEnable )
				TextBox1.Visible = true;
			if( ParentFm!=null && ParentFm.Controls.Contains(TextBox1) && TextBox1.Visible )
			{
				TextBox1.Focus();
				TextBox1.SelectAll();
			}
			else
			{
				m_DirectDraw = true;
				Refresh();
				m_DirectDraw = false;
			}
		}
		/// <summary>
		/// <see cref="Control.OnGotFocus"/> 的重写.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			if( Parent as Form == null )
				SetFocus();
		}
		/// <summary>
		/// 当控件丢失焦点时执行这里.
		/// </summary>
		public override void LostFocus()
		{
			if( !UsedByDialog )
				TextBox1.Visible = false;
		}
		void TextBox1_LostFocus(object sender, EventArgs e)
		{
			// Focus loss while the parent form is inactive neither commits nor hides. Otherwise, a
			// changed editor text is committed without refocusing.
			if( ParentFm!=null && !ParentFm.Active )
				return;
			if( Text != TextBox1.Text )
			{
				EnterData(TextBox1.Text, false);
			}
			if( !UsedByDialog )
				TextBox1.Visible = false;
		}

		/// <summary>
		/// <see cref="Control.OnLostFocus"/> 的重写.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			Refresh();
		}

		void TextBox1_MouseDown(object sender, EventArgs e)
		{
			// Enable is held false while this handler runs and is restored on each of its three
			// exits.
			Enable = false;
			ShowFocus();
			UserClick = true;
			if( !CheckSecurity() )
			{
				Enable = true;
				return;
			}
			ComboBox CB = (this as ComboBox);
			NumericUpDown NB = (this as NumericUpDown);
			if( CB != null )
			{
				CB.m_Btn_ButtonClicked(null);
				Enable = true;
				return;
			}
			if( SoftKeyboardEnable )
			{
				// String tags and unbound plain boxes open the text dialog, limited to
				// MaxStringLen characters. Everything else opens the numeric dialog, limited to
				// Minimum through Maximum, and GlobalFunctions.NumDlg must already exist.
				if( _TagBinding.TagType == GlobalFunctions.TagTypes.String || (NB==null && _TagBinding.TagType == GlobalFunctions.TagTypes.None) )
				{
					Text = GetTextFromDlg(Text, PasswordChar, MaxStringLen, m_KeyboardAlign);
				}
				else
				{
					NumericDlg NumDlg = GlobalFunctions.NumDlg;
					NumDlg.DlgPos = m_KeyboardAlign;
					NumDlg.First = true;
					NumDlg.Result = Text;
					NumDlg.PasswordChar = PasswordChar;
					NumDlg.SetValueRange(Minimum, Maximum);
					if( NumDlg.ShowDialog() == DialogResult.OK )
					{
						// OK on a NumericUpDown sets and writes Value. On a plain box it sets
						// Text, which writes the tag because UserClick was set at the start of
						// this handler.
						if( NB!=null )
						{
							EnterData(NB, NumDlg.Result);
						}
						else
							Text = NumDlg.Result;
					}
				}
			}
			if( TextBox1.Focused )
				ShowFocus();
			if( Text != TextBox1.Text )
				DelayUpdate();
			Enable = true;
		}
	}
}
