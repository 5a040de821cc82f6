using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using DataStore;
using LanguageTool;
using System.Runtime.InteropServices;

namespace ControlsLib
{
    /// <summary>
    /// Scrollable report table with a date label above it. Rows come from the TReportLst array
    /// passed to SetReportData.
    /// </summary>
    public class ReportBox : AlphaControl
    {

        [DllImport("coredll.dll")]
        private static extern IntPtr GetCapture();

        [DllImport("coredll.dll")]
        private static extern int SendMessage(IntPtr hWnd,
          uint Msg, int WParam, int LParam);

        private Label m_Label = null;
        private MyListView m_ListView = null;
        private string[] Strs = new string[] {"No.","PR_Type", "Name", "Value", "Time" };
        private int m_Mode = 0;
        private const int WM_VSCROLL = 277;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_PAGEUP = 2;
        private const int SB_PAGEDOWN = 3;
        private TReportLst[] m_RptLst = null;

        public ReportBox()
        {
            InitializeComponent();
            IsAlpha = false;
            m_Label = new Label();
            m_Label.IsAlpha = false;
            // Placeholder until SetPeriod sets the real date range.
            m_Label.Text = "01/01/12";
            m_Label.TextAlign = TextAlignment.MiddleCenter;
            m_Label.Height = 33;
            m_Label.FontName = "Tahoma";
            m_Label.FontSize = 12;
            m_Label.FontStyle = FontStyle.Bold;
            m_Label.PropertiesInited();
            Controls.Add(m_Label);

            m_ListView = new MyListView();
            
            m_ListView.Font = GlobalFunctions.CreateGlobalFont("Tahoma",10, FontStyle.Regular);
            m_ListView.Columns.Add("No", 40, HorizontalAlignment.Left);
            m_ListView.Columns.Add("Type", 100, HorizontalAlignment.Left);
            m_ListView.Columns.Add("Name", 180, HorizontalAlignment.Left);
            m_ListView.Columns.Add("Value", 200, HorizontalAlignment.Left);
            m_ListView.Columns.Add("Time", 100, HorizontalAlignment.Left);
            m_ListView.Dock = DockStyle.Bottom;
            Controls.Add(m_ListView);
            m_ListView.MouseDown += new MouseEventHandler(m_ListView_MouseDown);
            m_ListView.OnDrawPage += new MyListView.DrawPageDelegate(m_ListView_OnDrawPage);
            m_ListView.OnDrawItem += new MyListView.DrawItemDelegate(m_ListView_OnDrawItem);
        }

        void m_ListView_OnDrawItem(DrawItemEvent e)
        {
            ListViewItem Item = e.ListItem;
            int ItemIndex=e.ItemIndex;
            Item.Text = GetItemString(m_RptLst, ItemIndex, 0);
            for (int j = 1; j < m_ListView.Columns.Count; j++)
            {
                // Only existing subitems are filled. Columns beyond a row's subitem count are left
                // untouched.
                if (j < Item.SubItems.Count)
                    Item.SubItems[j].Text = GetItemString(m_RptLst, ItemIndex, j);
            }
        }

        void m_ListView_OnDrawPage(DrawPageEvent e)
        {
            int StartIdx = e.StartIndex;
            m_ListView.RptList = m_RptLst;
        }

        void m_ListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Touching the list calls MouseDownNotify and then PR_Reset.
            MouseDownNotify();
            PR_Reset();
        }

        void m_ListView_MouseDown(object sender, EventArgs e)
        {
            MouseDownNotify();
            PR_Reset();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            MoveCtrls();
        }
        public void MoveCtrls()
        {
            // UI type 6 uses a shorter, 20-pixel date label.
            if(DataStore.GlobalFunctions.m_UI==6)
                m_Label.Height = 20;
            m_Label.Left = 1;
            m_Label.Top = 1;
            m_Label.Width = Width - 2;
            // The list is docked to the bottom and takes all the height below the label.
            m_ListView.Height = Height - m_Label.Height;
        }
        public void SetLabelFont(Font Fnt)
        {
            m_Label.Font = Fnt;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.DrawRectangle(GlobalFunctions.GetPen(Color.Black,1),new Rectangle(0,0,Width-1,Height-1));
            base.OnPaint(pe);
        }

        public void SetPeriod(DateTime ST, DateTime ET)
        {
            string Fmt = DataStore.GlobalFunctions.DateFormat;
            // Days counts whole days only, so a span of 1 day 23 hours still shows a single date.
            if ((ET.Subtract(ST).Days) <= 1)
                m_Label.Text = ST.ToString(Fmt);
            else
                m_Label.Text = ST.ToString(Fmt) + " ~ " + ET.ToString(Fmt);
            m_Label.Refresh();
        }

        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.AddRange(Strs);
        }

        public override void UpdateStrings(List<string> StrLst)
        {
            for (int i = 0; i < StrLst.Count; i++)
            {
                // StrLst[i] goes to column i, so StrLst must not hold more entries than there are
                // columns.
                m_ListView.Columns[i].Text = StrLst[i];
            }
            base.UpdateStrings(StrLst);
        }

        public void SetReportData(int Mode,TReportLst[] RptLst)
        {
            m_Mode = Mode;
            m_RptLst = RptLst;
            // RptLst must not be null. The list is virtual, so OnDrawItem fills rows on demand
            // from m_RptLst.
            m_ListView.VirtualListSize = m_RptLst.Length;
            m_ListView.FirstPage();
        }

        private string GetItemString(TReportLst[] RptLst, int Idx, int SubIdx)
        {
            string Str = "";
            switch (SubIdx)
            {
                case 0: Str = (Idx+1).ToString(); break;
                case 1: Str = GetReportType(RptLst[Idx].m_Type); break;
                // m_TagNo indexes GlobalFunctions.Tags directly and must be in range.
                case 2: Str = DataStore.GlobalFunctions.Tags[(int)RptLst[Idx].m_TagNo].m_Alias; break;
                case 3: Str = GetSrcValue(RptLst[Idx]); break;
                // A zero time leaves the cell blank. On PR20, the stored time is converted with
                // NTtoDST before it is read as Unix time.
                case 4: if (RptLst[Idx].m_ActiveTime != 0)
                    {
                        ulong Time = RptLst[Idx].m_ActiveTime;
                        if (DataStore.GlobalFunctions.IsPR20) Time = DataStore.DataStore.NTtoDST(RptLst[Idx].m_ActiveTime);

                        Str = (DataStore.DataStore.UnixTimeToDateTime(Time)).ToString(DataStore.GlobalFunctions.TimeFormat);
                    }
                    break;
            }
            return Str;
        }

        private string GetReportType(int Type)
        {
            string Res = "";
            switch (Type)
            {
                case 1: Res = "Channel"; break;
                case 2: Res = "Counter"; break;
                case 3: Res = "Totalizer"; break;
            }
            return Res;
        }
        private string GetSrcValue(TReportLst Rpt)
        {
            string Val="";
            TagData TagDt=DataStore.GlobalFunctions.Tags[(int)Rpt.m_TagNo];
            int Dec=TagDt.m_Decimal;
            if (Rpt.m_Type == 1)
            {
                
                // Channel rows show three values separated by backslashes, followed by the unit.
                // In a mode above 0 with a nonzero m_RngCnt, the third value is divided by it. For
                // example, 50 over 4 readings shows 12.50 with 2 decimals.
                Val=GetValueStr(Rpt.m_Val[0], Dec)+"\\"+GetValueStr(Rpt.m_Val[1], Dec)+"\\";
                if(m_Mode>0 && Rpt.m_RngCnt>0)
                    Val+=GetValueStr(Rpt.m_Val[2]/(double)Rpt.m_RngCnt,Dec)+" "+Rpt.m_Unit;
                else
                    Val += GetValueStr(Rpt.m_Val[2],Dec) + " " + Rpt.m_Unit;
            }
            else
            {
                Val=GetValueStr(Rpt.m_Val[0],Dec);
            }

            return Val;
        }
        private string GetValueStr(double V,int Dec)
        {
            // Decimal places come from the tag. Dec 2 gives format "F2", so 3.14159 prints as
            // 3.14.
            return V.ToString("F"+Dec.ToString());
        }

        public void PageDown()
        {
            m_ListView.PageDown();
        }
        public void PageUp()
        {
            m_ListView.PageUp();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
