/*
 * A text box that holds a clamped double Value, displays it through GetTrendValue, and draws two
 * child step buttons onto its own surface. Each click moves Value by Increment, with acceleration
 * on PR20 through GetInc, and raises ValueChanged with the value cut to int. Tag writes are gated:
 * MouseDown on a button clears CanWrite and MouseUp sets it. A click handler that finds the gate
 * set clears it and calls WriteTag, so at most one write follows each release. Incoming tag values
 * pass through UpdateBinding, which applies them only while CanUpdate is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib
{
	/// <summary>
	/// NumericUpDown ActiveX control class.
	/// </summary>
	public class NumericUpDown : TextBox
	{
		public delegate void ValueChangedDelegate(int value);
		public event ValueChangedDelegate ValueChanged;
		/// <summary>
		/// Shared by every instance: it counts steps since the last button release and drives
		/// GetInc.
		/// </summary>
		private static int TestCnt = 0;
		private static double TestInc = 0;
		private bool CanWrite = false; //是否允许更新,用于避免设置角度值时发生Tag更新

		private double m_Value = 0, m_Inc = 1;
		private MyButton1 m_BtnUp, m_BtnDn;

		/// <summary>
		/// 构造函数.
		/// </summary>
		public NumericUpDown()
		{
			InitializeComponent();
			_IsTextBox = false;
			_IsNumericUpDown = true;
			m_BtnUp = new MyButton1();
			m_BtnUp.Timing.AutoRepeat = true;
			m_BtnUp.Timing.Interval = 100;
			m_BtnUp.ShowSelect = false;
			m_BtnUp.IsUpBtn = true;
			m_BtnUp.BackColor = SystemColors.Control;
			m_BtnDn = new MyButton1();
			m_BtnDn.Timing.AutoRepeat = true;
			m_BtnDn.Timing.Interval = 100;
			m_BtnDn.ShowSelect = false;
			m_BtnDn.IsDnBtn = true;
			m_BtnDn.BackColor = SystemColors.Control;
			Controls.Add(m_BtnUp);
			Controls.Add(m_BtnDn);

			m_BtnUp.ButtonClicked += m_BtnUp_ButtonClicked;
			m_BtnUp.MouseDown += m_Btn_MouseDown;
			m_BtnUp.MouseUp += m_Btn_MouseUp;
			m_BtnDn.ButtonClicked += m_BtnDn_ButtonClicked;
			m_BtnDn.MouseDown += m_Btn_MouseDown;
			m_BtnDn.MouseUp += m_Btn_MouseUp;
			
			Value = 0;
		}

		/// <summary>
		/// The null check covers a set made while the buttons don't exist, either before the
		/// constructor creates them or after Dispose nulls them.
		/// </summary>
		public override bool IsAlpha
		{
			set
			{
				base.IsAlpha = value;
				if( m_BtnUp!=null )
				{
					m_BtnUp.IsAlpha = value;
					m_BtnDn.IsAlpha = value;
				}
			}
			get{ return base.IsAlpha; }
		}


		/// <summary>
		/// A press starts a hold. It closes the write gate and blocks incoming tag values, so
		/// repeated clicks change only the display, and this box becomes the focused control.
		/// </summary>
		void m_Btn_MouseDown(object sender, MouseEventArgs e)
		{
			UpdateCnt = 0;
			CanUpdate = false;
			CanWrite = false;
			StartWait = false;
			ShowFocus();
		}

		/// <summary>
		/// Release reopens the write gate and resets the acceleration count that GetInc uses.
		/// </summary>
		void m_Btn_MouseUp(object sender, MouseEventArgs e)
		{
			UpdateCnt = 0;
			StartWait = true;
			CanWrite = true;
			TestCnt = 0;
		}

		/// <summary>
		/// The step grows with the number of calls since the last MouseUp: calls 1 to 19 return
		/// Inc, calls 20 to 39 return Inc * 11, and later calls return Inc * 111. With Inc 0.5, the
		/// 25th call steps by 5.5.
		/// </summary>
		double GetInc(double Inc)
		{
			TestCnt ++;
			if( TestCnt < 20 )
				return Inc;
			if( TestCnt < 40 )
				return Inc * 11;
			return Inc * 111;
		}

		/// <summary>
		/// Stepping down on PR20 uses the accelerating step. The bound tag is written only if a
		/// release has opened the gate, and Focus is called whether or not the security check
		/// passed.
		/// </summary>
		void m_BtnDn_ButtonClicked(Control sender)
		{
			UserClick = true;
			if( CheckSecurity() )
			{
				if( DataStore.GlobalFunctions.IsPR20 )
					Value -= GetInc(Increment);
				else
					Value -= this.Increment;
				if( ( Value >= Minimum )
				    &&( Value < TestInc )
				    &&( (Value+10E-18)>= TestInc ) )
					Value += 10E-18;
				if( CanWrite )
				{
					CanWrite = false;
					WriteTag();
				}
			}
			Focus();
		}

		void m_BtnUp_ButtonClicked(Control sender)
		{
			UserClick = true;
			if( CheckSecurity() )
			{
				if( DataStore.GlobalFunctions.IsPR20 )
					Value += GetInc(Increment);
				else
					Value += this.Increment;
				if( CanWrite )
				{
					CanWrite = false;
					WriteTag();
				}
			}
			Focus();
		}

		public override void AuthorizationChanged ()
		{
			m_BtnUp.SecurityLevel = SecurityLevel;
			m_BtnDn.SecurityLevel = SecurityLevel;
			base.AuthorizationChanged ();
		}

		public override void InitialControl()
		{
			_WriteDesignTimeValue();
		}

		public override void UpdateBinding(object value)
		{
			// While CanUpdate is set, the tag value is applied through fValue and so clamped;
			// otherwise it is only compared with Value for CheckStartWait. A pending change raises
			// OnChange_Base once and clears m_bChanged.
			if( CanUpdate )
				fValue = (double)value;
			else
				CheckStartWait(Value == (double) value);
			if( m_bChanged )
			{
				m_bChanged = false;
				OnChange_Base();
			}
		}

		/// <summary>
		/// 设置或获取浮点值.
		/// </summary>
		public double fValue
		{
			get{ return Value; }
			set{
				if( value >= Maximum )
					Value = Maximum;
				else if( value <= Minimum )
					Value = Minimum;
				else
					Value = value; }
		}

		/// <summary>
		/// 设置或获取小数点位数.
		/// </summary>
		public override int Decimal
		{
			get{ return base.Decimal; }
			set{
				base.Decimal = value;
				// Value = 0 refreshes Text with the new decimal count only when Value was not
				// already 0 after clamping, because the Value setter acts only on a change.
				Value = 0; }
		}

		public override void WriteTag()
		{
			// A bound control sends fValue through CallSysFunc and returns; only an unbound one
			// raises OnChange_Base for a pending change.
			if( _TagBinding.TagBinding!="" )
				GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, fValue);
			if( _TagBinding.TagBinding!="" )
				return;
			if( m_bChanged )
			{
				m_bChanged = false;
				OnChange_Base();
			}
		}

		/// <summary>
		/// 属性，设置或获取当前值.
		/// </summary>
		public double Value
		{
			get{ return m_Value; }
			// Clamps to Minimum and Maximum and does nothing if the result equals the current
			// value. UserClick is cleared before Text is set, so TextBox.Text does not write the
			// tag; writes come from the click handlers and EnterData. ValueChanged gets the value
			// cut toward zero, so 2.7 gives 2 and -2.7 gives -2.
			set{
				if( value > Maximum )
					value = Maximum;
				if( value < Minimum )
					value = Minimum;
				if( m_Value != value )
				{
					m_Value = value;
					if( UserClick )
					{
						UserClick = false;
					}
					m_bChanged = true;
					Text = GlobalFunctions.GetTrendValue(m_Value, Decimal, Rounding);
					ValueChangedDelegate handler = ValueChanged;
					if( handler != null )
						handler((int)m_Value);
				}
			}
		}
		/// <summary>
		/// <seealso cref="TextBox.Text"/> 的重写.
		/// </summary>
		public override string Text
		{
			get{
				return base.Text;
			}
			set{
				// Text that IsNumber rejects becomes "0", so the empty string and "Comm.Error"
				// that GetTrendValue returns for the sentinels both show as 0.
				if( !GlobalFunctions.IsNumber(value) )
					value = "0";
				if( base.Text != value )
					base.Text = value;
			}
		}

		/// <summary>
		/// 该属性决定了每次点击按钮时的值增量.
		/// </summary>
		public double Increment
		{
			get{ return m_Inc; }
			set{ m_Inc = value; }
		}
		/// <summary>
		/// <see cref="TextBox.OnPaint"/> 的重写.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}
		public override void Draw(Graphics gx)
		{
			base.Draw(gx);
			m_BtnUp.DrawInternal(gx);
			m_BtnDn.DrawInternal(gx);
		}
		/// <summary>
		/// 属性使用完毕后,使用此函数更新界面,因为变更了字体或大小可能导致重新布局.
		/// </summary>
		public override void PropertiesInited()
		{
			base.PropertiesInited();
			UpdatePosition();
		}

		/// <summary>
		/// The buttons are squares as tall as the client area and sit side by side at the right
		/// edge. With Width 100 and Height 24, not alpha, the buttons are 20x20 at x 58 and 78, the
		/// editor is 56 wide, and ClientRect becomes (2, 2, 58, 20).
		/// </summary>
		public override void UpdatePosition()
		{
			base.UpdatePosition ();
			m_BtnUp.Height = ClientRect.Height;
			m_BtnUp.Width = m_BtnUp.Height;
			m_BtnDn.Size = m_BtnUp.Size;
			TextBox1.Width = Width - m_BtnUp.Width - m_BtnDn.Width - 4;
			m_BtnUp.Location = new Point(ClientRectangle.Right - 2 - m_BtnUp.Width*2, ClientRectangle.Top + 2);
			m_BtnDn.Location = new Point(m_BtnUp.Right, m_BtnUp.Top);
			int TmpX = CtrlPos.X;
			int TmpY = CtrlPos.Y;
			if( !IsAlpha )
				ClientRect = new Rectangle(2, 2, m_BtnUp.Left, Height - 4);
			else
				ClientRect = new Rectangle(TmpX + 2, TmpY + 2, m_BtnUp.Left, Height - 4);
			Text = GlobalFunctions.GetTrendValue(m_Value, Decimal, Rounding);
			BtnsRect = new Rectangle(m_BtnUp.CtrlPos.X, m_BtnUp.CtrlPos.Y, CtrlRect.Right - m_BtnUp.CtrlPos.X, CtrlRect.Bottom - m_BtnUp.CtrlPos.Y);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		Rectangle BtnsRect;
		Point MouseDown;
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// ClientClicked is false when the press lands in the button area BtnsRect and true
			// anywhere else.
			ClientClicked = !BtnsRect.Contains(new Point(e.X, e.Y));
			base.OnMouseDown (e);
		}

		protected override void Dispose( bool disposing )
		{
			// The button handlers are detached, the buttons are disposed and nulled, and
			// ValueChanged subscribers are dropped.
			if( disposing && (components != null) )
			{
				components.Dispose();
				ValueChanged = null;
				if( m_BtnUp!=null )
				{
					m_BtnUp.ButtonClicked -= m_BtnUp_ButtonClicked;
					m_BtnUp.MouseDown -= m_Btn_MouseDown;
					m_BtnUp.MouseUp -= m_Btn_MouseUp;
					m_BtnUp.Dispose();
					m_BtnUp = null;
				}
				if( m_BtnDn!=null )
				{
					m_BtnDn.ButtonClicked -= m_BtnDn_ButtonClicked;
					m_BtnDn.MouseDown -= m_Btn_MouseDown;
					m_BtnDn.MouseUp -= m_Btn_MouseUp;
					m_BtnDn.Dispose();
					m_BtnDn = null;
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
		private IContainer components = null;
	}
}
