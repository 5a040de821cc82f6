/*
 * Abstract base for controls that display a shared list of TAlmList alarms. For realtime items,
 * UpdateAlarm fetches the list from a global binding the first time it runs and passes it to the
 * list view if there is one. Then, under AlmListLock, it feeds the list count and the global
 * change flag into the abstract AlarmListCount and ChangeFlg properties, which subclasses
 * implement to pick an alarm and repaint. The class also formats alarm times and types for
 * subclasses. Refresh is overridden so that an attached list view rebuilds its items on every
 * repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;
using System.ComponentModel;
using DataStore;
using System.Resources;

namespace ControlsLib
{
    public abstract class AlarmBase : AlphaControl
    {
        public enum ItemTypes { Realtime = 0, Historical = 1 }

        /// <summary>
        /// Optional list view. When it is set, Refresh, CreateFont and UpdateAlarm keep it in step
        /// with this control.
        /// </summary>
        internal MyListView listView1;
        /// <summary>
        /// Stays null until it is assigned through AlarmList or fetched by UpdateAlarm.
        /// </summary>
        public List<TAlmList> AlmList = null;
        /// <summary>
        /// Last list count seen by a subclass; the AlarmListCount setter compares against it to
        /// detect a change.
        /// </summary>
        internal int AlmListCnt = 0;
        /// <summary>
        /// Last change flag seen by a subclass; the ChangeFlg setter compares against it.
        /// </summary>
        internal int m_ChangeFlg = 0;

        private ItemTypes m_ItemType = ItemTypes.Realtime;
        private FormatData m_DateTimeFormat = new FormatData();
        private MyFont m_Font = new MyFont("Tahoma", 9, FontStyle.Regular);
        private System.ComponentModel.IContainer components = null;
        abstract public int AlarmListCount { set; get; }
        abstract public int ChangeFlg { set; get; }

        public List<TAlmList> AlarmList
        {
            set { AlmList = value; }
            get { return AlmList; }
        }

        public ItemTypes ItemType
        {
            set { m_ItemType = value; }
            get { return m_ItemType; }
        }

        #region Constructors and Destructor

        public AlarmBase()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Property

        public FormatData DateTimeFormat
        {
            set 
            { 
                m_DateTimeFormat = value;
                this.Refresh();
            }
            get { return m_DateTimeFormat; }
        }

        public override void Refresh()
        {
            base.Refresh();
            if (listView1 != null)
                listView1.UpdateItems();
        }

        /// <summary>
        /// Stores the flag in ControlVisible rather than the base control's Visible, then repaints.
        /// </summary>
        public override bool Visible
        {
            set 
            {
                ControlVisible = value;
                Refresh();
            }
            get
            {
                return ControlVisible;
            }
        }

        /// <summary>
        /// Registers four bindable sources: the three property names plus this control's own tag
        /// binding.
        /// </summary>
        public override void GetTagSourceLst()
        {
            this.TagSrcList.Add(new BindData("AlarmList"));
            this.TagSrcList.Add(new BindData("AlarmListCount"));
            this.TagSrcList.Add(new BindData("ChangeFlg"));
            this.TagSrcList.Add(new BindData(this._TagBinding.TagBinding));
        }

        /// <summary>
        /// Left empty: alarm data arrives through the bound properties and UpdateAlarm, not through
        /// this call.
        /// </summary>
        public override void UpdateBinding(object value)
        {
        }

        public void UpdateAlarm()
        {
            // Historical items are not updated here.
            if (ItemType == ItemTypes.Realtime)
            {
                if (AlmList == null)
                {
                    // Fetched only while AlmList is null, so later calls reuse the same list
                    // object.
                    AlmList = (List<TAlmList>)GlobalFunctions.GetBindingValues("GetAlmList");
                    if (listView1 != null) listView1.AlmList = AlmList;
                }

                // Both setters read AlmList and copy entries out of it, so they run under
                // AlmListLock. The count is set before the flag. In AlarmBanner this means that
                // when both change in one call, the change-flag pick replaces the newest-entry
                // pick.
                lock (DataStore.GlobalFunctions.AlmListLock)
                {
                    this.AlarmListCount = AlmList.Count;
                    this.ChangeFlg = GlobalFunctions.AlmChangeFlg;
                }
            }
        }
        #endregion

        #region Font

        public MyFont TextFont
        {
            set
            {
                m_Font = value;
            }
            get
            {
                return m_Font;
            }
        }

        /// <summary>
        /// Keeps the list view's font the same as this control's font.
        /// </summary>
        public override void CreateFont()
        {
            base.CreateFont();
            if (listView1 != null)
                listView1.Font = this.Font;
            Refresh();
        }
	#endregion

        #region Misc. functions

        /// <summary>
        /// A time of 0 gives "". Otherwise the Unix time is converted. When IsPR20 is set, the
        /// global date and time formats are used, joined by a space; otherwise the control's
        /// DateTimeFormat is used.
        /// </summary>
        public string GetDateTimeStr(UInt64 dwTime)
        {
            DateTime tmpTime;

            if (dwTime == 0)
                return "";

            tmpTime = DataStore.DataStore.UnixTimeToDateTime(dwTime);
            if (DataStore.GlobalFunctions.IsPR20)
                return tmpTime.ToString(DataStore.GlobalFunctions.DateFormat, DataStore.GlobalFunctions.DateTimeInfo) + " " + tmpTime.ToString(DataStore.GlobalFunctions.TimeFormat, DataStore.GlobalFunctions.DateTimeInfo);
            else
                return DateTimeFormat.GetDateTimeStrng(tmpTime);

        }

        public string GetAlarmType(TAlmList pAlarm)
        {
            return DataStore.AlarmFunctions.GetAlarmType(pAlarm); 
        }

	#endregion

        #region Dispose

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The font is disposed only inside this branch, when a component container exists.
                if( m_Font != null )
                {
                    m_Font.Dispose();
                    m_Font = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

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
