using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MoveFlashElementLib;
using System.Runtime.CompilerServices;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for ScrollBar.
	/// </summary>
	public class ScrollBar : AlphaControl
	{
		private MyButton UpBtn;
		private MyButton DownBtn;
		private MyButton PosBtn;
		private System.Windows.Forms.Timer timer1;

		#region 委托与事件
		public delegate void ScrolledDelegate(int TopIdx);
		private ScrolledDelegate bd = null;
		/// <summary>
		/// Handlers get the top index after clamping. Add and remove lock on the instance, so
		/// concurrent subscribers keep one consistent delegate.
		/// </summary>
		public event ScrolledDelegate OnScrolled
		{
			[ MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				bd  = (ScrolledDelegate)Delegate.Combine(bd, value);
			}
			[ MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				bd = (ScrolledDelegate)Delegate.Remove(bd, value);
			}
		}
		#endregion

		#region 全局变量
		private Point MouseDown;
		private Point TmpPt;
		private bool md_found = false;
		private int Temp = 0;

		private int m_ButtonHeight = 21;		//箭头尺寸
		private int m_PageCnt = 10;				//每页包含的项数，用于决定滚动杆尺寸
		private int m_Total = 10;				//总记录数
		private int m_TopIdx = 0;				//表头指针
		private int TopTmp = 0;
		private int m_ItemCount = 20;
		private int m_ItemHeight = 1;
		#endregion

		System.Drawing.SolidBrush br;
		public System.Drawing.Rectangle m_ClipRect;
		private System.Drawing.Rectangle rcMiddle;
	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ScrollBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			UpBtn = new MyButton(false, true, true);
			UpBtn.IsUpBtn = true;
			DownBtn = new MyButton(false, true, true);
			DownBtn.IsDnBtn = true;
			PosBtn = new MyButton(false, false, false);
			this.Controls.Add(UpBtn);
			this.Controls.Add(DownBtn);
			this.Controls.Add(PosBtn);
			UpBtn.Click += new EventHandler(UpBtn_Click);
			DownBtn.Click += new EventHandler(DownBtn_Click);
			PosBtn.OnDrag+=new MyButton.DragDelegate(PosBtn_OnDrag);

			timer1 = new Timer();
			timer1.Interval = 100;
			timer1.Tick += new EventHandler(timer1_Tick);
			timer1.Enabled = false;
		}
		public void SetAlpha(bool flg)
		{
			this.IsAlpha = flg;
			UpBtn.IsAlpha = flg;
			DownBtn.IsAlpha = flg;
			PosBtn.IsAlpha  = flg;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// While the track is held, each 100 ms tick moves one page toward the press point. A
			// press above the thumb pages up, one below pages down. CtrlPos is removed to match
			// PosBtn's client position.
			if(MouseDown.Y - CtrlPos.Y < PosBtn.Top)
                TopIdx -= m_PageCnt;
            else if (MouseDown.Y - CtrlPos.Y > PosBtn.Bottom)
                TopIdx += m_PageCnt;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			md_found = false;
			// Alpha mode reads the cursor from the screen and shifts TmpPt by CtrlPos, so it can
			// be tested against each button's CtrlRect.
			if(IsAlpha)
			{
				MouseDown = this.PointToClient(Control.MousePosition);
				TmpPt = new Point(MouseDown.X + CtrlPos.X, MouseDown.Y + CtrlPos.Y);
			}
			else
			{
				MouseDown = new Point(e.X,e.Y);
				TmpPt = MouseDown;
			}
			// A press on any child button leaves the paging timer off, because the buttons handle
			// their own clicks and drags.
			for(int i = 0; i < this.Controls.Count; i ++)
			{
				MyButton h = this.Controls[i] as MyButton;
				if(h != null)
				{
					if(h.CtrlRect.Contains(TmpPt))
					{
						md_found = true;
					}
				}
			}
			MouseDown = TmpPt;
            if (!md_found) timer1.Enabled = true;
			base.OnMouseDown (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			timer1.Enabled = false;
			base.OnMouseUp (e);
		}

		private void DownBtn_Click(object sender, EventArgs e)
		{
			TopIdx += 1;
		}

		private void UpBtn_Click(object sender, EventArgs e)
		{
			TopIdx -= 1;
		}
		private void PosBtn_OnDrag(int x,int y)
		{
			// The drag offset moves the thumb top, clamped between the two arrow buttons.
			Temp = PosBtn.Top + y;
			if(Temp < UpBtn.Bottom) Temp = UpBtn.Bottom;
			else if(Temp + PosBtn.Height > DownBtn.Top)
				Temp = DownBtn.Top - PosBtn.Height;
			// Converts the thumb top back to an index. At 2 px or more per item it is plain
			// division: offset 45 at 3 px per item gives 15. Otherwise it is scaled across the
			// track plus one, so any move off the top leaves index 0. The TopIdx setter clamps the
			// result.
			if(m_ItemHeight > 1)
				TopIdx = (Temp - UpBtn.Bottom) / m_ItemHeight;
			else
			{
				if(Temp == UpBtn.Bottom) TopIdx = 0;
				else 
					TopIdx = m_ItemCount * (Temp - UpBtn.Bottom) / rcMiddle.Height + 1;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			br = GlobalFunctions.GetBrush(Color.WhiteSmoke);
			pe.Graphics.FillRectangle(br, this.rcMiddle);
			base.OnPaint (pe);
		}

		public override void Draw(Graphics gx)
		{
			br = GlobalFunctions.GetBrush(Color.WhiteSmoke);
			gx.FillRectangle(br, rcMiddle);
			UpBtn.Draw(gx);
			DownBtn.Draw(gx);
			PosBtn.Draw(gx);
		}
		public int ButtonHeight
		{
			get {return m_ButtonHeight;}
			set {m_ButtonHeight = value;OnResize(null);}
		}
		protected override void OnResize(EventArgs e)
		{
			if(this.ClientRectangle.Width != 0 && this.ClientRectangle.Height != 0)
			{
				UpBtn.Size = new Size(this.ClientRectangle.Width, ButtonHeight);
				UpBtn.Location = new Point(0,0);
				DownBtn.Size = new Size(this.ClientRectangle.Width, ButtonHeight);
				DownBtn.Location = new Point(0, this.ClientRectangle.Bottom - ButtonHeight);
				// rcMiddle is the track between the arrows. In alpha mode it is offset by
				// CtrlRect, otherwise it starts at the client origin.
				if(this.IsAlpha)
					rcMiddle = new Rectangle(this.CtrlRect.Left, this.CtrlRect.Top + UpBtn.Height,
						this.CtrlRect.Width, this.Height - UpBtn.Height - DownBtn.Height);
				else
					rcMiddle = new Rectangle(0, UpBtn.Height, this.CtrlRect.Width, 
						this.Height - UpBtn.Height - DownBtn.Height);
				UpdatePosBtn();
			}
			base.OnResize(e);
		}

		public int PageCnt
		{
			get{return m_PageCnt;}
			set
			{
				if(m_PageCnt != value)
				{
					m_PageCnt = value; UpdatePosBtn();
				}
			}
		}
		/// <summary>
		/// Recomputes pixels per item (at least 1), then the thumb's size and place. Runs after any
		/// change to count, page, index or size.
		/// </summary>
		private void UpdatePosBtn()
		{
			if(m_ItemCount > 0)
			{
				m_ItemHeight = rcMiddle.Height / m_ItemCount;
				if(m_ItemHeight < 1) m_ItemHeight = 1;
			}
			if(m_ItemCount <= m_PageCnt)
			{
				if(IsAlpha)
					this.Visible = false;
				else
					this.Hide();
			}
			else
			{
				if(IsAlpha)
					this.Visible = true;
				else
					this.Show();
				// Thumb height is the page's share of the track: a 200 px track with 10 per page
				// and 40 items gives 50 px.
				PosBtn.Size = new Size(Width,rcMiddle.Height * m_PageCnt / m_ItemCount);
				// On the last page the thumb is pinned to the down button, so integer rounding
				// leaves no gap.
				if(m_TopIdx >= m_ItemCount - m_PageCnt)
					PosBtn.Location = new Point(0, DownBtn.Top - PosBtn.Height);
				else
				{
					if(m_ItemHeight > 1)
						PosBtn.Location = new Point(0, UpBtn.Bottom + m_TopIdx * m_ItemHeight);
					else
						PosBtn.Location = new Point(0, UpBtn.Bottom + rcMiddle.Height * m_TopIdx / m_ItemCount);

				}
			}
		}

		public int TopIdx
		{
			get{return m_TopIdx;}
			set
			{
				// Clamped to 0..ItemCount-PageCnt. OnScrolled fires only when the stored index
				// changes.
				if(value > m_ItemCount - m_PageCnt)
					TopTmp = m_ItemCount - m_PageCnt;
				else TopTmp = value;
				if(TopTmp < 0) TopTmp = 0;
				if(m_TopIdx != TopTmp)
				{m_TopIdx = TopTmp;UpdatePosBtn();if(bd != null) bd(m_TopIdx);}
			}
		}
		public int ItemCount
		{
			get{return m_ItemCount;}
			set{if(m_ItemCount != value) {m_ItemCount = value; UpdatePosBtn();}}
		}

		public int ItemHeight
		{
			get{return m_ItemHeight;}
			set{if(m_ItemHeight != value) {m_ItemHeight = value; UpdatePosBtn();}}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
				bd = null;
				if(this.UpBtn != null)
				{
					this.UpBtn.Click -= new EventHandler(UpBtn_Click);
					this.UpBtn.Dispose();
					this.UpBtn = null;
				}
				if(this.DownBtn != null)
				{
					this.DownBtn.Click -= new EventHandler(DownBtn_Click);
					this.DownBtn.Dispose();
					this.DownBtn = null;
				}
				if(this.PosBtn != null)
				{
					this.PosBtn.OnDrag -= new MyButton.DragDelegate(PosBtn_OnDrag);
					this.PosBtn.Dispose();
					this.PosBtn = null;
				}
				if(this.timer1 != null)
				{
					this.timer1.Dispose();
					this.timer1 = null;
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
}
