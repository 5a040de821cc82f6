/*
 * Shows alarm records from AlmList in a virtual MyListView that fills the control, one row per
 * record, with columns that can be hidden and resized. The constructor picks seven historical or
 * eight realtime column kinds from the runtime type. UpdateColumns adds the visible columns and
 * records in ColmIdxes which kind each shown column holds. When the list view asks for a row,
 * listView1_OnDrawItem fills each cell through GetString_Hist or GetString_RT and colors the row
 * by Status. Setting AlarmListCount resizes the virtual list and jumps to the newest alarm when
 * the count grows; it does nothing until columns exist, so InitialControl must run first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using LanguageTool;
using DataStore;

namespace ControlsLib
{
    public class RealtimeAlarmBox : AlarmBase
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Forces the next AlarmListCount assignment to apply even if the count is unchanged; the
        /// setter clears it.
        /// </summary>
        internal bool Reload = false;
        int TmpCnt = 0;
        bool NewAlm = false;
        private ItemPos m_LatestAlarm = ItemPos.Bottom;

        private List<int> AlarmIdxes = new List<int>();

        /// <summary>
        /// Default column set, used by LoadDefaultColumns only when no columns were supplied.
        /// </summary>
        EventColumn[] m_DeftList = null;

        System.Collections.ArrayList m_Columns = new System.Collections.ArrayList();
        /// <summary>
        /// Maps each shown column position to its column kind, which is an index into m_HeaderTexts
        /// and m_Columns.
        /// </summary>
        int[] ColmIdxes = null;

        HorizontalAlignment m_TextAlign = HorizontalAlignment.Center;

        public string[] m_HeaderTexts = null;

        public RealtimeAlarmBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            IsAlpha = false;

            listView1 = new MyListView();
            listView1.Dock = DockStyle.Fill;
            listView1.OnDrawItem += new MyListView.DrawItemDelegate(listView1_OnDrawItem);
            listView1.MouseDown += new MouseEventHandler(listView1_MouseDown);
            Controls.Add(listView1);

            ItemType = ItemTypes.Realtime;
            // The type test runs in the base constructor, so a HistoricalAlarmBox gets the
            // seven-column layout without Acked before its own constructor sets ItemType.
            if (this is HistoricalAlarmBox)
            {
                m_DeftList = new EventColumn[]
                {
                    new EventColumn(30),                    
                    new EventColumn(160),
                    new EventColumn(60),
                    new EventColumn(70),
                    new EventColumn(60),
                    new EventColumn(60),
                    new EventColumn(60)                    
                };

                // Header order follows ColumnType; IsPR20 changes only the text of the type
                // column.
                if (DataStore.GlobalFunctions.IsPR20)
                    m_HeaderTexts = new string[] { "No.", "Active Time", "PR_Type", "Name", "Value", "Message", "Group" };
                else
                    m_HeaderTexts = new string[] { "No.", "Active Time", "Type", "Name", "Value", "Message", "Group" };

                // One slot per column kind, so the count of shown columns never exceeds it.
                ColmIdxes = new int[7];
            }
            else
            {
                m_DeftList = new EventColumn[]
                {
                    new EventColumn(30),                    
                    new EventColumn(160),
                    new EventColumn(60),
                    new EventColumn(70),
                    new EventColumn(160),
                    new EventColumn(60),
                    new EventColumn(60),
                    new EventColumn(60)                    
                };

                // Header order follows RTColumnType, with Acked third.
                if (DataStore.GlobalFunctions.IsPR20)
                    m_HeaderTexts = new string[] { "No.", "Active Time", "Acked", "PR_Type", "Name", "Value", "Message", "Group" };
                else
                    m_HeaderTexts = new string[] { "No.", "Active Time", "Acked", "Type", "Name", "Value", "Message", "Group" };

                ColmIdxes = new int[8];
            }
        }

        /// <summary> 
        /// 清理任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handler removal and list cleanup run only when components exists, which
            // InitializeComponent always creates.
            if (disposing && (components != null))
            {
                components.Dispose();

                if (AlarmIdxes != null)
                {
                    AlarmIdxes.Clear();
                    AlarmIdxes = null;
                }

                if (listView1 != null)
                {
                    listView1.OnDrawItem -= new MyListView.DrawItemDelegate(listView1_OnDrawItem);
                    listView1.MouseDown -= new MouseEventHandler(listView1_MouseDown);
                }

                if (m_DeftList != null)
                {
                    for (int i = 0; i < m_DeftList.Length; i++)
                        m_DeftList[i] = null;
                    m_DeftList = null;
                }

                if (m_Columns != null)
                {
                    m_Columns.Clear();
                    m_Columns = null;
                }

            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The setter does nothing before UpdateColumns has added a column, or when the count
        /// repeats without Reload. A larger count means a new alarm: going from 10 to 12 with
        /// LatestAlarm Bottom resizes the virtual list to 12 and moves to the last page, and with
        /// Top it moves to the first page. A smaller count only resizes.
        /// </summary>
        public override int AlarmListCount
        {
            get { return AlmListCnt; }
            set
            {
                if (listView1.Columns.Count == 0) return;

                if (AlmListCnt == value && !Reload)
                    return;

                Reload = false;

                NewAlm = AlmListCnt < value;

                AlmListCnt = value;
                listView1.VirtualListSize = AlmListCnt;

                if (NewAlm)
                {
                    NewAlm = false;
                    if (LatestAlarm == ItemPos.Bottom)
                        LastPage();
                    else
                        FirstPage();
                }
            }
        }

        /// <summary>
        /// Any new value redraws the rows; repeating the current value does not.
        /// </summary>
        public override int ChangeFlg
        {
            get { return m_ChangeFlg; }
            set
            {
                if (m_ChangeFlg == value)
                    return;
                m_ChangeFlg = value;

                listView1.UpdateItems();
            }
        }

        /// <summary>
        /// Column kinds of the historical layout, in the order of its m_HeaderTexts; these numbers
        /// are the values stored in ColmIdxes.
        /// </summary>
        private enum ColumnType
        {
            No,
            ActiveTime,
            Type,
            Name,
            Value,
            Message,
            Group
        }

        /// <summary>
        /// Column kinds of the realtime layout; Ack at 2 shifts every later kind up by one compared
        /// with ColumnType.
        /// </summary>
        private enum RTColumnType
        {
            No,
            ActiveTime,
            Ack,
            Type,
            Name,
            Value,
            Message,
            Group
        }

        public enum ItemPos
        {
            Top,
            Bottom
        }

        /// <summary>
        /// Keeps the list view's LatestOnBtm flag in step, so paging and ordering agree on where
        /// the newest alarm sits.
        /// </summary>
        public ItemPos LatestAlarm
        {
            get { return m_LatestAlarm; }
            set 
            { 
                m_LatestAlarm = value;
                listView1.LatestOnBtm = m_LatestAlarm == ItemPos.Bottom;
            }
        }

        int GetAlmLstCnt(int AlmLstCnt)
        {
            if (ItemType == ItemTypes.Realtime && AlmList != null)
            {                
                AlarmIdxes.Clear();
                AlmLstCnt = 0;

                for (int i = 0; i < AlmList.Count; i++)
                {
                    if (AlmList[i].m_Type <= 0 || AlmList[i].Status <= 0)
                        continue;

                    AlarmIdxes.Add(i);
                    AlmLstCnt++;
                }
            }
            return AlmLstCnt;
        }
               

        /// <summary>
        /// Appends the header texts after whatever the base class adds, so translation can replace
        /// them.
        /// </summary>
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.AddRange(m_HeaderTexts);
        }

        /// <summary>
        /// Strings are copied by position into m_HeaderTexts, then the columns are rebuilt to show
        /// them and the rows are redrawn.
        /// </summary>
        public override void UpdateStrings(List<string> StrLst)
        {
            for (int i = 0; i < StrLst.Count; i++)
                m_HeaderTexts[i] = StrLst[i];
            UpdateColumns();
            base.UpdateStrings(StrLst);

            listView1.UpdateItems();
        }

        void listView1_OnDrawItem(DrawItemEvent e)
        {
            ListViewItem item = e.ListItem;
            int id = GetIdx(e);
            // When the first shown column is kind No, it is numbered from e.ItemIndex, the drawn
            // row; every other cell reads the record at GetIdx.
            if (ColmIdxes[0] == 0)
                item.Text = GetString(e.ItemIndex, ColmIdxes[0]);
            else
                item.Text = GetString(id, ColmIdxes[0]);
            // Cells past ColmIdxes or past the item's subitems are left unchanged.
            for (int i = 1; i < listView1.Columns.Count; i++)
            {
                if (i < ColmIdxes.Length && i < item.SubItems.Count)
                    item.SubItems[i].Text = GetString(id, ColmIdxes[i]);
            }
            item.BackColor = GetColor(id);
        }

        void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the click on as this control's own MouseDown before calling PR_Reset.
            OnMouseDown(e);
            PR_Reset();
        }

        public ArrayList Columns
        {
            get { return m_Columns; }
            set 
            { 
                // Replacing the list rebuilds the shown columns at once.
                m_Columns = value;
                UpdateColumns();
            }
        }

        void LoadDefaultColumns()
        {
            // Runs only when the list is empty, so supplied columns are kept; the same EventColumn
            // objects from m_DeftList are added, not copies.
            if (m_Columns.Count == 0)
            {
                for (int i = 0; i < m_DeftList.Length; i++)
                {
                    m_Columns.Add(m_DeftList[i]);
                }
            }
        }

        /// <summary>
        /// Hidden columns are skipped, and Cnt counts the shown ones. In the historical layout with
        /// Type hidden, ColmIdxes starts 0,1,3,4,5,6, so the third shown column holds Name. Entries
        /// of m_Columns are matched to m_HeaderTexts by index.
        /// </summary>
        public void UpdateColumns()
        {
            listView1.Columns.Clear();
            listView1.TmpCol = false;
            int Cnt = 0;
            for (int i = 0; i < m_Columns.Count; i++)
            {
                EventColumn Col = (EventColumn)m_Columns.ToArray()[i];
                if (!Col.Visible)
                    continue;
                listView1.Columns.Add(m_HeaderTexts[i], Col.Width, m_TextAlign);
                listView1.Columns[Cnt].Width = ((EventColumn)m_Columns.ToArray()[i]).Width;
                ColmIdxes[Cnt] = i;
                Cnt++;                         
            }
        }

        public void SetColumnTextAlign(HorizontalAlignment Align)
        {
            m_TextAlign = Align;
            UpdateColumns();
        }

        /// <summary>
        /// Idx is a shown column position, not a column kind.
        /// </summary>
        public int GetColumnWidth(int Idx)
        {
            return listView1.Columns[Idx].Width;
        }

        public void SetColumnWidth(int Idx, int width)
        {
            listView1.Columns[Idx].Width = width;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Each time the box gets a new parent, this calls Set_Timer(1000) and sets
            // TimerEnabled, which Scan_1s checks.
            Set_Timer(1000);
            TimerEnabled = true;
        }

        public override void PropertiesInited()
        {
            base.PropertiesInited();

            if (ParentFm != null)
                ParentFm.OnActivated += new ScreenFm.ActivateDelegate(ParentFm_OnActivated);
        }

        void ParentFm_OnActivated()
        {
            UpdateAlarm();
        }

        /// <summary>
        /// While TimerEnabled is set, hiding and showing the list makes it repaint;
        /// Disable_Timer(1000) runs either way.
        /// </summary>
        public override void Scan_1s()
        {
            if (TimerEnabled)
            {
                listView1.Hide();
                listView1.Show();
            }
            Disable_Timer(1000);
        }

        /// <summary>
        /// Columns must exist before AlarmListCount has any effect, so the defaults are loaded and
        /// then the list view columns are built.
        /// </summary>
        public override void InitialControl()
        {
            LoadDefaultColumns();
            UpdateColumns();
        }

        /// <summary>
        /// Realtime rows use the draw index, while historical rows use the ListViewItem's own
        /// Index.
        /// </summary>
        int GetIdx(DrawItemEvent e)
        {
            int Idx = e.ItemIndex;
            if (ItemType == ItemTypes.Historical)
                Idx = e.ListItem.Index;
            return Idx;
        }

        /// <summary>
        /// Picks the layout by runtime type, the same test the constructor uses to choose the
        /// columns.
        /// </summary>
        string GetString(int Idx, int SubIdx)
        {
            if (this is HistoricalAlarmBox)
                return GetString_Hist(Idx, SubIdx);
            else
                return GetString_RT(Idx, SubIdx);
        }

        /// <summary>
        /// Any unknown kind returns empty text. No shows Idx + 1, so index 0 reads "1".
        /// </summary>
        string GetString_Hist(int Idx, int SubIdx)
        {
            string str = "";
            int Cnt1 = Idx + 1;
            switch (SubIdx)
            {
                case (int)ColumnType.No:
                    str = Cnt1.ToString();
                    break;
                case (int)ColumnType.Type:
                    str = GetAlarmType(AlmList[Idx]);
                    break;
                case (int)ColumnType.Name:
                    str = AlmList[Idx].m_Name;
                    break;
                case (int)ColumnType.ActiveTime:
                    // With IsPR20 set, the stored time goes through NTtoDST before formatting.
                    if (DataStore.GlobalFunctions.IsPR20)
                        str = GetDateTimeStr(DataStore.DataStore.NTtoDST(AlmList[Idx].m_ActTime));
                    else
                        str = GetDateTimeStr(AlmList[Idx].m_ActTime);
                    break;
                case (int)ColumnType.Message:
                    // A non-empty message is looked up as a key formed from "S_" plus its text; an
                    // empty message stays blank.
                    if (AlmList[Idx].m_Msg != "")
                        str = LangFuncs.GetString("S_" + AlmList[Idx].m_Msg);
                    break;
                case (int)ColumnType.Value:
                    // ERROR_DATA shows an error word and NULL_DATA shows nothing. A digital tag
                    // shows "Hi" only for 1 and "Lo" otherwise. Other values use m_Decimal places:
                    // 12.5 with m_Decimal 2 gives "12.50".
                    if (AlmList[Idx].m_Value == DataStore.GlobalFunctions.ERROR_DATA)
                    {
                        if (DataStore.GlobalFunctions.IsPR20)
                            str = "Error";
                        else
                            str = "Comm. Error";
                    }
                    else if (AlmList[Idx].m_Value != DataStore.GlobalFunctions.NULL_DATA)
                    {
                        if (GlobalFunctions.GetTagType(AlmList[Idx].m_Name, true) == GlobalFunctions.TagTypes.Digital)
                        {
                            if (AlmList[Idx].m_Value == 1)
                                str = "Hi";
                            else
                                str = "Lo";
                        }
                        else
                            str = Double.Parse(AlmList[Idx].m_Value.ToString()).ToString("F" + AlmList[Idx].m_Decimal.ToString());
                    }
                    break;
                case (int)ColumnType.Group:
                    // A group of 0 or below is left blank.
                    if (AlmList[Idx].m_Group > 0)
                        str = AlmList[Idx].m_Group.ToString();
                    break;
            }
            return str;
        }

        /// <summary>
        /// Follows the same rules as GetString_Hist but reads the kind through RTColumnType, so
        /// SubIdx 2 means Ack here and Type in the historical layout.
        /// </summary>
        string GetString_RT(int Idx, int SubIdx)
        {
            string str = "";
            int Cnt1 = Idx + 1;
            switch (SubIdx)
            {
                case (int)RTColumnType.No:
                    str = Cnt1.ToString();
                    break;
                case (int)RTColumnType.Ack:
                    // Only an m_Acked of 1 shows "Y"; any other value is blank.
                    if (AlmList[Idx].m_Acked == 1)
                        str = "Y";
                    break;
                case (int)RTColumnType.Type:
                    str = GetAlarmType(AlmList[Idx]);
                    break;
                case (int)RTColumnType.Name:
                    str = AlmList[Idx].m_Name;
                    break;
                case (int)RTColumnType.ActiveTime:
                    if (DataStore.GlobalFunctions.IsPR20)
                        str = GetDateTimeStr(DataStore.DataStore.NTtoDST(AlmList[Idx].m_ActTime));
                    else
                        str = GetDateTimeStr(AlmList[Idx].m_ActTime);
                    break;
                case (int)RTColumnType.Message:
                    if (AlmList[Idx].m_Msg != "")
                        str = LangFuncs.GetString("S_" + AlmList[Idx].m_Msg);
                    break;
                case (int)RTColumnType.Value:
                    if (AlmList[Idx].m_Value == DataStore.GlobalFunctions.ERROR_DATA)
                    {
                        if (DataStore.GlobalFunctions.IsPR20)
                            str = "Error";
                        else
                            str = "Comm. Error";
                    }
                    else if (AlmList[Idx].m_Value != DataStore.GlobalFunctions.NULL_DATA)
                    {
                        if (GlobalFunctions.GetTagType(AlmList[Idx].m_Name, true) == GlobalFunctions.TagTypes.Digital)
                        {
                            if (AlmList[Idx].m_Value == 1)
                                str = "Hi";
                            else
                                str = "Lo";
                        }
                        else
                            str = Double.Parse(AlmList[Idx].m_Value.ToString()).ToString("F" + AlmList[Idx].m_Decimal.ToString());
                    }
                    break;
                case (int)RTColumnType.Group:
                    if (AlmList[Idx].m_Group > 0)
                        str = AlmList[Idx].m_Group.ToString();
                    break;
            }
            return str;
        }

        /// <summary>
        /// Status 0 gives gray, 1 gives green, and any other value gives red; historical rows are
        /// loaded with Status 0.
        /// </summary>
        Color GetColor(int AlmIdx)
        {
            TAlmList item = AlmList[AlmIdx];
            if (item.Status == 0)
                return System.Drawing.Color.Gray;
            else if (item.Status == 1)
                return System.Drawing.Color.Green;
            else
                return System.Drawing.Color.Red;
        }

        public void FirstPage()
        {
            // An empty list is not paged.
            if (listView1.ItemCount == 0)
                return;
            listView1.FirstPage();
        }
        public void LastPage()
        {
            if (listView1.ItemCount == 0)
                return;
            listView1.LastPage();
        }

        public void FirstLastPage()
        {
            // At top index 0 this jumps to the last page; from anywhere else it goes back to the
            // first.
            if (listView1.TopIdx == 0)
                LastPage();
            else
                FirstPage();
        }

        public void PageRight()
        {
            listView1.PageRight();
        }

        public void PageDown()
        {
            if (listView1.ItemCount == 0)
                return;
            listView1.PageDown();
        }

        public void PageUp()
        {
            if (listView1.ItemCount == 0)
                return;
            listView1.PageUp();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
    }
}
