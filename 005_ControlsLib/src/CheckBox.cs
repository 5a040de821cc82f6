/*
 * Owner-drawn check box whose state can be tied to a tag through _TagBinding. Painting draws a
 * sunken box, a tick when checked, the caption and a focus selection, all inside rectangles that
 * OnResize computes; they stay empty until it runs. Without a binding, DoControl flips Checked
 * directly. With a binding, it only writes the flipped value to the tag, and the visible state
 * follows once UpdateBinding sets fValue. Setting Checked to a new value repaints and calls
 * OnChange_Base.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib
{
	public class CheckBox : BcGeneral
	{
		public delegate void CheckStateChangedDelegate(bool State);
		public event CheckStateChangedDelegate CheckStateChanged;

		private bool m_Checked = false;
		/// <summary>
		/// Fixed size of the drawn box, 15 by 14 pixels; OnResize centres it vertically and
		/// DrawCheck's tick fits inside its white interior.
		/// </summary>
		private Size szCheck = new Size(15, 14);
		StringFormat sf = null;
		SolidBrush BkBr = null;
		Rectangle rcCheck = Rectangle.Empty;
		Rectangle rcText = Rectangle.Empty;
		Rectangle rcSelect = Rectangle.Empty;
		SizeF szText;
		SolidBrush WBr = null;
		SolidBrush ForeBr = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CheckBox()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;
		}

		public override void InitStringList()
		{
			base.InitStringList();
			m_StringList.Add(this.Text);
		}

		public override void UpdateStrings(System.Collections.Generic.List<string> StrLst)
		{
			this.Text = StrLst[0];
			base.Invalidate();
		}

		public override void InitialControl()
		{
			_WriteDesignTimeValue();
		}

		public override void UpdateBinding(object value)
		{
			fValue = _TagBinding.GetBitValue((double)value);
		}

		/// <summary>
		/// Numeric form of Checked for the tag: setting 0 clears the box and any other value sets
		/// it; reading asks _TagBinding.SetBitValue to turn the bool back into a number.
		/// </summary>
		public double fValue
		{
			set
			{
				this.Checked = (value == 0) ? false : true;
			}
			get
			{
				return _TagBinding.SetBitValue(this.Checked);
			}
		}

		public bool Checked
		{
			get
			{
				return m_Checked;
			}
			set
			{
				// Only a real change repaints and calls OnChange_Base, so assigning the current
				// value again does nothing.
				if (m_Checked!=value)
				{
					m_Checked=value;
					this.Refresh();
					OnChange_Base();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			CheckBoxPaint(pe.Graphics);
			base.OnPaint (pe);
		}

		public override void Draw(Graphics gx)
		{
			CheckBoxPaint(gx);
		}

		public void CheckBoxPaint(Graphics g)
		{
			Color Bk = this.BackColor;
			// A transparent back colour skips the fill so whatever lies behind shows through.
			if (Bk != Color.Transparent)
			{
				BkBr = GlobalFunctions.GetBrush(Bk);
				g.FillRectangle(BkBr, CtrlRect);
			}

			DrawCheck(g, rcCheck);
			DrawText(g);
			szText = g.MeasureString(this.Text, this.Font);
			// Selection frame sits 1 pixel inside the caption rectangle on every side;
			// DrawSelection receives Focused along with it.
			rcSelect = new Rectangle(rcText.Left + 1, rcText.Top + 1, rcText.Width - 2, rcText.Height - 2);
			GlobalFunctions.DrawSelection(g, rcSelect, this.BackColor, Focused);
		}

		protected override void OnResize(EventArgs e)
		{
			// Box is centred vertically: Height 30 with a 14-pixel box gives top (30 - 14) / 2 =
			// 8. Both rectangles are then shifted by Left and Top, so they are in the parent's
			// coordinates rather than the client area.
			rcCheck = new Rectangle(0, (Height - szCheck.Height) / 2, szCheck.Width, szCheck.Height);
			rcCheck.Offset(Left, Top);
			// Caption starts 5 pixels right of the box and takes the rest of the width: Width 100
			// leaves 100 - 15 - 5 = 80.
			rcText = new Rectangle(rcCheck.Right + 5, Top, Width - rcCheck.Width - 5, Height);

			base.OnResize (e);
		}

		public override void DoControl()
		{
			// An unbound box simply toggles itself through the setter, which repaints.
			if (_TagBinding.TagBinding == "")	this.Checked = !this.Checked;
			else
			{
				// Bound: m_Checked is flipped only so that fValue yields the new value during
				// WriteTag, then flipped back. This bypasses the Checked setter, so there is no
				// repaint or change call, and the shown state is left to UpdateBinding.
				m_Checked = !m_Checked;
				// The tag is written only for a user click, and the flag is cleared so one click
				// writes once.
				if (this.UserClick)
				{
					this.UserClick=false;
					WriteTag();
				}
				m_Checked = !m_Checked;
			}
			this.Focus();
			base.DoControl();
		}

		public override void WriteTag()
		{
			if (_TagBinding.TagBinding != "") GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, fValue);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// Repaint so the selection drawn from Focused reflects the lost focus.
			Refresh();
			base.OnLostFocus (e);
		}

		#region Draw private functions

		private void DrawCheck(Graphics g, Rectangle rcChk)
		{
			//box's border
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1), rcChk.Left, rcChk.Top, rcChk.Right - 1, rcChk.Top);
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDark, 1), rcChk.Left, rcChk.Top, rcChk.Left, rcChk.Bottom - 1);
			g.DrawLine(GlobalFunctions.GetPen(Color.White, 1), rcChk.Right - 1, rcChk.Top, rcChk.Right - 1, rcChk.Bottom - 1);
			g.DrawLine(GlobalFunctions.GetPen(Color.White, 1), rcChk.Left, rcChk.Bottom - 1, rcChk.Right - 1, rcChk.Bottom - 1);
			// Inner ring is darker top-left and lighter bottom-right inside an outer ring of the
			// same pattern, giving a sunken look; the white fill then covers the interior 2 pixels
			// in.
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1), rcChk.Left + 1, rcChk.Top + 1, rcChk.Right - 2, rcChk.Top + 1);
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlDarkDark, 1), rcChk.Left + 1, rcChk.Top + 1, rcChk.Left + 1, rcChk.Bottom - 2);
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlLight, 1), rcChk.Right - 2, rcChk.Top + 1, rcChk.Right - 2, rcChk.Bottom - 2);
			g.DrawLine(GlobalFunctions.GetPen(SystemColors.ControlLight, 1), rcChk.Left + 1, rcChk.Bottom - 2, rcChk.Right - 2, rcChk.Bottom - 2);
			if (WBr == null) WBr = GlobalFunctions.GetBrush(Color.White);
			g.FillRectangle(WBr, new Rectangle(rcChk.Left + 2, rcChk.Top + 2, rcChk.Width - 4, rcChk.Height - 4));

			if (!Checked) return;

			//the check
			int nBeginX = rcChk.Left + 3;
			// Tick: 9 one-pixel columns, each 3 pixels tall, starting 3 pixels in. Column tops
			// step down from +5 to +8 over the first four columns, then rise one per column back
			// to +3 by the ninth.
			int nBeginY = rcChk.Top + 5;
			int nEndY = nBeginY + 2;
			Pen BlackPen = GlobalFunctions.GetPen(Color.Black, 1);
			for (int i = 0; i < 9; i++)
			{
				g.DrawLine(BlackPen, nBeginX, nBeginY, nBeginX, nEndY);
				nBeginX++;
				if (i < 3)
				{
					nBeginY++;
					nEndY++;
				}
				else
				{
					nBeginY--;
					nEndY--;
				}
			}
		}

		private void DrawText(Graphics g)
		{
			// No caption is drawn when ForeColor is transparent.
			if (this.ForeColor != Color.Transparent)
			{
				ForeBr = GlobalFunctions.GetBrush(this.ForeColor);
				DrawLayoutText(g, TextAlignment.MiddleCenter, rcText);
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
					CheckStateChanged = null;
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
