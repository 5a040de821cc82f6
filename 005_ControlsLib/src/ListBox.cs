using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using DataStore;
namespace ControlsLib
{
    /// <summary>
    /// Fixed-height text rows with a child ScrollBar. The selection is exchanged with the bound tag
    /// as a row index.
    /// </summary>
    public class ListBox : BcGeneral
    {
        #region ----Component Designer generated code----

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_ScrollBar != null)
                {
                    m_ScrollBar.OnScrolled -=
                        new ScrollBar.ScrolledDelegate(m_ScrollBar_OnScrolled);
                    m_ScrollBar.Dispose();
                    m_ScrollBar = null;
                }
            }
            base.Dispose(disposing);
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

        //------------------------------------------------------------------------
        //-----------------------Event delegator----------------------------------
        public delegate void ClickedDelegate();
        public delegate void ItemSelectedDelegate(int index);
        public delegate void SelectedIndexChangedDelegate(int index);

        //-----------------------Global variables & handle-------------------------
        private ScrollBar m_ScrollBar;
        //-----------------------Local variables & handle-------------------------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Row height and scroll bar metrics are measured once, on the first binding update,
        /// because a Graphics is needed.
        /// </summary>
        private bool InitCnt = true;
        private int m_TopIdx = 0;
        private List<string> m_Items = new List<string>();
        private int m_SelectedIndex = -1;
        private int m_ItemHeight = 0;
        private SelectedIndexChangedDelegate _SelectedIndexChanged; //Delegate Function handler
        private ItemSelectedDelegate _ItemSelected; //Delegate Function handler
        private ClickedDelegate _ItemClicked;//Delegate Function handler
        private Rectangle m_ClipRect;
        private int m_ScrollBarWidth = 20;
        internal bool SelByMove = false;

        public event SelectedIndexChangedDelegate SelectedIndexChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _SelectedIndexChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _SelectedIndexChanged -= value; }
        }
        public event ItemSelectedDelegate ItemSelected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ItemSelected += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ItemSelected -= value; }
        }
        public event ClickedDelegate ItemClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _ItemClicked += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _ItemClicked -= value; }
        }
        public ListBox()
        {
            InitializeComponent();
            m_ScrollBar = new ScrollBar();
            m_ScrollBar.OnScrolled += new ScrollBar.ScrolledDelegate(m_ScrollBar_OnScrolled);
            Controls.Add(m_ScrollBar);
            BackColor = Color.White;
        }
        //This has been fully implement with IsAlpha-------------
        public void SetAlpha(bool flg)
        {
            IsAlpha = flg;
            m_ScrollBar.SetAlpha(flg);
        }
        public override void InitStringList()
        {
            base.InitStringList();
            for (int i = 0; i < Items.Count; i++)
            {
                m_StringList.Add(Items[i]);
            }
        }
        public override void UpdateStrings(System.Collections.Generic.List<string> StrLst)
        {
            int sel = SelectedIndex;
            // Items is cleared and refilled in place, so the list object itself is kept. The
            // selected index is left as it was.
            Items.Clear();
            for (int i = 0; i < StrLst.Count; i++)
            {
                Items.Add(StrLst[i]);
            }
            SelectedIndex = sel;
            base.UpdateStrings(StrLst);
            Refresh();
        }
        public override void InitialControl()
        {
            _WriteDesignTimeValue();
        }
        public override void UpdateBinding(object value)
        {
            if (InitCnt)
            {
                InitCnt = false;
                Graphics g = CreateGraphics();
                InitItemCnt(g);
                g.Dispose();
            }
            // While CanUpdate is false (set on mouse down), incoming values are only compared with
            // the selection and not applied. The double is truncated, so 2.7 selects row 2.
            if (CanUpdate)
                SelectedIndex = (int)(double)value;
            else
                CheckStartWait(SelectedIndex == (int)(double)value);
            // m_bChanged is set by the SelectedIndex setter; it is cleared here so OnChange_Base
            // runs once per change.
            if (m_bChanged)
            {
                m_bChanged = false;
                OnChange_Base();//Global
            }
        }
        void m_ScrollBar_OnScrolled(int TopIdx)
        {
            m_TopIdx = TopIdx;
            Graphics g = null;
            // In alpha mode, drawing uses Location offsets, so it goes onto the parent form's
            // surface.
            if (IsAlpha) g = ParentFm.CreateGraphics(); else g = CreateGraphics();
            DrawClient(g, SelectedIndex);
            g.Dispose();
        }
        void FontTest(Graphics g)
        {
            string t = "i";
            SizeF tt = g.MeasureString(t, Font);
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            ListBoxPaint(pe.Graphics);
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            FontTest(gx);
            ListBoxPaint(gx);
            if (m_ScrollBar.Visible)
                m_ScrollBar.DrawInternal(gx);
        }
        void InitItemCnt(Graphics g)
        {
            ItemHeight = (int)g.MeasureString("123", Font).Height;
            // Whole rows only: Height 100 with rows 16 high gives a PageCnt of 6.
            m_ScrollBar.PageCnt = Height / ItemHeight;
            m_ScrollBar.ItemCount = ItemCount;
            // With the scroll bar hidden, the list always starts at the first item.
            if (!m_ScrollBar.Visible) m_TopIdx = 0;
            else
                m_TopIdx = m_ScrollBar.TopIdx;
        }
        public void ListBoxPaint(Graphics g)
        {
            InitItemCnt(g);
            int x = 0, y = 0;
            if (IsAlpha)
            {
                x = Location.X;
                y = Location.Y;
            }
            // Alpha mode checks Visible; otherwise ControlVisible decides whether the scroll bar
            // takes width from the client area.
            if ((m_ScrollBar.IsAlpha && m_ScrollBar.Visible) ||
                (!m_ScrollBar.IsAlpha && m_ScrollBar.ControlVisible))
            {
                int ww = Width - m_ScrollBar.Width - 1;
                m_ClientRect = new Rectangle(x, y, ww, Height);
            }
            else
                m_ClientRect = new Rectangle(x, y, Width - 1, Height - 1);
            DrawClient(g, SelectedIndex);
        }
        void DrawClient(Graphics g, int SelIdx)
        {
            int x = 0, y = 0;
            if (IsAlpha)
            {
                x = Location.X;
                y = Location.Y;
            }
            g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1), new Rectangle(x, y, Width - 1, Height - 1));

            m_BackBrush = GlobalFunctions.GetBrush(BackColor);
            g.FillRectangle(m_BackBrush, new Rectangle(m_ClientRect.Left + 1, m_ClientRect.Top + 1, m_ClientRect.Width - 1, m_ClientRect.Height - 1));
            // Rows drawn are the number of whole rows that fit, but never more than ItemCount.
            int TDis = Height / ItemHeight;
            if (TDis >= ItemCount) TDis = ItemCount;
            int idx = 0;
            for (int i = 0; i < TDis; i++)
            {
                idx = m_TopIdx + i;
                if (idx == SelIdx)
                {
                    // The selected row is filled blue and its text is drawn in white.
                    BlueBr = GlobalFunctions.GetBrush(Color.Blue);
                    g.FillRectangle(BlueBr, new Rectangle(x, y + ItemHeight * i, m_ClientRect.Width, ItemHeight));
                    WhiteBr = GlobalFunctions.GetBrush(Color.White);
                    if (ForeColor != Color.Transparent)
                        g.DrawString(Items[idx], Font, WhiteBr, new RectangleF(x + 2, y + ItemHeight * i + 1, m_ClientRect.Width - 3, m_ClientRect.Height));
                }
                else
                {
                    m_ForeBrush = GlobalFunctions.GetBrush(ForeColor);
                    if (ForeColor != Color.Transparent)
                        g.DrawString(Items[idx], Font, m_ForeBrush, new RectangleF(x + 2, y + ItemHeight * i + 1, m_ClientRect.Width - 3, m_ItemHeight));
                }
            }
        }
        System.Drawing.SolidBrush BlueBr;
        System.Drawing.SolidBrush WhiteBr;
        private Rectangle m_ClientRect;
        protected override void OnResize(EventArgs e)
        {
            Graphics g = CreateGraphics();
            ItemHeight = (int)g.MeasureString("123", Font).Height;
            g.Dispose();

            int n;
            if (ItemHeight > 0)
            {
                // Height is trimmed to whole rows (100 with 16-pixel rows becomes 96). Setting
                // Height resizes again, and that pass finds no remainder.
                n = Height % m_ItemHeight;
                if (n > 0)
                    Height -= n;
            }
            m_ScrollBar.Width = ScrollBarWidth;
            m_ScrollBar.ButtonHeight = ItemHeight;
            m_ScrollBar.Top = 0;
            // The scroll bar sits on the right edge, one pixel inside the border, with buttons one
            // row high.
            m_ScrollBar.Left = Width - m_ScrollBar.Width - 1;
            m_ScrollBar.Height = ClientRectangle.Height;
            base.OnResize(e);
        }
        public List<string> Items
        {
            get
            {
                return m_Items;
            }
            set
            {
                m_Items = value;
            }
        }
        public void AddItem(string item)
        {
            Items.Add(item);
            UpdateControl();
        }
        public void RemoveAt(int index)
        {
            if (ItemCount > index)
            {
                Items.RemoveAt(index);
                // Removing any item moves the top row up by one, never below 0. An index at or
                // past ItemCount is ignored.
                m_TopIdx--;
                if (m_TopIdx < 0) m_TopIdx = 0;
                UpdateControl();
            }
        }
        public int ItemCount
        {
          get
          {
            return Items.Count;
          }
        }
        public int SelectedIndex
        {
            get
            {
                return m_SelectedIndex;
            }
            set
            {
                // Repeated values and values at or past ItemCount are ignored. Negative values are
                // stored without scrolling or drawing.
                if (m_SelectedIndex != value)
                {
                    if (value < ItemCount)
                    {
                        m_SelectedIndex = value;
                        if (Visible && value > -1)
                        {
                            // A row below the page becomes the last visible row. For example,
                            // PageCnt 6, top 0 and selecting 8 gives a top of 3. A row above the
                            // page becomes the top row; otherwise only the rows are redrawn.
                            if (SelectedIndex > m_TopIdx + m_ScrollBar.PageCnt - 1)
                            {
                                m_TopIdx = SelectedIndex - m_ScrollBar.PageCnt + 1;
                                m_ScrollBar.TopIdx = m_TopIdx;
                            }
                            else
                            {
                                if (SelectedIndex < m_TopIdx)
                                {
                                    m_TopIdx = SelectedIndex;
                                    m_ScrollBar.TopIdx = m_TopIdx;
                                }
                                else
                                {
                                    Graphics g = null;
                                    if (IsAlpha && ParentFm != null)
                                        g = ParentFm.CreateGraphics();
                                    else
                                        g = CreateGraphics();
                                    DrawClient(g, m_SelectedIndex);
                                    g.Dispose();
                                }
                            }
                        }
                        // Fires for every accepted change, including those from UpdateBinding, so
                        // m_bChanged does not tell user changes from tag changes.
                        if (_SelectedIndexChanged != null) _SelectedIndexChanged(m_SelectedIndex);
                        m_bChanged = true;
                    }
                }
            }
        }
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            // Changes made while properties load are not reported.
            m_bChanged = false;
        }
        public int ItemHeight
        {
            get
            {
                return m_ItemHeight;
            }
            set
            {
                m_ItemHeight = value;
            }
        }
        public int ScrollBarWidth
        {
            get
            {
                return m_ScrollBarWidth;
            }
            set
            {
                m_ScrollBarWidth = value;
                // The width is never less than 20, and the scroll bar is laid out again.
                if (m_ScrollBarWidth < 20) m_ScrollBarWidth = 20;
                OnResize(null);
                UpdateControl();
            }
        }
        public override void WriteTag()
        {
            // With a tag bound, the index is written through the system function; otherwise the
            // change is reported through OnChange_Base.
            if (_TagBinding.TagBinding != "")
                GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, SelectedIndex);
            else
            {
                if (m_bChanged)
                {
                    m_bChanged = false;
                    OnChange_Base();//Global
                }
            }
        }
        internal override void AlphaMouseDown(object sender, MouseEventArgs e)
        {
            base.AlphaMouseDown(sender, e);
        }
        internal override void AlphaMouseUp(object sender, MouseEventArgs e)
        {
            base.AlphaMouseUp(sender, e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Tag updates pause from press until release, when StartWait is set.
            UpdateCnt = 0;
            CanUpdate = false;
            if (!m_ScrollBar.CtrlRect.Contains(new Point(e.X, e.Y)))
            {
                if (CheckSecurity())
                {
                    if (Parent != null)
                        SelectedIndex = m_TopIdx + PointToClient(Control.MousePosition).Y / m_ItemHeight;
                    else
                    {
                        // Without a Parent, the event coordinates are relative to the form, so
                        // Location is subtracted.
                        Point p = new Point(e.X - Location.X, e.Y - Location.Y);
                        SelectedIndex = m_TopIdx + p.Y / m_ItemHeight;
                    }
                    WriteTag();
                    if (_ItemSelected != null) _ItemSelected(SelectedIndex);
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            UpdateCnt = 0;
            StartWait = true;
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!m_ScrollBar.CtrlRect.Contains(new Point(e.X, e.Y)))
            {
                // Dragging only highlights the row under the pointer in SelIdx; SelectedIndex is
                // not changed.
                if (SelByMove)
                {
                    if (m_ItemHeight > 0)
                    {
                        if (IsAlpha)
                            SelTmp = m_TopIdx + (e.Y - CtrlPos.Y) / m_ItemHeight;
                        else
                            SelTmp = m_TopIdx + e.Y / m_ItemHeight;
                        if (SelIdx != SelTmp)
                        {
                            SelIdx = SelTmp;
                            if (ParentFm != null)
                            {
                                Graphics g = null;
                                if (IsAlpha)
                                    g = ParentFm.CreateGraphics();
                                else
                                    g = CreateGraphics();
                                DrawClient(g, SelIdx);
                                g.Dispose();
                            }
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }
        int SelIdx = -1;
        int SelTmp = -1;

        protected override void OnClick(EventArgs e)
        {
            if (ParentFm != null)
            {
                // The pointer is converted to page coordinates so it can be tested against the
                // scroll bar's CtrlRect.
                MouseDown = ((Control)GlobalClass.GetPageParent(this)).PointToClient(Control.MousePosition);
                if (!m_ScrollBar.CtrlRect.Contains(MouseDown))
                {
                    if (_ItemClicked != null) _ItemClicked();
                }
            }
            base.OnClick(e);
        }
        Point MouseDown;
    }
}
