#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;

using DataStore;
using LanguageTool;
using NetToolKit;

#endregion

namespace ControlsLib
{
    /// <summary>
    /// Historical trend control.
    /// </summary>
   public class HistoricalTrendBox : TrendBase
    {
        #region Variable

        #region >>> Local variable <<<

        //*************************************************************************
        /// <summary> Container. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Get/Set Datalogs data form location. </summary>
        private GlobalFunctions.DataLocations m_DataLocation =
            GlobalFunctions.DataLocations.InternalStorage;

        /// <summary> Data source/Tag source changed flag. </summary>
        private bool PET = false;
        /// <summary> Data source/Tag source changed flag. </summary>
        private bool PST = false;
        /// <summary> HistTrendArea Horizontal offset. </summary>
        private DateTime m_PageStartTime = new DateTime(0);
        /// <summary> Flag if out of limit. </summary>
        private bool OverLimit = false;
        /// <summary> Zoom upper limit. </summary>
        private TimeSpan _Limit = new TimeSpan(0);
        /// <summary> Zoom Slider Grid, per setting.1,2,5 </summary>
        private int m_ZoomSliderGrids = 100;
        /// <summary> Zoom Slider Value, 0 - ZoomSliderGrids. </summary>
        private int m_ZoomSliderValue = 0;
        /// <summary> Output BMP mode. </summary>
        public bool IsOutput = false;
        /// <summary> Show data once. </summary>
        public bool IsOutputDataReady = false;
        /// <summary> Set Cursor IndexValue on Draw(). </summary>
        public bool SetIndexValueOnDraw = false;
        /// <summary> Init once at Draw(). </summary>
        private bool Init_Once = true;
        /// <summary> Data Store. </summary>
        private DataStore.DataStore m_DataStore = null; //131219;
        /// <summary> Pens Data. </summary>
        public CPenData[] m_PenDatas = new CPenData[24];   // one slot for each AI1Data..AI24Data; the trend draws the first m_MaxPens
        /// <summary> Datalog List. </summary>
        private List<string> DataLogList = new List<string>();
        /// <summary> Data Pens List. </summary>
        public List<DataStore.CPenData> FixPens = new List<CPenData>();
        //*************************************************************************

        //*************************************************************************
        /// <summary> Waiting Thread. </summary>
        private Thread WaitThread;
        /// <summary> Stop waiting Thread. </summary>
        private bool m_StopThread = false;
        /// <summary> Last decode time. </summary>
        private DateTime LastTime = DateTime.Now;
        /// <summary> GetHistData forceflg. </summary>
        public bool forceflg = false;
        /// <summary> GetHistData IsDecoding. </summary>
        public bool IsDecoding = false;
        //*************************************************************************

        #endregion


        #region >>> Index variable <<<

        /// <summary> Cursor color. </summary>
        Color m_CursorColor = Color.White;
        /// <summary> Cursor index. </summary>
        int m_CursorIdx = 0;
        /// <summary> Cursor moving flag. </summary>
        bool Input = false;
        /// <summary> Cursor moving flag. </summary>
        bool CanMove = false;
        /// <summary> Index value. </summary>
        double[] m_IndexValues = new double[10];
        /// <summary> Index Time. </summary>
        DateTime m_IndexTime = DateTime.Now;
        /// <summary> Writte IndexTime to Tag. </summary>
        private string m_IndexTimeTag = "";
        /// <summary> Fm OnActiveEvent . </summary>
        int FmActiveEventCnt = 0;
        /// <summary> Zoom Left-Bottom to Right-Top. </summary>
        private Boolean m_ZoomAll = false;
        #endregion


        #region >>> Delegate & Event <<<

        /// <summary> Delegate for start decode. </summary>
        public delegate void StartDecodeDelegate();
        /// <summary> Event for start decode. </summary>
        public event StartDecodeDelegate OnStartDecode;

        /// <summary> Delegate for GetHistData. </summary>
        public delegate void GetHistDataHandler(bool force);

        /// <summary> Delegate for index cursor mouse move. </summary>
        public delegate void IndexValueChangedDelegate();
        /// <summary> Event for index cursor mouse move. </summary>
        public event IndexValueChangedDelegate IndexValueChanged;

        /// <summary> Delegate for index cursor mouse move. </summary>
        public delegate void IndexValueChangeAfterOnDrawDelegate(
            HistoricalTrendBox HistTrend);
        /// <summary> Event for index cursor mouse move. </summary>
        public event IndexValueChangeAfterOnDrawDelegate IndexValueChangeOnDraw;

        /// <summary> Delegate for draw. </summary>
        public delegate void DrawRemarkDelegate(int PgNo,
            HistoricalTrendBox HistTrend, Graphics gx);
        /// <summary> Event for draw. </summary>
        public event DrawRemarkDelegate OnDrawRemark;

        /// <summary> Delegate for draw. </summary>
        public delegate void DrawInputRemarkDelegate(HistoricalTrendBox HistTrend, Graphics gx);
        /// <summary> Event for draw. </summary>
        public event DrawInputRemarkDelegate OnDrawInputRemark;
        #endregion

        public static bool IsLoading_A_Batch = false;
        public static HistoricalTrendBox HT = null;

        /// <summary> No. </summary>
        public int PageNo = 0;
        #endregion      // Variable

        #region Constructor

        /// <summary> Constructor. </summary>
        public HistoricalTrendBox()
        {
            InitializeComponent();

            // The worker thread starts with the control and lives until Dispose sets m_StopThread;
            // as a background thread it does not keep the process alive after the last form closes.
            WaitThread = new Thread(WaitProperties);
            WaitThread.IsBackground = true;
            WaitThread.Priority = ThreadPriority.Lowest;
            WaitThread.Start();
            m_CursorPos = new Point(-1, -1);            //131202
            GlobalFunctions.HTs.Add(this);
        } //Constructor;
        #endregion      // Constructor

        #region 呼叫 Controls Component 製造/清除 的函式

        /// <summary> Clean Up any Resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                // The stop flag is set only on an explicit dispose. components is always created
                // in InitializeComponent.
                m_StopThread = true;    //Stop waiting Thread.
            }
            base.Dispose(disposing);
        } //Dispose;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // HistoricalTrendBox
            // 
            this.components = new System.ComponentModel.Container();
        } //InitializeComponent;
        #endregion

        #endregion

        #region Drawing

        /// <summary> Get/Set Datalogs data form location. </summary>
        public GlobalFunctions.DataLocations DataLocation
        {
            get { return m_DataLocation; }
            set
            {
                if (m_DataLocation == value) return;
                m_DataLocation = value;
            } //set
        } //DataLocation, P;

        /// <summary> ChangeDecodePath. </summary>
        public bool ChangeDecodePath()
        {
            String NewPath;

            if (!m_PRMode) return true;             //只有PR才需要Check

            NewPath = DataStore.GlobalFunctions.DataStorePath + "\\BatchDataLog\\DataLog";

            if (Directory.Exists(NewPath))
            {
                if (TagDataStore != null)
                    TagDataStore.ChangeDecodePath(NewPath);
            }
            else
            {
                GlobalFunctions.ShowMsg(
                   LanguageTool.LangFuncs.GetString("USBMsg"));
                return false;
            } //else if !Directory.Exists, show Msg

            return true;
        } //ChangeDecodePath
 
        /// <summary> Get Page Cycle(Zoom * DataRange). </summary>
        public override TimeSpan GetCycle()
        {                                                               //130801;
            return new TimeSpan(PageEndTime.Ticks - PageStartTime.Ticks);
        } //GetCycle;

        /// <summary> Get PageStartTime. </summary>
        public override DateTime Circular_GetPageSt()
        {
            return m_PageStartTime;
        } //Circular_GetPageSt;

        /// <summary> Pens. </summary>
        public List<MyHistPen> Pens
        {
            get { return _HistPens; }
            set
            {
                _HistPens = value;
                Invalidate();
            } //set
        } //Pens;

        //*********************************************************************
        // Default List
        private void LoadDefaultPens()
        {
            if (_HistPens.Count == 0)
            {
                for (int i = 0; i < m_DeftList.Length; i++)
                {
                    _HistPens.Add(new MyHistPen(m_DeftList[i]));
                } // for;
            } //if _HistPens.Count ==0
        } // LoadDefaultPens;

        //*********************************************************************

        /// <summary> StartTime. </summary>
        public DateTime StartTime
        {
            get
            {
                // Each read re-queries the stores and overwrites m_StartTime and m_EndTime. Before
                // loading, a window of Zoom × Width ending now is reported.
                if(m_Loaded && TagDataStore != null)
                {
                    GetDataTimeRange(ref m_StartTime, ref m_EndTime);
                    return m_StartTime;
                }
                else return DateTime.Now.AddTicks(-1 * m_Zoom.Ticks * Width);
            } //get
        } //StartTime, O;

        /// <summary> EndTime. </summary>
        public DateTime EndTime
        {
            get
            {
                if (m_Loaded && TagDataStore != null)
                {
                    GetDataTimeRange(ref m_StartTime, ref m_EndTime);
                    return m_EndTime;
                }
                else return DateTime.Now;
            } //get
        } //EndTime, O;

        //*********************************************************************
        /// <summary> PageEndTime. </summary>
        public DateTime PageEndTime
        {
            get
            {
                return m_PageEndTime;
            } //get
            set
            {
                m_PageEndTime = value;
                if (!m_Loaded) return;

                m_Speed = GetZoomRate();        //131204
                m_Zoom = m_Speed;

                PET = true;

                GetHistData(false);
            } //set
        } //PageEndTime, RI;

        /// <summary> PageStartTime. </summary>
        public DateTime PageStartTime
        {
            get
            {
                return m_PageStartTime;
            } //get
            set
            {
                m_PageStartTime = value;
                if(m_IsCircular) PageSt = value;
                // Load 時一定是用Decode時間, 不用自訂時間.因為不能修正Str_ET.(?)
                if (!m_Loaded) return;

                m_Speed = GetZoomRate();        //131204
                m_Zoom = m_Speed;

                PST = true;

                GetHistData(false);
            } //set
        } //PageStartTime, WR;

        /// <summary> Calculate Zoom Rate to match the Start/End Time. </summary>
        private TimeSpan GetZoomRate()
        {
            // If either page bound is still zero, the rate falls back to 1 s per dot. Otherwise
            // the page span is split into m_DataRng - 1 gaps between m_DataRng points. Example: a
            // 600 s page with m_DataRng 601 gives 6,000,000,000 / 600 = 10,000,000 ticks, which is
            // 1 s per dot.
            if (m_PageEndTime.Ticks == 0 || m_PageStartTime.Ticks == 0)  //避免開n程式沒Data
                return new TimeSpan(0, 0, 1);

            //Trend所有資料等分之後, 所需時間一定是一個倍數值.
            long ZRate = (m_PageEndTime.Ticks - m_PageStartTime.Ticks) / (m_DataRng - 1);

            return new TimeSpan(ZRate);     //倍數值, 不是TimeSpan基本單位 longTicks;
        } //GetZoomRate
        #endregion

        #region Index Cursor

        //*********************************************************************
        /// <summary> Zoom. </summary>
        public TimeSpan Zoom
        {
            get
            { return m_Speed; } //get
            set
            {
                m_Speed = value;

                if (!m_Loaded) return;
                // In PerDot mode the value is the time per dot, with a floor of 100 ms. In PerPage
                // mode the value is the whole page span, and m_Zoom holds span / m_DataRng.
                // Example: with m_DataRng 600, a 30 s page would be 50 ms per dot, so it is raised
                // to 600 × 100 ms = 60 s.
                if (ZoomMode == ZoomModes.PerDot)
                {   //Minimum 100ms
                    if (m_Speed.Ticks < DataStore.GlobalFunctions.m_100ms.Ticks)
                        m_Speed = DataStore.GlobalFunctions.m_100ms;
                    m_Zoom = m_Speed;       //131201;
                } //if ZoomMode == PerDot;
                else if (ZoomMode == ZoomModes.PerPage)
                {   //改成1Frame per Second <<<
                    if(m_DataRng != 0)
                    {   //判斷顯示筆數 已算出來(在Load裡面算)
                        if (m_Speed.Ticks / m_DataRng < DataStore.GlobalFunctions.m_100ms.Ticks)
                            m_Speed = new TimeSpan(DataStore.GlobalFunctions.m_100ms.Ticks * m_DataRng);
                        
                        m_Zoom = new TimeSpan(m_Speed.Ticks / m_DataRng);   //131201;
                        PageZoom = value;       //131202
                    } //if m_DataRng
                } //else if ZoomMode == PerPager;

                //*** Check upper limit ***
                long MaxZRate = 24192000000000;  //Maximum value 672hr * 10000000Tick = 24192000000000;
                // The per-page cap is the larger of 672 h and 3600 s × m_DataRng × 2 in ticks.
                // Example: m_DataRng 600 gives 43,200,000,000,000 ticks, which exceeds the 672 h
                // value of 24,192,000,000,000, so it becomes the cap.
                long PageLimit = 36000000000 * m_DataRng * 2; //Page Limit = 3600sec * Range * 2cm;
                if (PageLimit > MaxZRate) MaxZRate = PageLimit;        //每Page最大時間.                
                if (ZoomMode == ZoomModes.PerDot)
                {   //最大值不能大於672H
                    // A page over the cap is not clamped to the cap. It resets to 100 ms per dot,
                    // which is the finest zoom.
                    if (m_Speed.Ticks * m_DataRng > MaxZRate)
                    { m_Speed = DataStore.GlobalFunctions.m_100ms; m_Zoom = m_Speed; } //ms;
                } //if ZoomMode == PerDot;
                else if (ZoomMode == ZoomModes.PerPage)
                {   //Page不超過672Hr
                    if (m_Speed.Ticks > MaxZRate)
                    { m_Speed = new TimeSpan(DataStore.GlobalFunctions.m_100ms.Ticks * m_DataRng); 
                        m_Zoom = new TimeSpan(m_Speed.Ticks / m_DataRng); }           
                } //else if ZoomMode == PerPager;

                // After properties are initialised, any zoom change re-centres the page on
                // IndexTime through SetStartTime.
                if (m_PropInited) SetStartTime();       //130805;
            } //set
        } //Zoom, RWS;

        /// <summary> Check Zoom limit. </summary>
        private DialogResult CheckLimit() //Check Limit.
        {
            DialogResult Result = DialogResult.OK;

            if (_Limit.Ticks == 36000000000)
                Result = DataStore.GlobalFunctions.ShowMsg(DataStore.GlobalFunctions.ChangeZoomMsg, "",
                    MessageBoxButtons.YesNo);
            else
                Result = DataStore.GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("MaxZoomMsg"), "",
                    MessageBoxButtons.OK);

            return Result;
        } //CheckLimit;

        /// <summary> Zoom mode. </summary>
        public ZoomModes ZoomMode
        {
            get { return _ZoomMode; } //get
            set
            {
                if (_ZoomMode == value) return;
                _ZoomMode = value;
            } //set
        } //ZoomMode, RWS;

        /// <summary> Zoom Slider Grid, per setting.1,2,5. </summary>
        public int ZoomSliderGrids
        {
            set { m_ZoomSliderGrids = value; }
            get { return m_ZoomSliderGrids; }
        } //ZoomSliderGrids, RWS;

        /// <summary> Zoom Slider Value, 0 - ZoomSliderGrids. </summary>
        public int ZoomSliderValue
        {
            set
            {
                m_ZoomSliderValue = value;
                if (m_Loaded)
                {   //Trend有初始化
                    // The slider maps linearly onto the logged range. In PerDot it maps onto range
                    // / m_DataRng per dot. Example: a 10 h range with 100 grids at value 25 gives
                    // a 2.5 h page in PerPage mode.
                    long RngTicks = m_EndTime.Ticks - m_StartTime.Ticks;
                    if (this.ZoomMode == ZoomModes.PerDot)
                        RngTicks = RngTicks / m_DataRng;

                    TimeSpan Tspan = new TimeSpan(RngTicks * m_ZoomSliderValue
                        / m_ZoomSliderGrids);

                    // If IndexTime is not beyond m_Half1 steps of the candidate span, the zoom
                    // falls back to 100 ms instead of the slider value.
                    if (IndexTime.Ticks > Tspan.Ticks * m_Half1)
                    {
                        Zoom = new TimeSpan(RngTicks * this.m_ZoomSliderValue
                            / this.m_ZoomSliderGrids);

                        if (m_ZoomSliderValue < 0 && RngTicks > 0)
                        {
                            m_ZoomSliderValue = (int)(Zoom.Ticks / RngTicks);
                            if (m_ZoomSliderValue == 0) m_ZoomSliderValue = 1;
                        } //if

                    }
                    else Zoom = DataStore.GlobalFunctions.m_100ms;
                }
            } //set
            get { return m_ZoomSliderValue; } //get
        } //ZoomSliderValue, RWS;
        #endregion

        #region *** New Layer ***

        #region Set P/G function.
        public override void Set_PR20_Cfg(int _Direct, int _Color)
        {
            base.Set_PR20_Cfg(_Direct, _Color);

            if (_Color == 0) CursorColor = Color.White;
            else CursorColor = Color.Black;
        }
        #endregion

        #region Draw
        /// <summary> Do when Paint. </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            HistTrendPaint(pe.Graphics);
        } //OnPaint;

        /// <summary> Draw on gx Graphics. </summary>
        public override void Draw(Graphics gx)
        {   //for Delegate Function. 20130516
            // TestBmp is re-rendered only when CanPaint is set, which happens after a decode.
            // Other draws just blit the cached bitmap, so cursor moves cost no full redraw.
            Graphics g = Graphics.FromImage(TestBmp);

            if (CanPaint)
            {   //在可以Paint時才動作.

                CanPaint = false;

                base.Draw(g);

                HistTrendPaint(g);

                if (OnDrawRemark != null) OnDrawRemark(PageNo, this, g);
            }
            gx.DrawImage(TestBmp, CtrlPos.X, CtrlPos.Y);
            g.Dispose();

            //AlarmData and IndexAlarm must use ntk;
            if (!Input)
            { //Forbidden draw cursor when tag drawer proc.
                if (!IsOutput)
                    DrawCursor(gx, m_CursorPos, m_rectBkg);
                if (IndexValueChangeOnDraw != null)
                {
                    // IndexValueChangeOnDraw fires once per SetIndexValueOnDraw request, and the
                    // flag is cleared before the handler runs.
                    if (this.SetIndexValueOnDraw)
                    {
                        this.SetIndexValueOnDraw = false;
                        IndexValueChangeOnDraw(this);
                    } //if this.SetIndexValueOnDraw;
                } //if IndexValueChangeOnDraw;
            } //if !Input

            if (OnDrawInputRemark != null) OnDrawInputRemark(this, gx);
        } //Draw;
       
        /// <summary> Paint Histry Trend. </summary>
        public void HistTrendPaint(Graphics g)
        {
            // TrendBox_Load runs once, on the first paint, and that sets m_Loaded. Until then the
            // time and zoom setters only store their values.
            if (Init_Once)
            {
                Init_Once = false;
                TrendBox_Load(null, null);
            }

            m_Pen = Pens.ToArray(); //Pens;             

            // A zero page start means none has been set, so it is derived as Zoom × m_DataRng
            // before the page end.
            if (PageStartTime.Ticks == 0) //初始值
                m_PageStartTime = m_PageEndTime.AddTicks(-1 * Zoom.Ticks * m_DataRng);
            //當使用SET預設時間無法畫出內容, 因在setOwner時放入<<<

            SetZoomStr(m_Speed);

            if (m_IsCircular) m_rectTrend = new Rectangle(0, 0, Width, Height);       //131204

            if (!IsOutput)
                DrawZoomRate(m_ZoomStr, g, new Rectangle(0, 0, m_rectTrend.Width, m_rectTrend.Height));
        } //HistTrendPaint;

        //*********************************************************************
        /// <summary> DataStore. </summary>
        public DataStore.DataStore TagDataStore
        {
            get { return m_DataStore; }
            set { m_DataStore = value; }
        } //TagDataStore, RWState; //131219
        #endregion // Drawing

        #region Pen Property
        /// <summary> AI1Ptr. </summary>
        public CPenData AI1Data { get { return m_PenDatas[0]; } set { m_PenDatas[0] = value; } }
        /// <summary> AI2Ptr. </summary>
        public CPenData AI2Data { get { return m_PenDatas[1]; } set { m_PenDatas[1] = value; } }
        /// <summary> AI3Ptr. </summary>
        public CPenData AI3Data { get { return m_PenDatas[2]; } set { m_PenDatas[2] = value; } }
        /// <summary> AI4Ptr. </summary>
        public CPenData AI4Data { get { return m_PenDatas[3]; } set { m_PenDatas[3] = value; } }
        /// <summary> AI5Ptr. </summary>
        public CPenData AI5Data { get { return m_PenDatas[4]; } set { m_PenDatas[4] = value; } }
        /// <summary> AI6Ptr. </summary>
        public CPenData AI6Data { get { return m_PenDatas[5]; } set { m_PenDatas[5] = value; } }
        /// <summary> AI7Ptr. </summary>
        public CPenData AI7Data { get { return m_PenDatas[6]; } set { m_PenDatas[6] = value; } }
        /// <summary> AI8Ptr. </summary>
        public CPenData AI8Data { get { return m_PenDatas[7]; } set { m_PenDatas[7] = value; } }
        /// <summary> AI9Ptr. </summary>
        public CPenData AI9Data { get { return m_PenDatas[8]; } set { m_PenDatas[8] = value; } }
        /// <summary> AI10Ptr. </summary>
        public CPenData AI10Data { get { return m_PenDatas[9]; } set { m_PenDatas[9] = value; } }
 
        /// <summary> AI11Ptr. </summary>
        public CPenData AI11Data { get { return m_PenDatas[10]; } set { m_PenDatas[10] = value; } }
        /// <summary> AI12Ptr. </summary>
        public CPenData AI12Data { get { return m_PenDatas[11]; } set { m_PenDatas[11] = value; } }
        /// <summary> AI13Ptr. </summary>
        public CPenData AI13Data { get { return m_PenDatas[12]; } set { m_PenDatas[12] = value; } }
        /// <summary> AI14Ptr. </summary>
        public CPenData AI14Data { get { return m_PenDatas[13]; } set { m_PenDatas[13] = value; } }
        /// <summary> AI15Ptr. </summary>
        public CPenData AI15Data { get { return m_PenDatas[14]; } set { m_PenDatas[14] = value; } }

        /// <summary> AI16Ptr. </summary>
        public CPenData AI16Data { get { return m_PenDatas[15]; } set { m_PenDatas[15] = value; } }
        /// <summary> AI17Ptr. </summary>
        public CPenData AI17Data { get { return m_PenDatas[16]; } set { m_PenDatas[16] = value; } }
        /// <summary> AI18Ptr. </summary>
        public CPenData AI18Data { get { return m_PenDatas[17]; } set { m_PenDatas[17] = value; } }
        /// <summary> AI19Ptr. </summary>
        public CPenData AI19Data { get { return m_PenDatas[18]; } set { m_PenDatas[18] = value; } }
        /// <summary> AI20Ptr. </summary>
        public CPenData AI20Data { get { return m_PenDatas[19]; } set { m_PenDatas[19] = value; } }

        /// <summary> AI21Ptr. </summary>
        public CPenData AI21Data { get { return m_PenDatas[20]; } set { m_PenDatas[20] = value; } }
        /// <summary> AI22Ptr. </summary>
        public CPenData AI22Data { get { return m_PenDatas[21]; } set { m_PenDatas[21] = value; } }
        /// <summary> AI23Ptr. </summary>
        public CPenData AI23Data { get { return m_PenDatas[22]; } set { m_PenDatas[22] = value; } }
        /// <summary> AI24Ptr. </summary>
        public CPenData AI24Data { get { return m_PenDatas[23]; } set { m_PenDatas[23] = value; } }
        #endregion

        #region TagBinding/TagDataStore

        /// <summary> Get TagSourceList. </summary>
        public override void GetTagSourceLst()
        {
            for (int i = 0; i < Pens.Count; i++)
            {   //Get Tag list from Pens;
                if (Pens[i].DataSource != "")
                    TagSrcList.Add(new BindData(Pens[i].DataSource));
            } //for Each Pen;
            TagSrcList.Add(new BindData(_TagBinding.TagBinding));
        } //GetTagSourceLst;

        /// <summary> UpdateBinding. </summary>
        public override void InitialControl()
        {
            UpdateBinding(null);
        } //InitialControl;

        /// <summary> Update binding dataSource to bindable property. </summary>
        public override void UpdateBinding(Object value)
        {
            int i, j;

            // Binding happens once. Once TagDataStore is set, later calls return immediately.
            if (TagDataStore != null)
                return;

            TagDataStore = (DataStore.DataStore)GlobalFunctions.
                GetBindingValues("TagDataStore");
            //there are 20 CPenData in DataStore, but there are 10 CPenDates in HT..
            //we need to link them out;
            
            if (TagDataStore == null) return;

            if (GlobalFunctions.DataLogList.Count == 0)
                DataStore.GlobalFunctions.UpdateDataLogList(DataStore.GlobalFunctions.DataLogs,
                    GlobalFunctions.DataLogList);
            
            i = 0; j = 0;
                //此時還有10個Source但在DataStore的最後一個應為HideData
            while (j < m_TagSrcLst.Count - 1)
            // ^^^5/6 m_TagSrcLst.Count是 Pen數+1(Hide數), -1 是因為最後一個是"HideData"???
            {                                  
                i = GlobalFunctions.DataLogList.IndexOf(m_TagSrcLst[j].m_TagSource);
                // A source that no data log records leaves the pen without data.
                if (i >= 0) m_PenDatas[j] = TagDataStore.m_Pens[i];	

                //for binding property data and read , but not for cleaning buffer
                if (m_PenDatas[j] != null && !FixPens.Contains(m_PenDatas[j]))
                   FixPens.Add(m_PenDatas[j]);              //Add it once.

                j++;
            } //while;

            // The zoom limit comes from the first linked pen whose Speed is 1 (1 h) or at least 10
            // (24 h). Pens with other speeds leave _Limit unchanged.
            for (j = 0; j < Pens.Count; j++)
            { //Calculate range limit for different Pen speed.
                if (m_PenDatas[j] == null) continue;    //No Pen Data.

                if (m_PenDatas[j].Speed == 1)
                {   //0.1 sec
                    _Limit = new TimeSpan(36000000000);   //1hr = 36000000000, ((3600Sec * Rng * 2)))
                    break;
                }
                else if (m_PenDatas[j].Speed >= 10)      //1 sec or more
                {
                    _Limit = new TimeSpan(864000000000);  //24hr = 36000000000 *24        
                    break;
                }
            } //for j Pen;
        } //UpdateBinding;
   
        /// <summary> Get data time range. </summary>
        private void GetDataTimeRange(ref DateTime dtST, ref DateTime dtET)
        {
            //*** Record data range ***
            //保留一份Pens.Data Copy, 只取出有效的資料. 
            //********
            DataStore.GlobalFunctions.PausePage(true);
            TagDataStore.FixPageData(FixPens.ToArray());

            DateTime dt1 = DateTime.Now;
            DateTime dt2 = new DateTime(0);
            DateTime penST = new DateTime(0);
            DateTime penET = new DateTime(0);
            //***
            for (int i = 0; i < m_PenDatas.Length; i++)
            {
                if (m_PenDatas[i] == null || m_PenDatas[i].Trigger == 0) continue;
                    
                m_PenDatas[i].GetTimeRange(ref penST, ref penET);        
                dt1 = penST;
                dt2 = penET;
                break;
            } //for pen;

            dtST = dt1;
            dtET = dt2;

            // Stamps before the year 2000 are treated as no data and replaced by the current time.
            if (dtST.Year < 2000)
                dtST = DateTime.Now; //<<<Find Suitable start time!!<<<

            if (dtET.Year < 2000)
                dtET = DateTime.Now; //<<<Find Suitable start time!!<<<        

            DataStore.GlobalFunctions.PausePage(false);
        } //GetDataTimeRange;
   
        /// <summary> Independence thread to wait properties inited. </summary>
        private void WaitProperties()
        {
            // The worker polls every 100 ms and stops within one poll after Dispose raises
            // m_StopThread.
            while (!m_StopThread)  //Loop.
            {   //Wait TagSource and read;
                Thread.Sleep(100);

                // This runs on the low-priority worker thread. Decoding is marshalled onto the UI
                // thread of the static HT instance with Invoke, because GetHistDataA touches
                // controls and repaints. HT is set in GetHistData before IsDecoding becomes true,
                // so it is never null here.
                if (IsDecoding)
                    HT.Invoke(new GetHistDataHandler(GetHistDataA), false);
            } //while (!m_StopThread)
                
        } //WaitProperties;

        /// <summary> Clear data buffer. </summary>
        public void ClearDataBuf()
        {
            for (int i = 0; i < Pens.Count; i++)
            {
                if (Pens[i].DataSource != "")
                {
                    for (int j = 0; j < m_DataRng; j++)
                    {
                        m_HistData[i].SetValue(DataStore.GlobalFunctions.NULL_DATA, j);
                        m_HistData_V[i].SetValue(DataStore.GlobalFunctions.NULL_DATA, j);
                        m_HistData_T[i][j] = 0;
                    }//for m_DataRng;
                }                
            } //for Pens;
        } //ClearDataBuf;

        /// <summary> Reloads the pages up to the newest recorded data. </summary>
        public void UpdateHist(ZoomModes ZmMd, TimeSpan Zm)
        {
            UpdateHist(ZmMd, Zm, 0, 0);
        }

        /// <summary> Update data depand on start && end time. </summary>
        public void UpdateHist(ZoomModes ZmMd, TimeSpan Zm, ulong _StartTime, ulong _EndTime)
        {
            ClearDataBuf();

            DateTime dtT, dtSt=new DateTime(0);
            // An end time of 0 means read everything, with the end taken from the store. A batch
            // load uses the given end time once and then clears the static flag.
            if (_EndTime == 0) //MVBClient =0; Read all.
                dtT = TagDataStore.FixPageData(FixPens.ToArray());
            else
            {
                if (IsLoading_A_Batch)
                {
                    IsLoading_A_Batch = false;
                    dtT = DataStore.DataStore.UnixTimeToDateTime(_EndTime);
                }
                else {
                    if (ZmMd == ZoomModes.PerDot)
                        dtT = TagDataStore.FixPageData(FixPens.ToArray());
                    else // if (ZmMd == ZoomModes.PerPage)
                        dtT = DataStore.DataStore.UnixTimeToDateTime(_EndTime);
                }

                dtSt = DataStore.DataStore.UnixTimeToDateTime(_StartTime);                
            } // else

            // A zero FILETIME end falls back to the current time.
            if (dtT.ToFileTimeUtc() == 0)
                dtT = DateTime.Now;

            // PageEndTime is set first so the zoom rate exists before the start is derived.
            // _ZoomMode is written directly because the ZoomMode setter path assumes a correct
            // Zoom.
            PageEndTime = dtT;      //For load, need calculate Zoom Tick first.
            _ZoomMode = ZmMd;       //不使用set, 因Zoom還不正確.

            if (ZmMd == ZoomModes.PerDot)
            { //ZoomIn, ZoomOut.
                if (m_IsCircular)
                {
                    PageStartTime = dtSt;
                    PageEndTime = dtSt.Add(new TimeSpan(Zm.Ticks * m_DataRng));
                    //Looping trigger:AI0Data change...
                }
                else
                {
                    PageStartTime = dtT.Subtract(new TimeSpan(Zm.Ticks * m_DataRng));
                    m_Speed = Zm;
                    m_Zoom = m_Speed;       //131203;
                }
                
            }
            else // if (ZmMd == ZoomModes.PerPage)
            { //Zoom In, Zoom Out.
                PageStartTime = dtT.Subtract(Zm);
                // In PerPage mode Zm is the whole page. The per-dot speed is Zm / m_DataRng.
                m_Speed = new TimeSpan(Zm.Ticks / m_DataRng);
                PageZoom = Zm;      //131202
                SetZoomStr(Zm);     //131202
            }
        } //UpdateHist;
        
        /// <summary> Check Time. </summary>
        public bool CheckTime()
        {
            if (DataStore.GlobalFunctions.IsPR20) return true;

            if (GlobalFunctions.OperateByUser &&
                DateTime.Now.Ticks - LastTime.Ticks < TimeSpan.TicksPerMillisecond * 1000) //1 sec
            {   //DateTime.Now.Ticks - LastTime.Ticks 預設值應為負數
                return false; //小於1秒鐘不允許.
            } //if OpBU

            if (!GlobalFunctions.OperateByUser &&
                DateTime.Now.Ticks - LastTime.Ticks < TimeSpan.TicksPerMillisecond * 10000) //10 sec
            {   
                return false; //小於10秒鐘不允許.
            } //if !OpBU

            return true;
        } //CheckTime;

        /// <summary> Wake up the Wait thread get Data. </summary>
        public void GetHistData(bool force)
        {
            /* 20140512		1. 解C:\CF存取軟體 Time Change 時, HisTrend的刷新 Bug.
             * 2. HisList若沒有點到刷新鈕也會刷新 Bug.
             * 3. HisTrend的刷新在FastTrend有影響Bug => 若fm寫 histTrend.forceflg = false; 影響XRN.是因為XRN的testbmp所導致！
             * 20140428
             *
            /* 20140512 3. starttime > endtime  , 20090101 .
             * 
            /* 20140513 IndexValueChanged核對 HistoricRecorder和自行呼叫結果.
             * 
            /* 20140513 HisTrend Cursor IndexValue Bug, 使用Control地方 撰寫Event Index_OnValueChanged 
                Handle Drag Data. 
            /* 20140521 newly Index_OnValueChanged::OnIndexValueChanged->IndexValueChanged
             
            /* 20140911 解: m_Trend.e.TimeChange()時, StartTime 不等於EndTime的Bug,
            /* 20140918 壓 ESC 鍵.
            /* 20140917 檢視為何User 使用當下時間, Dispose時來不及改檔時.
            /* 20140923 增加快按模式.
            /* 20140924 增加 表格 模式.
            /* 20141104 Skip TagRead State when Zoom, change Page
             */

            if (DataStore.GlobalFunctions.TimeChangedBack)
            {
                DataStore.GlobalFunctions.TimeChangedBack = false;
                LastTime = DateTime.Now.Subtract(TimeSpan.FromSeconds(1));
            } //if TimeChangedBack;

            // Requests are throttled on LastTime, which is set when a decode finishes. User
            // operations must be at least 1 s apart and other callers at least 10 s; PR20 devices
            // skip both checks.
            if (!DataStore.GlobalFunctions.IsPR20)       //非PR20系列採此.
            if (GlobalFunctions.OperateByUser)
            { if((DateTime.Now.Ticks - LastTime.Ticks) < TimeSpan.TicksPerMillisecond * 1000)
                    return; } //OperateByUser condition;
            else if((DateTime.Now.Ticks - LastTime.Ticks) < TimeSpan.TicksPerMillisecond * 10000) //10sec
                return; //Batch Report condition;

            if (!m_PropInited || IsDecoding) return;

            // A non-forced request decodes only after both PageStartTime and PageEndTime have been
            // set since the last decode. Navigation methods write the m_ fields directly and pass
            // force = true instead.
            if ((!PST || !PET) && !force)
            {
                IsDecoding = false;
                return;
            }

            // An unloaded control or an inverted window (start after end) cancels the request
            // without decoding.
            if (!m_Loaded || (PageStartTime.Ticks > PageEndTime.Ticks))
            {
                IsDecoding = false;
                return;
            } //if (!m_Loaded)

            // GetHistData does not decode. It only sets IsDecoding, and the waiting thread picks
            // that up within about 100 ms and runs GetHistDataA. While IsDecoding stays true,
            // later requests return at the m_PropInited/IsDecoding check.
            HT = this;
            IsDecoding = true; //If start decodig, this flag
           
            if (OnStartDecode != null)  //If from outside decoding what to do first
                OnStartDecode();
            
            // IsDumping and the paused page stay set until GetHistDataA finishes and clears them.
            DataStore.GlobalFunctions.IsDumping = true;
            DataStore.GlobalFunctions.PausePage(true);
        } //GetHistData;

        /// <summary> Get historical data. </summary>
        public void GetHistDataA(bool force)
        {            
            if (TagDataStore != null)
            { //Update Historical Data
                #region >>> DataStore.Decode <<<
                int DissolvedData = 0;
                for (int i = 0; i < Pens.Count; i++)
                {
                    DataStore.GlobalFunctions.ShowProgressDlg(i, Pens.Count, TagDataStore.dlg);
                    if (Pens[i].DataSource != "" && m_PenDatas[i] != null)
                    {   //Decode, Put data to array for CPen.ID.m_HistData.绘图更新
                        // Only the first pen with a data source adjusts the page window. All later
                        // pens decode against that same PageStartTime and Zoom, so every pen
                        // shares one time axis.
                        if (DissolvedData == 0)
                        {   //Re-calculate StartTime/EndTime
                            DissolvedData++;

                            DateTime TempST = PageStartTime;        //預設同步PageStartTime...
                            DateTime TempET = PageEndTime;          //預設同步PageEndTime...

                            if (TempST.Ticks < TempET.Ticks && Zoom.Ticks > 0)
                                m_PenDatas[i].CheckTime(ref TempST, ref TempET, Zoom.Ticks);

                            // The PageStartTime and PageEndTime setters below recompute m_Zoom
                            // from the span with GetZoomRate. The zoom is saved here and restored
                            // afterwards so the pen's CheckTime adjustment cannot change the
                            // per-dot rate. Their GetHistData calls return at once because
                            // IsDecoding is already true.
                            TimeSpan TempSpan = m_Zoom;     //131216
                            PageStartTime = TempST;
                            PageEndTime = TempET;
                            m_Speed = TempSpan;
                            m_Zoom = m_Speed;               //131216
                        } // if DissolvedData;
                        
                        m_PenDatas[i].Decode(PageStartTime, m_HistData[i], m_HistData_V[i],
                            m_HistData_T[i], m_DataRng, Zoom.Ticks, false);
                    } //if other Pen
                    Thread.Sleep(1);
                } //for Pens;
                DataStore.GlobalFunctions.ShowProgressDlg(Pens.Count, Pens.Count, TagDataStore.dlg);
                //Update Pens and cursor
                #endregion
            }

            Refresh();      //preview Historical Data and clean the frame.  

            if (m_IsCircular)
            {
                m_CursorAngle = Math.PI / 2;
                SetCursor(0, 0, false, true);
            } //if Circular;
            else
            {
                int tempCtrX = m_rectTrend.Left + m_Half1 - 1;
                int tempCtrY = m_rectTrend.Top + m_Half2;                
                SetCursor(tempCtrX, tempCtrY, false, false);
            } //not Circular;

            this.SetIndexValueOnDraw = true;
            
            // PST and PET are cleared before CanPaint is raised, so the next Draw renders this
            // decode with both flags reset and a later setter starts a new request cleanly.
            PST = false; PET = false;       //<- Must in front of CanPaint;
            CanPaint = true;
            IsDecoding = false; //flag to end this function.

            if (IsOutput) IsOutputDataReady = true;

            DataStore.GlobalFunctions.PausePage(false);

            DataStore.GlobalFunctions.IsDumping = false;

            if (TagDataStore != null)
            {
                TagDataStore.dlg.HideDlg();
            }
            LastTime = DateTime.Now;  //20140512				
        } //GetHistDataA;
        #endregion Drawing

        #region Cursor Function

        /// <summary> Cursor color. </summary>
        public Color CursorColor
        {
            get { return m_CursorColor; } //get
            set { m_CursorColor = value; } //set
        } //CursorColor, RWSP;

        /// <summary> Draw cursor to target. </summary>
        private void DrawCursor(Point pt, Rectangle rect)
        {
            if (this.Direction == Directs.Horizontal && (pt.X < 0 || pt.X > rect.Width))
                return;
            if (this.Direction == Directs.Vertical && (pt.Y < 0 || pt.Y > rect.Height))
                return;

            rect.Offset(CtrlPos.X, CtrlPos.Y);

            if (ParentFm == null) return;
            Graphics gs = ParentFm.CreateGraphics();
            MyGdi.DrawCursor(pt, rect, CursorColor, gs, (int)this.Direction);
            gs.Dispose();
        } //DrawCursor;

        /// <summary> Draw cursor to Graphics. </summary>
        private void DrawCursor(Graphics g, Point pt, Rectangle rect)
        {
            if (this.Direction == Directs.Horizontal && (pt.X < 0 || pt.X > rect.Width))
                return;
            if (this.Direction == Directs.Vertical && (pt.Y < 0 || pt.Y > rect.Height))
                return;

            if (m_IsCircular)
            {
                Circular_DrawCursor(g, CursorColor, ptCenter, pt);
            }
            else
            {
                rect.Offset(CtrlPos.X, CtrlPos.Y);

                if (this.Direction == Directs.Horizontal)
                    g.DrawLine(GlobalFunctions.GetPen(CursorColor, 1f), rect.X + pt.X,
                        rect.Top, rect.X + pt.X, rect.Bottom - 1);
                else //H_Trend:Vertical
                    g.DrawLine(GlobalFunctions.GetPen(CursorColor, 1f), rect.Left,
                        rect.Y + pt.Y, rect.Right, rect.Y + pt.Y);
            }
        } //DrawCursor;

        /// <summary> Check the X, Y value of current cursor and update
        /// CursorIndex and CursorIndexValue. </summary>
        private void SetCursor(int X, int Y)
        {
            SetCursor(X, Y, true, false);
        } //SetCursor;

        /// <summary> Check the X, Y value of current cursor and update
        /// CursorIndex and CursorIndexValue. </summary>
        private void SetCursor(int X, int Y, bool drawflg, bool SkipPoint)
        {
            m_CursorPos = new Point(X, Y);

            if (m_IsCircular)
            {                
                if (!SkipPoint)
                    m_CursorAngle = Circular_GetCursorAngle(m_CursorPos);

                // The circular index is shifted back by one, and index 0 wraps to m_DataRng - 1.
                m_CursorIdx = Circular_AngleToIndex(ref m_CursorAngle);
                if (m_CursorIdx == 0)   m_CursorIdx = m_DataRng - 1;
                else                    m_CursorIdx--;
            } //if Circular;
            else
            {
                // In horizontal layout the index equals X. In vertical layout it counts from the
                // bottom, so Y = 0 maps to the last index, m_DataRng - 1.
                if (this.Direction == Directs.Horizontal)
                    m_CursorIdx = X;
                else
                    m_CursorIdx = m_DataRng - Y - 1;
                // A cursor dragged past the right or top edge stays on the last index.
                if (m_CursorIdx >= m_DataRng) m_CursorIdx = m_DataRng - 1;
            }

            // The cursor time comes from pen 0's stored FILETIME stamp at that index when one
            // exists. Otherwise it is computed as page start + index × Zoom. Example: index 30 at
            // 1 s per dot gives page start + 30 s.
            if (m_CursorIdx >= 0 && m_HistData_T[0][m_CursorIdx] != 0)
            {
                m_IndexTime = DataStore.DataStore.NTtoDST(
                    DateTime.FromFileTimeUtc((long)m_HistData_T[0][m_CursorIdx]).Ticks);
            }
            else
                m_IndexTime = m_PageStartTime.AddTicks(m_CursorIdx * Zoom.Ticks);

            // Every cursor update, including each mouse move while dragging, writes the index time
            // and each pen's value to their bound tags when those tag names are non-empty.
            if (IndexTimeTag != "") //Write IndexTime to specifed tag. @20130524
                GlobalFunctions.CallSysFunc(this, "WriteTag",
                    GlobalFunctions.GetTagIndex(IndexTimeTag),
                    IndexTime.ToString(DateFormat,
                        DataStore.GlobalFunctions.DateTimeInfo) + " " +
                    IndexTime.ToString(DataStore.GlobalFunctions.TimeFormat,
                        DataStore.GlobalFunctions.DateTimeInfo));

            // m_IndexValues has 10 slots. Only slots below Pens.Count are updated, and the rest
            // keep their last values.
            for (int i = 0; i < m_IndexValues.Length; i++)          //保留供p/g對映
            {
                if (m_CursorIdx >= 0)
                {
                    if (i < Pens.Count)             //動態註解可簡化結構
                    {
                        m_IndexValues[i] = m_HistData_V[i][m_CursorIdx];                        
                        if (Pens[i].TagBinding != "") //Write index value to specified tag.
                            GlobalFunctions.CallSysFunc(this, "WriteTag",
                            GlobalFunctions.GetTagIndex(Pens[i].TagBinding),
                            m_HistData_V[i][m_CursorIdx]);
                    } //if(i<Pens.Count)
                } //if(this.m_CursorIdx >= 0...)
            } //for 10;

            if (drawflg)
            {
                SetIndexValueOnDraw = true;
                // Drawing directly on the parent form gives immediate cursor feedback during a
                // drag instead of waiting for a paint message.
                Graphics g = ParentFm.CreateGraphics();

                Draw(g);                            //軟st時, 滑鼠滾動會不及時.

                g.Dispose();
            }; //Repaint.

            if (IndexValueChanged != null)
                IndexValueChanged();
        } //SetCursor;

        /// <summary> Set Input mode. </summary>
        public void SetInputMode(bool flg)
        {
            Input = flg;
            this.Refresh();
        } //SetInputMode;

        /// <summary> Do when mouse down. </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Input)
            {
                if (e.Button == MouseButtons.Left)
                {
                    CanMove = true;
                    MouseDown = new Point(e.X - CtrlPos.X, e.Y - CtrlPos.Y);
                    SetCursor(MouseDown.X, MouseDown.Y);
                }
            }
            base.OnMouseDown(e);
        } //OnMouseDown;

        /// <summary> Do when mouse up. </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                CanMove = false;

            base.OnMouseUp(e);
        } //OnMouseUp;

        /// <summary> Do when mouse move. </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (CanMove)
                SetCursor(e.X - CtrlPos.X, e.Y - CtrlPos.Y);

            base.OnMouseMove(e);
        } //OnMouseMove;

        /// <summary> Cursor index value. </summary>
        public double[] IndexValues
        {
            get { return m_IndexValues; } //get
        } //IndexValues, ROS;

        /// <summary> Cursor IndexTime. </summary>
        public DateTime IndexTime
        {
            get { return m_IndexTime; } //get
            set
            {
                m_IndexTime = value;
                if (m_Loaded)
                {
                    SetStartTime();
                }
            } //set
        } //IndexTime,

        /// <summary> Cursor IndexTime. </summary>
        public String IndexTimeTag
        {
            get { return m_IndexTimeTag; } //get
            set { m_IndexTimeTag = value; } //set
        } //IndexTimeTag, RWSP;
        #endregion

        #region User Operate!

        /// <summary> Set ZoomRate. </summary>
        public void SetZoomRate()
        {
            SetZoomDlg SetZmDlg = new SetZoomDlg();

            long zr = Zoom.Ticks;
            int ZmMd = 0;
            if (ZoomMode == ZoomModes.PerPage)
            {   //1: 表格, 0: 趨勢;
                zr = PageZoom.Ticks;
                ZmMd = 1;
            } //if

            SetZmDlg.SetZoomRate(zr, ZmMd);

            if (SetZmDlg.ShowDialog() == DialogResult.OK)
            {
                if (!ChangeDecodePath()) return;                   //先判斷再做數值設定

                if (SetZmDlg.ZoomMode == 0)
                    _ZoomMode = ZoomModes.PerDot;
                else
                    _ZoomMode = ZoomModes.PerPage;

                long NewZoomRate = SetZmDlg.ZoomRate;

                // The dialog gives PerDot rates per dot. They are scaled to a page span here to
                // compare with _Limit. Answering No keeps the requested rate, and any other answer
                // caps it at _Limit.
                if (ZoomMode == ZoomModes.PerDot)
                    NewZoomRate = SetZmDlg.ZoomRate * m_DataRng;

                if (!DataStore.GlobalFunctions.IsPR20)
                {
                    if (NewZoomRate > _Limit.Ticks)
                    {
                        DialogResult DlgResult = CheckLimit();
                        if (DlgResult != DialogResult.No)   //No represent continue zoom
                        {                                   //OK: max, Cancel
                            // In PerDot mode the cap is converted back to a per-dot value.
                            SetZmDlg.ZoomRate = _Limit.Ticks;
                            if (ZoomMode == ZoomModes.PerDot)
                                SetZmDlg.ZoomRate = SetZmDlg.ZoomRate / m_DataRng;
                        } //if
                    } //if over limit
                } //if !IsPR20

                Zoom = new TimeSpan(SetZmDlg.ZoomRate);
            } //Set Zoom Rate.      
        } //SetZoomRate;

        /// <summary> Set ZoomRate. </summary>
        public void SetZoomRate(TimeSpan Zm, Boolean IsDot)
        {
            if (IsDot)
                _ZoomMode = ZoomModes.PerDot;
            else
                _ZoomMode = ZoomModes.PerPage;

            Zoom = Zm;
        } //SetZoomRate overloaded;

        /// <summary> Search By Time. </summary>
        public void SearchByTime()
        {
            SearchTimeDlg stDlg = new SearchTimeDlg(GlobalFunctions.m_MainForm);  //TrendBase.cs
            if (DataStore.GlobalFunctions.IsPR20)   //For time stamp valie diffence on NT, PC
            {
                stDlg.Result = DataStore.DataStore.NTtoDST(IndexTime.Ticks);
            } //if
            else stDlg.Result = IndexTime;  //如果IndexTime已被指定, 但stDlg中不會被帶入指定的時間

            if (stDlg.ShowDialog() == DialogResult.OK)
            {
                if (DataStore.GlobalFunctions.IsPR20)
                {         //Must add millisecond in PR20, 164ms bug!
                    DateTime dt = stDlg.Result;
                    // The milliseconds of the current IndexTime are carried into the chosen time.
                    // On PR20 the value is converted between NT and DST times in both directions.
                    dt = dt.AddMilliseconds(IndexTime.Millisecond);
                    IndexTime = DataStore.DataStore.DSTtoNT(dt.Ticks);
                } //if
                else
                {
                    DateTime dt = stDlg.Result;
                    IndexTime = dt.AddMilliseconds(IndexTime.Millisecond);
                } //else                
            } //if ShowDialog();
        } //SearchByTime;

        /// <summary> Reset decode start time. </summary>
        private void SetStartTime()
        {
            if (!ChangeDecodePath()) return;

            TimeSpan Tspan = m_Zoom;
            DateTime dt = IndexTime;

            // The page is placed so that IndexTime lies m_Half2 dots before the page end, and the
            // page spans m_DataRng - 1 dots. Example: 1 s per dot, m_Half2 300, m_DataRng 601
            // gives end = index + 300 s and start = end - 600 s. Setting PageEndTime before
            // PageStartTime matters because the start is derived from the new end.
            PageEndTime = dt.AddTicks(Tspan.Ticks * m_Half2);
            long trng = Tspan.Ticks * (m_DataRng - 1);

            PageStartTime = PageEndTime.AddTicks(-1 * trng);
        } //SetStartTime;
        #endregion

        #endregion

        #region Dialog Event Function
        
        /// <summary> Set pens to match minimum limit * 2. </summary>
        public Boolean ZoomAll
        {
            get { return m_ZoomAll; } //get
            set
            {
                if (m_ZoomAll != value) SetZoomAll();
            } //set
        } //ZoomAll;

        /// <summary> Set pens to match minimum limit * 2. </summary>  
        public void SetZoomAll()
        {
            if (!ChangeDecodePath()) return;

            DateTime dt_ST = new DateTime(0);
            DateTime dt_ET = new DateTime(0);
            GetDataTimeRange(ref dt_ST, ref dt_ET);

            // A range longer than _Limit is cut to its last _Limit span and shown in PerPage mode,
            // unless a user answers No. Non-user calls always cut.
            if ((dt_ET.Ticks - dt_ST.Ticks) > _Limit.Ticks)
            {
                DialogResult Result = DialogResult.OK;

                if (GlobalFunctions.OperateByUser)
                    Result = CheckLimit();
                if (Result != DialogResult.No)   //Max Zoom limit;
                {
                    dt_ST = new DateTime(dt_ET.Ticks - _Limit.Ticks);
                    _ZoomMode = ZoomModes.PerPage;
                    Zoom = _Limit;
                } //if Result;
            } //if outf limit;
            PageStartTime = dt_ST;
            PageEndTime = dt_ET;

            // The slider is set to its maximum without running the slider setter.
            m_ZoomSliderValue = m_ZoomSliderGrids;
        } //SetZoomAll;
        #endregion

        #region Navigation Group
        
        /// <summary> Clear decode buffer. </summary>
        public void ClearBuf()
        {
            SetHistBuf(false);

            // The buffer reset shows m_DataRng seconds ending now at 1 s per dot.
            this.PageEndTime = DateTime.Now;
            PageStartTime = PageEndTime.Subtract(new TimeSpan(10000000L * m_DataRng));
            this.Zoom = new TimeSpan(10000000);
            this.CanPaint = true;
        } //ClearBuf;

        /// <summary> Only chang zoom. </summary>
        public void ZoomIn() //放大
        {
            if (!CheckTime()) return;

            if (!ChangeDecodePath()) return;

            ZoomMode = ZoomModes.PerDot;
            long MinZRate = DataStore.GlobalFunctions.m_100ms.Ticks;

            if (Zoom.Ticks > MinZRate)
            {
                // Halving rounds down to a whole multiple of 100 ms. Example: 1.5 s gives 750 ms,
                // which becomes 700 ms. At or below 100 ms the zoom stays at 100 ms.
                long tempL = (Zoom.Ticks / 2) % MinZRate;
                Zoom = new TimeSpan(Zoom.Ticks / 2 - tempL);

            } //if Zoom;
            else Zoom = new TimeSpan(MinZRate);
        } //ZoomIn;

        /// <summary> Only chang zoom. </summary>
        public void ZoomOut() //縮小
        {
            if (!CheckTime()) return;

            if (!ChangeDecodePath()) return;

            long MinZRate = DataStore.GlobalFunctions.m_100ms.Ticks;
            ZoomMode = ZoomModes.PerDot;

            // Doubling is allowed only while the doubled page span is still smaller than
            // PageStartTime's ticks, so the page start cannot fall below DateTime's minimum.
            // Otherwise the zoom resets to 100 ms.
            long tempRange = Zoom.Ticks * 2 * (m_DataRng - 1);
            if (tempRange < PageStartTime.Ticks)
            {
                // The doubled value is rounded down to a multiple of 100 ms. Example: 150 ms
                // doubles to 300 ms, which is already a multiple, and 350 ms doubles to 700 ms.
                long tempL = (Zoom.Ticks * 2) % MinZRate;
                Zoom = new TimeSpan(Zoom.Ticks * 2 - tempL);
            }
            else
                Zoom = new TimeSpan(MinZRate);
        } //ZoomOut;

        /// <summary> Calculate Page int Ticks.</summary>
        private TimeSpan PagePeriod(TimeSpan Zm)
        {
            return new TimeSpan(Zm.Ticks * m_DataRng);
        } //PagePeroid;

        /// <summary> Change to first page. </summary>
        public void FirstPage() //第一頁
        {
            if (!ChangeDecodePath()) return;
            m_PageStartTime = StartTime;
            m_PageEndTime = PageStartTime.AddTicks(PagePeriod(Zoom).Ticks);
            GetHistData(true);
        } //FirstPage;

        /// <summary>
        /// Check if the page is reach the end of Step Forward or step backward
        /// </summary>
        private bool IsEnd(bool Step, bool Forward)
        {
            bool IsEnd = false;

            // Unset page bounds count as the end of data, so navigation does nothing until a page
            // exists. Reaching the end shows EndOfDataMsg.
            if (m_PageEndTime.Ticks == 0 || m_PageStartTime.Ticks == 0)
                return true;

            if (Step) //step 1 dot
            {
                // A single step ends only when the cursor is already at the page edge and one more
                // Zoom step would pass the logged range.
                if (Forward && m_IndexTime.Ticks >= m_PageEndTime.Ticks &&
                    (m_IndexTime.AddTicks(Zoom.Ticks)).Ticks > EndTime.Ticks)
                    IsEnd = true;
                else if (!Forward && m_IndexTime.Ticks <= m_PageStartTime.Ticks &&
                    (m_IndexTime.AddTicks(-1 * Zoom.Ticks).Ticks) < StartTime.Ticks)
                    IsEnd = true;
            } // if ...step..
            else
            {
                if (Forward && (m_PageEndTime.AddTicks(Zoom.Ticks).Ticks) > (EndTime.Ticks))
                    IsEnd = true;
                else if (!Forward && (m_PageStartTime.AddTicks(-1 * Zoom.Ticks).Ticks) < StartTime.Ticks)
                    IsEnd = true;
            } // else ...nn step

            if (IsEnd) GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("EndOfDataMsg"));
            return IsEnd;
        } //IsEnd;

        /// <summary> Change to previous page. </summary>
        public Boolean PreviousPage() //前一頁
        {
            // A failed path check returns true so callers do not take it as the end of data.
            if (!ChangeDecodePath()) return true;  //因為在前面加判斷而Remove掉"IsEnd(false, false)".

            if (IsEnd(false, false)) return false;    //if is the end of time, do not do it.

            // Consecutive pages are separated by one Zoom step and each spans Zoom × m_DataRng, so
            // no dot is shown on two pages.
            m_PageEndTime = m_PageStartTime.AddTicks(-1 * Zoom.Ticks);
            m_PageStartTime = m_PageEndTime.AddTicks(-1 * PagePeriod(Zoom).Ticks);
            GetHistData(true);

            return true;
        } //PreviousPage;

        /// <summary> change to next page. </summary>
        public Boolean NextPage() //下一頁
        {
            if (!ChangeDecodePath()) return true;

            if (IsEnd(false, true)) return false;    //if is the end of time, do not do it.

            m_PageStartTime = m_PageEndTime.AddTicks(Zoom.Ticks);
            m_PageEndTime = m_PageStartTime.AddTicks(PagePeriod(Zoom).Ticks);
            GetHistData(true);

            return true;
        } //NextPage;

        /// <summary> change to last page. </summary>
        public void LastPage() //最後一頁
        {
            if (!ChangeDecodePath()) return;

            m_PageEndTime = EndTime;
            m_PageStartTime = m_PageEndTime.AddTicks(-1 * PagePeriod(Zoom).Ticks);
            GetHistData(true);
        } //LastPage;

        /// <summary> Move cursor forward. </summary>
        public void StepForward() //前一格
        {
            if (IsEnd(true, true)) return;  //if is the end of time, do not do it.

            // IsPageEnd is captured before the cursor moves, because SetCursor changes
            // m_IndexTime.
            Boolean IsPageEnd = m_IndexTime.AddTicks(Zoom.Ticks).Ticks >= m_PageEndTime.Ticks;

            if (m_IsCircular)
            {
                m_CursorAngle += CircleAngle;
                SetCursor(0, 0, true, true);                
            }
            else
            {
                SetCursor(m_CursorPos.X + 1, m_CursorPos.Y - 1);
            } //else

            if (IsPageEnd)
            {
                if (m_IsCircular)
                {
                    if(NextPage()) this.m_CursorAngle = 0;
                    else this.m_CursorAngle = Math.PI / 2;

                    SetCursor(0, 0, false, true);
                }
                else
                {
                    // When NextPage succeeds, the cursor goes to the start of the new page. When
                    // it fails, the cursor goes to the control's centre.
                    if (NextPage()) SetCursor(0, 0);
                    else SetCursor(Width / 2, Height / 2);
                }
            } //if IndexTime is at the end of page;
        } //StepForward;

        /// <summary> Move cursor Backward. </summary>
        public void StepBackward() //下一格
        {
            // IsPageStart is taken before IsEnd and the move, both of which can change the index
            // time.
            Boolean IsPageStart = m_IndexTime.Ticks <= m_PageStartTime.Ticks;

            if (IsEnd(true, false)) return;   //if is the end of time, do not do it.

            if (m_IsCircular)
            {
                m_CursorAngle -= CircleAngle;
                SetCursor(0, 0, true, true);                
            }
            else
            {
                SetCursor(m_CursorPos.X - 1, m_CursorPos.Y + 1);
            }

            if (IsPageStart)
            {
                if (m_IsCircular)
                {
                    if(PreviousPage()) this.m_CursorAngle = 0;
                    else this.m_CursorAngle = Math.PI / 2;

                    SetCursor(0, 0, true, true);
                }
                else
                {
                    // When PreviousPage succeeds, the cursor goes to the far corner's pixel, which is
                    // the end of the new page.
                    if (PreviousPage()) SetCursor(Width - 1, Height - 1);
                    else SetCursor(Width / 2, Height / 2);
                }
            } //if IndexTime is the start of page;
        } //StepBackward;
        #endregion

        #region Combo Box/Button
        /// <summary> Do when load. </summary>
        private void TrendBox_Load(object sender, EventArgs e)
        {
            m_Loaded = true;
        } //TrendBox_Load;
        #endregion

        /// <summary>
        /// 當用ActiveForm()來切換畫面的時候，無法應用起始值
        /// 用這個函數來彌補. 20150727
        /// </summary>
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            if (ParentIsFm())                   //3959.PR20_HostPage2.fm
            {   //Condition1: ParentFm.Name == "PR20_HostPage2.fm"
                // The activation handler is attached only once, however often properties are
                // re-initialised.
                if (FmActiveEventCnt == 0)
                {
                    ParentFm.OnActivated +=
                        new ScreenFm.ActivateDelegate(fm_OnActivated);
                    FmActiveEventCnt++;
                } //Register Event:fm_OnActivated only 1 time.

                // A negative position is trimmed off the size, and the control is cut to the
                // form's client area.
                if (this.Left < 0)   //If below zero, X+width/Y+height
                { Width = Width + Left; Left = 0; }
                if (this.Top < 0)
                { Height = Height + Top; Top = 0; }

                //Cut off if larger than form
                if (this.Bounds.Right > ParentFm.ClientRectangle.Right)
                    this.Width = ParentFm.ClientRectangle.Right - this.Left;
                if (this.Bounds.Bottom > ParentFm.ClientRectangle.Bottom)
                    this.Height = ParentFm.ClientRectangle.Bottom - this.Top;
            } //if ParentIsFm;
        } //PropertiesInited

        private void fm_OnActivated()
        {
            // On activation the stored cursor is re-applied, which redraws it and rewrites bound
            // tags. (-1, -1) from the constructor means no cursor yet.
            if (!DataStore.GlobalFunctions.IsPR20)
                if( m_CursorPos.X != -1 && m_CursorPos.Y != -1)
                    SetCursor(m_CursorPos.X, m_CursorPos.Y);
        }

        private Point m_CursorPos; 
        DateTime m_StartTime, m_EndTime;

        private Point MouseDown;    //<<<
    } //class
} //namespace
