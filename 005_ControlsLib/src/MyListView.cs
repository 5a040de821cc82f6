using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace ControlsLib
{
	/// <summary>
	/// MyListView的作用，过去已建立的功能
	/// 
	/// 实在不加HScrollBar，原本的HscrllBar通过API显示及隐藏
	/// 实现发生远程时Select到警报的最后一笔那一行
	/// 显示警报的上一页与下一页
	/// DrawPageEvent通知，用OwnerDraw重画
	/// 
	/// OnMouseDown只在ButtonBase里执行，Control里不执行
	/// </summary>
	public class MyListView : Control 
	{

		#region Declaration

		/// <summary>
		/// Holds at most one page of rows. The rows are reused and refilled through OnDrawItem as
		/// TopIdx moves over VirtualListSize entries.
		/// </summary>
		private MyCustomListView listview1=null;		
		private VScrollBar Vsb=null;		
		private int _selectedIdx=-1;
		public List<DataStore.TAlmList> AlmList=null;
		public DataStore.TReportLst[] RptList=null;
		public bool TmpCol=false;		
		int _listsize=0;
		int _topidx=0;
		int _btmidx=0;
		public bool LatestOnBtm=true;
		
		public int ScrollPos=0;
		public int ScrollCnt=0;
		public int ColumnWd=0;
		bool FW=true;

		#endregion

		#region Constructor

		public MyListView()
		{
			InitializeComponent();
			listview1 = new MyCustomListView();
			listview1.View = View.Details;
			listview1.FullRowSelect=true;
			listview1.MouseDown+=new EventHandler(listview1_MouseDown);
			// The native scroll bar is disabled and Vsb stands in for it.
			MyListViewAPI.DisableScrollBar(listview1);

			Vsb = new VScrollBar();
			// Vsb.Value is 1-based. Vsb_ValueChanged subtracts 1 to get TopIdx, and
			// UpdateScrollBar adds it back.
			Vsb.Minimum = 1;
			Vsb.SmallChange =1;
		
			this.Controls.Add(listview1);
			this.Controls.Add(Vsb);

			listview1.SelectedIndexChanged+=new EventHandler(listview1_SelectedIndexChanged);
			Vsb.ValueChanged+=new EventHandler(Vsb_ValueChanged);

			Vsb.BringToFront();
			Vsb.Visible=false;
		}

		private void listview1_MouseDown(object sender, System.EventArgs e)
		{

			// Raises this control's MouseDown with null arguments, so handlers must not read e.
			OnMouseDown(null);
		}

		private void listview1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(listview1.SelectedIndices.Count>0)
				SelectedIdx = GetIndex(TopIdx+listview1.SelectedIndices[0]);
		}

		public int SelectedIdx
		{
			get{return _selectedIdx;}
			set
			{
				_selectedIdx = value;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				listview1.Font = value;
			}
		}

		public ListView.ColumnHeaderCollection Columns
		{
			get{return listview1.Columns;}
		}

		public int CountPerPage
		{
			get
			{
				int i = MyListViewAPI.GetCountPerPage(listview1);
				return i;
			}
		}

		public int ItemCount
		{
			get{return listview1.Items.Count;}
			set
			{
				int v = value;
				// With 100 entries and 12 rows per page, only 12 rows are ever created.
				if(v > CountPerPage)
					v = CountPerPage;
				AdjustItems(v);
			}
		}

		private void AdjustItems(int Cnt)
		{
			// Grows by appending blank rows and shrinks from the front. A count of zero or less
			// ends with no rows.
			while(true)
			{
				if(listview1.Items.Count < Cnt)
					listview1.Items.Add(AddAlm());
				else if(listview1.Items.Count > 0 && listview1.Items.Count > Cnt)
					listview1.Items.RemoveAt(0);
				else
					break;
			}
		}

		private ListViewItem AddAlm()
		{
			ListViewItem item = new ListViewItem("");
			// Column 0 uses the item text, so subitems are added only for the remaining columns.
			for(int i = 1; i < this.listview1.Columns.Count; i++)
			{
				ListViewItem.ListViewSubItem sub = new ListViewItem.ListViewSubItem();
				sub.Text = "";
				item.SubItems.Add(sub);
			}
			return item;
		}

		public int VirtualListSize
		{
			get{return _listsize;}
			set
			{
				// Negative sizes are ignored and the previous state is kept.
				if (value < 0)
					return;

				_listsize = value;
				ItemCount = _listsize;

				// The highest scroll Value is Maximum - LargeChange + 1. With 100 entries and 12
				// per page, Value reaches 89, so TopIdx reaches 88 and the last row shows entry
				// 99.
				if(_listsize > CountPerPage)
					Vsb.Maximum = _listsize;
				else
					Vsb.Maximum = Vsb.Minimum;
				Vsb.LargeChange = CountPerPage;
				
				bool vscroll = _listsize>CountPerPage;

				// Vsb overlaps the list's right 20 pixels. A 20-pixel spare column is added while
				// the bar shows and removed when it hides. TmpCol flips even when IsPR20 skips the
				// column, so adds and removes stay paired.
				if(GetLastColumnRight() > this.ClientSize.Width-20)
				{
					if(vscroll)
					{
						if(!this.TmpCol)
						{
							ColumnHeader temp = new ColumnHeader();
							temp.Width = 20;
							if(!DataStore.GlobalFunctions.IsPR20)
								Columns.Add(temp);
							TmpCol = true;
						}
					}
					else
					{
						if(this.TmpCol)
						{
							if(!DataStore.GlobalFunctions.IsPR20)
								Columns.RemoveAt(Columns.Count-1);
							TmpCol = false;
						}
					}	
				}
				
				Vsb.Visible=vscroll;
				Vsb.Refresh();

				OnResize(null);
				// Refills the rows from the current scroll position after the size change.
				Vsb_ValueChanged(null,null);

			}
		}

		public int GetLastColumnRight()
		{
			int r = 0;
			for(int i = 0; i < this.Columns.Count; i++)
				r += this.Columns[i].Width;
			return r;
		}

		public int TopIdx
		{
			get{return _topidx;}
			set
			{
				_topidx = value;
				if(_topidx<0)
					_topidx=0;

				// Clipped to the last entry. With an empty list the bottom becomes -1 and
				// AdjustItems(0) removes every row.
				_btmidx=_topidx+ItemCount-1;

				if(_btmidx >= this.VirtualListSize )
					_btmidx=VirtualListSize-1;

				AdjustItems(_btmidx - _topidx + 1);

				UpdateItems();
				AdjustScrollBar();
			}
		}

		private void SendMessage(int msg, int value)
		{
				Microsoft.WindowsCE.Forms.Message m = Microsoft.WindowsCE.Forms.Message.Create(listview1.Handle, msg, new IntPtr(value), listview1.Handle);
				Microsoft.WindowsCE.Forms.MessageWindow.PostMessage(ref m);
		}

		private const int WM_VSCROLL = 0x115;
		private const int SB_TOP = 6;
		private const int SB_LEFT = 6;
		private const int SB_BOTTOM = 7;

		/// <summary>
		/// Posted, so the native list scrolls after the current message has been handled. It stays
		/// at its top unless the page ends on the last entry.
		/// </summary>
		private void AdjustScrollBar()
		{
			if(Vsb.Visible)
			{
				if(BtmIdx < this.VirtualListSize-1)
					SendMessage(WM_VSCROLL,SB_TOP);
				else
					SendMessage(WM_VSCROLL,SB_BOTTOM);
			}
		}

		public int BtmIdx
		{
			get{return _btmidx;}
			set
			{
				_btmidx = value;
				if(_btmidx >= this.VirtualListSize)
					_btmidx=VirtualListSize-1;
				// Keeps the current row count and ends the window at BtmIdx. Unlike TopIdx, it
				// neither resizes the rows nor scrolls the native list.
				_topidx=_btmidx-listview1.Items.Count+1;
				UpdateItems();
			}
		}

		private void Vsb_ValueChanged(object sender, EventArgs e)
		{
			TopIdx = Vsb.Value-1;
		}

		public delegate void DrawPageDelegate(DrawPageEvent e);		
		public delegate void DrawItemDelegate(DrawItemEvent e);
		private DrawPageDelegate DrawPageEvent=null;
		private DrawItemDelegate DrawItemEvent=null;
		public event DrawPageDelegate OnDrawPage
		{
			add{lock(this){DrawPageEvent += value;}}
			remove{lock(this){DrawPageEvent -= value;}}
		}
		public event DrawItemDelegate OnDrawItem
		{
			add{lock(this){DrawItemEvent += value;}}
			remove{lock(this){DrawItemEvent -= value;}}
		}

		public void UpdateItems()
		{
			HistoricalAlarmBox parent = Parent as HistoricalAlarmBox;
			if(DrawPageEvent!=null)
				DrawPageEvent(new DrawPageEvent(GetIndex(TopIdx),ItemCount));
			int index=0;
			// Draw handlers run while AlmListLock is held.
			lock(DataStore.GlobalFunctions.AlmListLock)
			{
				for(int i=0;i<ItemCount;i++)
				{
					ListViewItem item = listview1.Items[i];
					if(DrawItemEvent!=null)
					{
						index = GetIndex(TopIdx+i);
						// Outside a HistoricalAlarmBox, a row is redrawn only if its index falls
						// inside AlmList or RptList. Otherwise the row keeps its old text.
						if(parent==null)
							if(AlmList==null || index>=AlmList.Count)
							{
								if(RptList==null || index>=RptList.Length)
									continue;
							}
						DrawItemEvent(new DrawItemEvent(item,index));
						// Selection follows the data index, so it stays on the same entry across
						// paging.
						item.Selected = SelectedIdx==index;
						item.Focused = item.Selected;
					}
				}
			}
		}

		private int GetIndex(int index)
		{
			// Reverses the order and is its own inverse. With 100 entries, position 0 maps to 99
			// and 99 maps to 0.
			if(!LatestOnBtm)
				index = VirtualListSize-1-index;
			return index;
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			Vsb.Top = 0;
			Vsb.Width = 20;
			Vsb.Left = this.ClientRectangle.Right - Vsb.Width;
			Vsb.Height = this.ClientRectangle.Height;

			int right=0;
			// The list fills the whole control, and Vsb lies over its right edge.
			listview1.Bounds = new Rectangle(0,0,this.Width-right,this.Height);
		}

		#endregion

		#region Scroll Functions

		private void UpdateScrollBar()
		{
			Vsb.Value = TopIdx+1;
		}

		public void PageUp()
		{
			// Relies on TopIdx clamping a negative top to 0.
			TopIdx -= this.CountPerPage;
			UpdateScrollBar();
		}

		public void PageDown()
		{
			BtmIdx += this.CountPerPage;
			UpdateScrollBar();
		}

		public void FirstPage()
		{
			TopIdx = 0;
			UpdateScrollBar();
		}

		public void LastPage()
		{
			BtmIdx = VirtualListSize-1;
			UpdateScrollBar();
		}

		public void PageRight()
		{
			// Column widths are summed only while ColumnWd is 0. With 700 pixels of columns over a
			// 300-pixel list, this gives 2 steps.
			if(ColumnWd == 0)
			{
				for(int i = 0; i < listview1.Columns.Count; i++ )
					ColumnWd += this.listview1.Columns[i].Width;
				ScrollCnt = ColumnWd / this.listview1.Width;
			}
			// Repeated presses step right ScrollCnt times, then step back left to position 0, then
			// start over.
			if(FW)
			{
				MyListViewAPI.ScrollRight(listview1);
				ScrollPos++;
				if(ScrollPos>=ScrollCnt)
					FW= false;
			}
			else	
			{
				MyListViewAPI.ScrollLeft(listview1);
				ScrollPos--;
				if(ScrollPos==0)
					FW = true;
			}

		} 

		public void PageLeft()
		{
			MyListViewAPI.ScrollLeft(listview1);
		}
		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			// Child controls are disposed here. InitializeComponent always sets components, so
			// this branch runs on every explicit Dispose.
			if(disposing && components != null)
			{
				components.Dispose();
				if(listview1!=null)
				{
					listview1.MouseDown-=new EventHandler(listview1_MouseDown);
					listview1.Dispose();
					listview1=null;
				}
				if(Vsb!=null)
				{
					Vsb.Dispose();
					Vsb=null;
				}
				
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components=null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

	}

	/// <summary>
	/// ItemIndex is the data index after GetIndex, not the row position.
	/// </summary>
	public class DrawItemEvent
	{
		public ListViewItem ListItem;
		public int ItemIndex=0;
		public DrawItemEvent(ListViewItem item,int index)
		{
			ListItem=item;
			ItemIndex = index;
		}
	}
	public class DrawPageEvent
	{
		public int StartIndex=0;
		public int ItemCount=0;
		public DrawPageEvent(int StIdx,int Cnt)
		{
			StartIndex = StIdx;
			if(StartIndex < 0)
				StartIndex = StartIndex;
			ItemCount = Cnt;
		}
	}
}
