/*
 * Draws trend charts from per-pen sample rows onto an off-screen bitmap and copies that bitmap to
 * the control, either as a strip (horizontal or vertical, with a dashed grid and date-time labels)
 * or as a circle (concentric rings, twelve spokes and scale values). OnPaint and Draw both go
 * through TrendBasePaint. That method picks the real-time or historical pen list, refreshes
 * m_HistData from each bound pen's RTData under RTLock when real-time, then calls DrawHistTrend or
 * Circular_DrawHistTrendData. Bmp1 comes from ResizeBmp, which OnResize and PropertiesInited call,
 * so one of them must run before a paint. State passes between helpers through fields such as
 * m_rectTrend, m_LastRT, PtLast, ptCenter and ptOut, so the order of calls within a draw matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Base for RealtimeTrendBox and HistoricalTrendBox; much of its behaviour branches on `this
    /// is` checks against those two subclasses.
    /// </summary>
    public class TrendBase : BcFontBase
    {
        /// <summary>
        /// Fixed number of pens and of data rows; the same value also sets the ten grid divisions
        /// in DrawBkg and marks the innermost ring index in Circular_DrawScale.
        /// </summary>
        internal const int m_MaxPens = 10;
        /// <summary>
        /// Length of every history row; OnResize caps the circular sample count DataRng at this
        /// value so row indexing stays in bounds.
        /// </summary>
        internal const int m_MaxBufLen = 1024;
        /// <summary>
        /// Sentinel value for a missing sample, compared with == when drawing so that gaps break
        /// the plotted line.
        /// </summary>
        private double NULL_DATA = DataStore.GlobalFunctions.NULL_DATA;
        /// <summary>
        /// One real-time source per pen; the constructor fills it only when the instance is a
        /// RealtimeTrendBox, so on other subclasses the entries stay null.
        /// </summary>
        public RTData[] m_RTData = new RTData[m_MaxPens];
        public bool m_RealTime = false;
        /// <summary>
        /// End time of the visible page, used as the right-hand or top anchor for the date-time
        /// labels; real-time painting resets it to now unless m_Stop or m_FixedPeriod is set.
        /// </summary>
        internal DateTime m_PageEndTime = DateTime.Now;
        public ulong[][] m_HistData_T;
        /// <summary>
        /// Passed to SetZoomStr whenever the language strings change.
        /// </summary>
        internal TimeSpan m_Speed = new TimeSpan(0, 0, 1);
        /// <summary>
        /// The rows the drawing code reads: m_HistData[pen][sample], each m_MaxBufLen long.
        /// </summary>
        public double[][] m_HistData;
        public double[][] m_HistData_V;
        /// <summary>
        /// Previous sample per pen; DrawHistTrend uses it as the start of each segment and
        /// overwrites it sample by sample, so it carries over from one paint to the next.
        /// </summary>
        internal double[] m_LastRT;
        internal Color _BkgColor = Color.Black;
        private HistoricalTrendBox Hist = null;
        private Color _TxtColor = Color.White;
        private Color _GridColor = Color.Gray;
        internal Directs _Direct = Directs.Horizontal;
        /// <summary>
        /// m_rectBkg is the whole client area; m_rectTrend is the grid area after DrawBkg trims it
        /// to a multiple of the grid count.
        /// </summary>
        internal Rectangle m_rectBkg;
        internal Rectangle m_rectTrend;
        internal int m_Width;
        internal int m_Height;
        internal int GW;
        internal int GH;
        /// <summary>
        /// Grid line counts set by DrawBkg; DrawHistTrend uses HGC (horizontal) or VGC (vertical)
        /// as the number of date-time labels.
        /// </summary>
        internal int VGC;
        internal int HGC;
        /// <summary>
        /// Samples per page: the pixel width or height on the time axis, or DataRng when circular;
        /// m_Half1 and m_Half2 split it in two.
        /// </summary>
        public int m_DataRng;
        /// <summary>
        /// ResizeBmp recreates these; Bmp1 and Bmp2 are aliases of m_Bitmap1 and m_Bitmap2, and
        /// m_Bitmap2 exists only for RealtimeTrendBox.
        /// </summary>
        public Bitmap m_Bitmap1;
        public Bitmap m_Bitmap2;
        public Bitmap Bmp1;
        public Bitmap Bmp2;
        /// <summary>
        /// Time per pixel; DrawDateTime multiplies its ticks by 100, the grid cell size in pixels,
        /// to get the time between labels.
        /// </summary>
        internal TimeSpan m_Zoom;
        internal SolidBrush m_BkgCl;
        internal SolidBrush m_StrCl;
        internal Color m_GridCl;
        /// <summary>
        /// _RTPens and _HistPens are the configured pens; m_Pen is the array copied from one of
        /// them at the start of each paint.
        /// </summary>
        internal List<MyPen> _RTPens = new List<MyPen>();
        internal List<MyHistPen> _HistPens = new List<MyHistPen>();
        internal MyPenBase[] m_Pen;
        internal MyPenBase[] m_DeftList = new MyPenBase[m_MaxPens];

        // This timer has been added in order to ensure that the RT and Historic trends both update when the Show All Events button
        // is pressed on the AlarmCtrl of the PR20
        internal Timer EventTimer = null;
        /// <summary>
        /// Not assigned here, and lock throws ArgumentNullException on null, so it must be set
        /// before a real-time control paints.
        /// </summary>
        public object RTLock;
        public bool CanPaint = true;
        /// <summary>
        /// Pixels removed from the bottom of the strip drawing area when forPrint is set.
        /// </summary>
        public int D_Print = 30; 

        /// <summary>
        /// m_Stop and m_FixedPeriod both stop the real-time page end from tracking the clock;
        /// m_FixedPeriod is also passed negated to GetNewPeriod for horizontal trends.
        /// </summary>
        internal bool m_Stop = false;
        public bool m_FixedPeriod = false;
        private SolidBrush TxtBr;

        // Pen index whose data count is shown on a circular trend.
        private int TmpIdx = 0;

        // TestBmp is a bitmap that is used internally to test the size of a control.  This avoids memory leaks
        // which may occur in the HandleCreated event.
        internal Bitmap TestBmp = null;

        private List<Bitmap> Bmp1s = new List<Bitmap>();
        private List<Bitmap> Bmp2s = new List<Bitmap>();

        /// <summary>
        /// Last plotted point per pen on a circular trend; Point.Empty means the next sample starts
        /// a new stroke.
        /// </summary>
        private Point[] PtLast = null;
        private DateTime m_PageSt = new DateTime(0);
        /// <summary>
        /// Selects circular drawing in TrendBasePaint, OnResize, PropertiesInited and DrawZoomRate.
        /// </summary>
        public bool m_IsCircular = false;
        /// <summary>
        /// ScaleH is the outer ring radius and ScaleL the inner one; DataRng is the number of
        /// samples drawn around the full circle.
        /// </summary>
        public int ScaleH = 0;
        public int ScaleL = 0;
        public int DataRng = 0;
        /// <summary>
        /// When set, spoke labels show clock times from PageSt; otherwise they show elapsed spans
        /// of Cycle.
        /// </summary>
        public bool m_AbsoluteTime = false;
        /// <summary>
        /// Stored by the Cycle setter; the Cycle getter returns GetCycle() instead of this field.
        /// </summary>
        public TimeSpan m_Cycle = new TimeSpan(1, 0, 0);
        /// <summary>
        /// Centre of the circle, set by Circular_DrawBkg and read by value, reference ring, cursor
        /// and angle helpers.
        /// </summary>
        public Point ptCenter = new Point();
        private double[] DataBuf = null;
        /// <summary>
        /// Cursor direction in radians; -PI/2 points straight up because screen y grows downward.
        /// </summary>
        public double m_CursorAngle = -Math.PI / 2;
        public double RL = 0;
        public double RH = 100;
        public double PV = 0;
        public double SimuAngle = 0.015707963267948967;
        /// <summary>
        /// Recomputed as 2π / DataRng at each circular draw; Circular_AngleToIndex divides by it.
        /// </summary>
        public double CircleAngle = 0.005026548245743669;

        /// <summary>
        /// Win32 MessageBeep from user32.dll, exposed publicly so that callers can play a system
        /// sound by type code.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        public static extern bool MessageBeep(uint uType);

        /// <summary>
        /// Allocates every per-pen buffer up front, so later drawing only writes into existing
        /// arrays.
        /// </summary>
        public TrendBase()
        {
            this.InitializeComponent();

            // Fills the default pen list with m_MaxPens plain MyPen objects.
            for (int i = 0; i < m_MaxPens; i++)
                m_DeftList[i] = new MyPen();

            _RTPens = new List<MyPen>();
            _HistPens = new List<MyHistPen>();

            m_HistData = new double[m_MaxPens][];
            m_HistData_V = new double[m_MaxPens][];
            m_HistData_T = new ulong[m_MaxPens][];
            for (int i = 0; i < m_MaxPens; i++)
            {
                if (AppDomain.CurrentDomain.FriendlyName == "TestAP.exe" && DataStore.GlobalFunctions.IsPR20)
                {
                    if (i >= m_MaxPens)
                    {
                        m_HistData[i] = new double[m_MaxPens];
                        if (this is RealtimeTrendBox)
                            m_RTData[i] = new RTData(m_MaxPens, i, false);
                        continue;
                    }
                }
                // Each pen gets three rows of m_MaxBufLen entries; an RTData built with that
                // length and the pen index is added only for a RealtimeTrendBox.
                m_HistData[i] = new double[m_MaxBufLen];
                m_HistData_V[i] = new double[m_MaxBufLen];
                m_HistData_T[i] = new ulong[m_MaxBufLen];
                if (this is RealtimeTrendBox)
                    m_RTData[i] = new RTData(m_MaxBufLen, i, false);
            }

            // Fills every row with NULL_DATA, so nothing is plotted until real data arrives.
            SetHistBuf(false);

            // A NULL_DATA start means the first segment of each pen is drawn as a single dot.
            m_LastRT = new double[m_MaxPens];

            for (int i = 0; i < m_MaxPens; i++)
                m_LastRT[i] = NULL_DATA;

            _RTPens.Clear();
        }
        /// <summary>
        /// With Simulate set, fills the rows with sine waves; otherwise it fills them with
        /// NULL_DATA. Pen i has amplitude 5·(i+1) around 50 and a period of 400 samples, e.g. pen 0
        /// at j = 100 gives 5·sin(π/2) + 50 = 55.
        /// </summary>
        internal void SetHistBuf(bool Simulate)
        {
            for (int i = 0; i < m_MaxPens; i++)
            {
                for (int j = 0; j < m_HistData[i].Length; j++)
                {
                    if (Simulate)
                        m_HistData[i][j] = 5 * (i + 1) * Math.Sin(j * Math.PI / 200.0) + 50;
                    else
                        m_HistData[i][j] = NULL_DATA;
                }
            }
        }

        #region -------------------- StringList --------------------
        /// <summary>
        /// Appends the seven unit words after the base strings; UpdateStrings reads them back by
        /// position, so both methods must keep the same order.
        /// </summary>
        public override void InitStringList()
        {
            base.InitStringList();
            // If you inserted a new word betweeen original words, we need to change following sequence. And we must make sure modifying CE's language file, too!
            m_StringList.AddRange(new string[] { m_StrPerDot, m_StrPerPage, m_Week, m_Day, m_Hour, m_Min, m_Sec });
        }

        /// <summary>
        /// Reads the seven words from indexes 0 to 6 of StrLst in the order listed, then passes the
        /// whole list to the base.
        /// </summary>
        public override void UpdateStrings(List<string> StrLst)
        {
            // You must check this sequence whenever Language.dll replaced. 
            m_StrPerDot = StrLst[0];
            m_StrPerPage = StrLst[1];
            m_Week = StrLst[2];
            m_Day = StrLst[3];
            m_Hour = StrLst[4];
            m_Min = StrLst[5];
            m_Sec = StrLst[6];
            // Rebuilds m_ZoomStr so that the zoom label uses the new unit words.
            SetZoomStr(m_Speed);
            CanPaint = true;
            base.UpdateStrings(StrLst); 
        }
        #endregion --------------------

        /// <summary>
        /// _Direct is cast straight to Directs (0 horizontal, 1 vertical); _Color 0 gives white
        /// text on black, and any other value gives black text on white.
        /// </summary>
        public virtual void Set_PR20_Cfg(int _Direct, int _Color)
        {
            Direction = (Directs)_Direct;
            if (_Color == 0)
            {
                BackColor = Color.Black; TextColor = Color.White;
            }
            else
            {
                BackColor = Color.White; TextColor = Color.Black;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The trend is drawn before the base paint runs.
            TrendBasePaint(pe.Graphics);
            base.OnPaint(pe);
        }

        /// <summary>
        /// Refresh sets CanPaint before repainting, while UpdateInput repaints through base.Refresh
        /// without touching CanPaint.
        /// </summary>
        public override void Refresh()
        {
            CanPaint = true;
            base.Refresh();
        }

        public void UpdateInput()
        {
            base.Refresh();
        }


        /// <summary>
        /// Paints the base content first, then the trend, on the caller's Graphics.
        /// </summary>
        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            TrendBasePaint(gx);
        }

        public void TrendBasePaint(Graphics g)
        {
            int i;

            // ToArray copies the list, so the whole draw indexes one fixed array even if the pen
            // list changes meanwhile.
            if (m_RealTime)
                m_Pen = _RTPens.ToArray();
            else
                m_Pen = _HistPens.ToArray();

            if (m_RealTime)
            {
                // All RTData reads happen inside the lock, and m_HistData rows are refilled before
                // drawing starts.
                lock (RTLock)
                {
                    if (!m_Stop && !m_FixedPeriod)      // m_Stop = true => RT trend in the Watch trend group Not Relevant.
                        m_PageEndTime = DateTime.Now;
                    for (i = 0; i < m_Pen.Length; i++)
                    {
                        // Pens without a tag binding are skipped, and their m_HistData rows keep
                        // whatever they held before.
                        if (m_Pen[i].TagBinding == "")
                            continue;
                        if (m_IsCircular)
                        {
                            // Circular trends take DataRng samples per pen; TmpIdx ends at the
                            // last bound pen, whose count becomes DotCnt.
                            m_RTData[i].GetNewPeriod(m_HistData[i], DataRng, false);
                            TmpIdx = i;
                        }
                        else
                        {
                            // Horizontal trends take one sample per pixel of width, vertical ones
                            // one per pixel of height.
                            if (this.Direction == Directs.Horizontal)
                                m_RTData[i].GetNewPeriod(m_HistData[i], m_Width, !m_FixedPeriod);
                            else
                                m_RTData[i].GetNewPeriod(m_HistData[i], m_Height, true);

                        }
                    }
                    // If no pen is bound, TmpIdx keeps its previous value, which starts at 0.
                    if (m_IsCircular)
                        DotCnt = m_RTData[TmpIdx].GetDataCount();
                }
            }
            // Circular trends draw over the whole client area; strips use m_rectBkg, shortened by
            // D_Print when printing, e.g. a height of 300 becomes 270.
            if (m_IsCircular)
                Circular_DrawHistTrendData(Bmp1, ClientRectangle);
            else
                DrawHistTrend(Bmp1, new Rectangle(0, 0, m_rectBkg.Width, m_rectBkg.Height - (forPrint ? D_Print  : 0)));
            // HistoricalTrendBox draws at its own origin; other subclasses are offset by CtrlPos.
            if (!(this is HistoricalTrendBox))
                g.DrawImage(Bmp1, CtrlPos.X, CtrlPos.Y);
            else
                g.DrawImage(Bmp1, 0, 0);
        }

        protected override void OnResize(EventArgs e)
        {
            // The first resize marks the control as loaded.
            if (!m_Loaded)
                ctlTrendBox_Load(null, null);

            // The condition holds when TestBmp is null or its size differs from the control's. A
            // Bitmap needs positive dimensions, so a zero width or height is raised to 1 first.
            if (!(TestBmp != null && (TestBmp == null || TestBmp.Size.Equals(this.Size))))
            {
                if (TestBmp != null)
                    TestBmp.Dispose();
                if (Width == 0)
                    Width = 1;
                if (Height == 0)
                    Height = 1;
                TestBmp = new Bitmap(Width, Height);
            }
            // Replaces the drawing bitmaps on every resize so that they match the client area.
            ResizeBmp();
            m_rectBkg = ClientRectangle;
            m_Width = m_rectBkg.Width;
            m_Height = m_rectBkg.Height;
            // The time axis length in pixels becomes the page sample count.
            if (_Direct == Directs.Horizontal)
                m_DataRng = m_Width;
            else
                m_DataRng = m_Height;
            if (m_IsCircular)
            {
                // Example for a client height of 400: 400·7/8 = 350, half is 175 = ScaleH; ScaleL
                // = 175 − 10·(175/10) = 5; DataRng = (int)(2π·175) = 1099, which the cap below
                // reduces to 1024. Circular_DrawBkg later recomputes ScaleH and ScaleL at draw
                // time, but DataRng stays as set here.
                ScaleH = ((ClientRectangle.Height * 7) / 8) / 2;
                ScaleL = ScaleH - (10) * (ScaleH / m_MaxPens);  // Now, (0,1,...9) besides (0,2,...8,9).
                DataRng = (int)(2.0 * Math.PI * (double)ScaleH);

                // To ensure that the circular trends act more responsively
                if (DataStore.GlobalFunctions.IsDebug && DataRng >= 1400)
                    DataRng = 1200;
                // Every sample buffer is m_MaxBufLen long, so a large circle takes no more samples.
                if (DataRng > m_MaxBufLen)
                    DataRng = m_MaxBufLen;

                m_DataRng = DataRng;     
            }
            // RealTime trend epipping for buffered data array
            m_Half1 = m_DataRng / 2;
            // The two halves always add up to m_DataRng, e.g. 1023 splits into 511 and 512.
            m_Half2 = m_DataRng - m_Half1;
            base.OnResize(e);
        }

        /// <summary>
        /// For circular trends, DataBuf is sized once from the DataRng current at this point, and
        /// PtLast is created and cleared. Circular drawing reads PtLast, so this must run with
        /// m_IsCircular set before the first circular paint.
        /// </summary>
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            ResizeBmp();

            if (m_IsCircular)
            {
                if (DataBuf == null)
                    DataBuf = new double[DataRng];
                PtLast = new Point[m_MaxPens];
                ClearLastPt();
            }
        }

        /// <summary>
        /// Resets every pen's last point, so the next sample of each pen starts a new stroke.
        /// </summary>
        private void ClearLastPt()
        {
            for (int i = 0; i < PtLast.Length; i++)
                PtLast[i] = Point.Empty;
        }

        // Cycle property used only for Historical Circular trends in Watch trends
        public TimeSpan Cycle
        {
            // The getter returns GetCycle(), which is zero in this class; the setter stores
            // m_Cycle.
            get { return GetCycle(); }
            set { m_Cycle = value; }
        }
        /// <summary>
        /// Subclasses override this to supply the cycle length; a zero span makes every spoke label
        /// show the same time.
        /// </summary>
        public virtual TimeSpan GetCycle()
        {
            return new TimeSpan(0);
        }

        // Page Start Property - Only Valid for Circlular Trends
        public DateTime PageSt
        {
            // Real-time mode returns the stored start; otherwise the value comes from
            // Circular_GetPageSt, and the stored value is ignored.
            get
            {
                if (m_RealTime)
                    return m_PageSt;
                else
                    return Circular_GetPageSt();
            }
            set
            {
                m_PageSt = value;
            }
        }

        public bool AbsoluteTime
        {
            set
            {
                m_AbsoluteTime = value;
            }
            get
            {
                return m_AbsoluteTime;
            }
        }

        /// <summary>
        /// Base version returns tick 0; subclasses override it for historical page starts.
        /// </summary>
        public virtual DateTime Circular_GetPageSt()
        {
            return new DateTime(0);
        }
        //////////////////////////////////////////////////////////////////////////////////
        // CIRCLUAR TRENDS DRAWING
        //////////////////////////////////////////////////////////////////////////////////

        public void Circular_DrawBkg(Graphics g, Rectangle rcBkg)
        {
            Pen P;
            int len;

            // The page start should be updated only when in the Real-Time Mode
            if (m_RealTime)
                PageSt = CircularGetST();

            g.FillRectangle(new SolidBrush(BackColor), rcBkg);
            P = new Pen(GridColor);     // Color

            ptCenter = new Point(rcBkg.Width / 2, rcBkg.Height / 2);
            ptCenter.Offset(rcBkg.Left, rcBkg.Top);

            ScaleH = CtrlRect.Height/2 - 15;
            ScaleL = ScaleH - m_MaxPens * (ScaleH/11);
            // DrawCircleRuler steps by ScaleH/11, so its innermost ring, at ScaleH − 10·step,
            // lands exactly on ScaleL.
            DrawCircleRuler(g, P, ptCenter, ScaleH);    // Dash Ellipse 
            DrawVertRuler(g, P, ptCenter, ScaleH, ScaleL);

            // m_Pen[0] is read here, so at least one pen must exist while reference rings are
            // enabled; one ring is drawn per Ref_Vals entry, on pen 0's range.
            if ((DataStore.GlobalFunctions.IsPR20) && (Show_Ref_Points))
            {            // Only on PR20 and for Historical Trends
                Ref_Pen = GlobalFunctions.GetPen(Color.DarkRed, 1, BcDrawingBase.MyDashStyle.Dash);
                for (len = 0; len < 2; len++)
                	Circular_Draw_Ref_Pts(g, Ref_Pen, Ref_Vals[len], m_Pen[0].RangeLo, m_Pen[0].RangeHi);
            }
        }

        /// <summary>
        /// Takes the start time from the first pen with a tag binding, or the current time when
        /// none is bound.
        /// </summary>
        private DateTime CircularGetST()
        {
            for (int i = 0; i < m_Pen.Length; i++)
            {
                if (m_Pen[i].TagBinding != "")
                    return m_RTData[i].m_StartTime;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Draws 11 concentric circles from Radius inward in steps of Radius/11; with Radius 185
        /// the step is 16, giving radii 185, 169, …, 25.
        /// </summary>
        private void DrawCircleRuler(Graphics g, Pen P, Point ptCnter, int Radius)
        {
            int x = 0, y = 0, len = 0, step;

            step = Radius / 11;
            for (int i = 0; i < 11; i++)
            {
                x = ptCnter.X - (Radius - step * i);
                y = ptCnter.Y - (Radius - step * i);
                len = Radius * 2 - step * 2 * i; 
                g.DrawEllipse(P, new Rectangle(x, y, len, len));
            }
        }

        /// <summary>
        /// Draws 12 spokes at 30° intervals, starting straight up and going clockwise, and labels
        /// each one. Absolute labels are PageSt + i·Cycle/12, except the top spoke, which shows
        /// PageSt + Cycle. Relative labels are the elapsed spans, e.g. with a one-hour cycle the
        /// top shows 01:00:00 and the right spoke shows 00:15:00.
        /// </summary>
        private void DrawVertRuler(Graphics g, Pen P, Point ptCnter, int R, int r)
        {
            SizeF timeStrF = SizeF.Empty;
            SizeF timeHhmmF = SizeF.Empty;

            int left = 0;
            int top = 0;
            string sTimeStr = "";
            string sHhmmTimeStr = "";
            double angle = 0;
            DateTime dt = new DateTime();
            TimeSpan ts;

            for (int i = 0; i < 12; i++)
            {
                angle = i * Math.PI / 6 - Math.PI / 2;

                // Circular_DrawLine stores the spoke's outer end in ptOut, which the label
                // placement below reads.
                Circular_DrawLine(g, P, ptCenter, R, r, angle);

                if (m_AbsoluteTime)
                {
                    if (i == 0)
                        dt = PageSt.Add(Cycle);
                    else
                        dt = PageSt.AddTicks(i * Cycle.Ticks / 12);
                    if (DataStore.GlobalFunctions.IsPR20 && (this is HistoricalTrendBox))
                        dt = DataStore.DataStore.NTtoDST(dt.Ticks);
                    sHhmmTimeStr = dt.ToString(DateFormat, DataStore.GlobalFunctions.DateTimeInfo);
                    sTimeStr = dt.ToString(DataStore.GlobalFunctions.TimeFormat, DataStore.GlobalFunctions.DateTimeInfo);
                }
                else
                {
                    if (i == 0)
                        sTimeStr = Cycle.ToString();
                    else
                    {
                        ts = new TimeSpan(i * Cycle.Ticks / 12);
                        sTimeStr = ts.ToString();
                    }
                }

                // As named, timeStrF holds the size of the date string and timeHhmmF that of the
                // time string; in relative mode the date string stays empty.
                timeStrF = g.MeasureString(sHhmmTimeStr, Font);
                timeHhmmF = g.MeasureString(sTimeStr, Font);

                // Cosine and sine at the vertical and horizontal spokes are tiny non-zero values
                // that the int cast truncates to 0, so those four spokes hit these exact equality
                // tests.
                if (ptOut.X == ptCnter.X)
                {
                    left = ptCnter.X - ((int)timeStrF.Width + (int)timeHhmmF.Width + 4) / 2;
                    if (ptOut.Y < ptCnter.Y)
                        top = ptOut.Y - (int)timeStrF.Height;
                    else
                        top = ptOut.Y + 2;
                }
                else if (ptOut.Y == ptCnter.Y)
                {
                    top = ptOut.Y - (int)timeStrF.Height;
                    if (ptOut.X > ptCnter.X)
                        left = ptOut.X + 2;
                    else
                        left = ptOut.X - (int)timeStrF.Width - 2;
                }
                else
                {
                    if (ptOut.Y > ptCnter.Y)
                        top = ptOut.Y;
                    else
                        top = ptOut.Y - (int)(2f * timeStrF.Height);


                    if (ptOut.X > ptCnter.X)
                        left = ptOut.X + 2;
                    else
                        left = ptOut.X - (int)timeStrF.Width;
                }
                // On the top and bottom spokes the time sits beside the date; elsewhere it sits
                // one line lower, shifted so that its right edge matches the date's.
                g.DrawString(sHhmmTimeStr, Font, new SolidBrush(TextColor), left, top);
                if (ptOut.X == ptCnter.X)
                    g.DrawString(sTimeStr, Font, new SolidBrush(TextColor),
                        left + (int)(timeStrF.Width + 4), top);
                else
                    g.DrawString(sTimeStr, Font, new SolidBrush(TextColor),
                        left + (int)(timeStrF.Width - timeHhmmF.Width), top + (int)timeHhmmF.Height);

            } //for (int i = 0; i < 12; i++)
        }

        // FOR PR15/16's Circular Trends
        private void Circular_DrawScale(Graphics g, Point ptCnter, int R)
        {
            // Returns before GetHdc, so an empty pen list never takes a device context.
            if (m_Pen.Length == 0)
                return;
            IntPtr hDC = g.GetHdc();
            bool IsDegree = false;
            double dAngle = 0, dSclMin = 0, dSclMax = 0, dScl = 0, dValue = 0;
            int iPenIdx = 0, iFont = 0, Radius = 0, prSclEndY = 0, x = 0, y = 0, x1 = 0, y1 = 0, righterMV = 0;
            // step matches the ring spacing of DrawCircleRuler, so ring ln sits at radius R −
            // step·ln.
            int step = R / 11;
            int uM = 0;
            Color curColor = Color.Empty;
            string sPenVal;
         
            for (int ind = 0; ind < 12; ind++)
            {
                
                // Scales cycle through the pens by spoke. With fewer pens than spokes, pens
                // repeat. An empty pen list draws no scales.
                iPenIdx = ind % m_Pen.Length;
                dSclMin = m_Pen[iPenIdx].RangeLo;
                dSclMax = m_Pen[iPenIdx].RangeHi;
                curColor = m_Pen[iPenIdx].Color;
                
                dAngle = ind * Math.PI / 6 - Math.PI / 2;

                // iFont is a font index passed to AlphaControl; the switch maps spokes 1–3 and
                // 9–11 to 12 − ind (spoke 2 gives 10), spokes 4–7 to 2, 1, 0, 11, and spoke 8 to
                // m_MaxPens, while spoke 0 keeps 0.
                iFont = ind; 

                // Spokes 4 to 8 lie in the lower half of the circle, about 30° to 150° clockwise
                // from the right; their labels are pulled inward by righterMV and rotated the
                // other way.
                IsDegree = ((ind >= 4) && (ind <= 8));
                
                switch (ind)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 9:
                    case 10:
                    case 11:
                        iFont = 12 - ind;   //Font could be 1 to 11.
                        break;
                    case 4:                 
                        iFont = 2;          //Font could be 1 to 11.
                        break;
                    case 5:    
                        iFont = 1;          //Font could be 1 to 11.
                        break;
                    case 6:    
                        iFont = 0;          //Font could be 1 to 11.
                        break;
                    case 7:
                        iFont = 11;         //Font could be 1 to 11.
                        break;
                    case 8:
                        iFont = m_MaxPens;
                        break;
                }
                
                // uM is an extra radial offset for the label: 0, 2, or 4 for spokes 2 and 3
                // through the default.
                switch (ind)
                {
                    case 0:
                    case 1:
					case 11:
                        uM = 0; 
                        break;      // Not display degree
                    case 4:
                    case 5:
                    case 6: 
					case 9:
					case 10:
                        uM = 2;     // Degree right after Values.
                        break;
                    case 7:
                    case 8:
                        uM = 0;     
                        break;
                    default:
                        uM = 4;
                        break;
                }

                // Specify Font[for 180 ~ 270] 
                AlphaControl.CreateVertFont_1(iFont, "gilum", 16);

                // ln is the ring index from the outside (0) to the inside (10); ring 9 is never
                // labelled, and odd spokes also skip ring 10.
                for (int ln = 0; ln < 11; ln++)
                {
                    #region // Odd rulers do not display the innermost values.
                    if ((ind % 2 > 0) && (ln >= 9))
                        continue;
                    #endregion

                    #region // The ninth ring displays no value.
                    if (ln == 9)
                        continue;
                    #endregion

                    // Values fall linearly from RangeHi on ring 0 to RangeLo on ring 10; for a
                    // range of 0..100, ring 3 shows 100 − 3·10 = 70.
                    if (ln == 0)    // Calculate Value on the ruler.
                        dValue = dSclMax;
                    else if (ln == m_MaxPens)
                        dValue = dSclMin;
                    else
                        dValue = dSclMax - (ln * ((dSclMax - dSclMin) / 10));


                    sPenVal = DataStore.GlobalFunctions.ValueToString(dValue, 1, 5);

                    // Fills prSclEndY and righterMV, the measured extents of the label, by
                    // reference.
                    AlphaControl._MeasureString_1(iFont, sPenVal, hDC, ref prSclEndY, ref righterMV);

                    Radius = R - step * ln;
                    if (ln == m_MaxPens)    Radius = Radius + righterMV;   // Based on the horizontal width of the longest Value(5 digits).
                    // dScl is the label length over the radius, i.e. the angle in radians the
                    // label covers; e.g. 20 px at radius 100 gives 0.2, and the text start is
                    // shifted by half of that.
                    dScl = (double)prSclEndY / (double)Radius;
                    x = (int)(ptCnter.X + (Radius - 1) * Math.Cos(dAngle));
                    y = (int)(ptCnter.Y + (Radius - 1) * Math.Sin(dAngle));

                    // Clear the ruler line under the scale value with the background color
                    x1 = (int)(ptCnter.X + (Radius - righterMV + 2) * Math.Cos(dAngle));
                    y1 = (int)(ptCnter.Y + (Radius - righterMV + 2) * Math.Sin(dAngle));
                    
                    // The 2-pixel background-coloured line runs from radius − 1 inward to radius −
                    // righterMV + 2 along the spoke.
                    g.DrawLine(GlobalFunctions.GetPen(BackColor, 2), x, y, x1, y1);

                    // The innermost label gets 4 extra pixels of radius, 3 fewer on spoke 4 and 3
                    // more on spoke 0.
                    if (ln == m_MaxPens) 
					{ 
						// Draw longer bar as many as reserved space
						Radius = Radius + 4; 
					
						if (ind == 4)
							Radius = Radius - 3;
							
						if ((ind == 0) || (ind == m_MaxPens))
							Radius = Radius + 3;
					}
                        
                    if (IsDegree)
                    {
                        x = (int)(ptCnter.X + (Radius - righterMV + uM) * Math.Cos(dAngle + (dScl / 2)));
                        y = (int)(ptCnter.Y + (Radius - righterMV + uM) * Math.Sin(dAngle + (dScl / 2)));
                    }
                    else
                    {
                        x = (int)(ptCnter.X + (Radius + uM) * Math.Cos(dAngle - (dScl / 2)));
                        y = (int)(ptCnter.Y + (Radius + uM) * Math.Sin(dAngle - (dScl / 2)));
                    }
                    AlphaControl.DrawVertString_1(iFont, sPenVal, hDC, x, y, 128, 128, 128); //Gray(128,128,128) RGB
                }

                
                // A 3-pixel tick in the pen's colour, running from step/2 to step near the centre,
                // shows which pen's range this spoke uses; with R = 185 it spans radii 8 to 16.
                Radius = step; 

                x = (int)(ptCnter.X + (Radius / 2) * Math.Cos(dAngle));
                y = (int)(ptCnter.Y + (Radius / 2) * Math.Sin(dAngle));
                x1 = (int)(ptCnter.X + (Radius) * Math.Cos(dAngle));
                y1 = (int)(ptCnter.Y + (Radius) * Math.Sin(dAngle));

                g.DrawLine(GlobalFunctions.GetPen(curColor, 3), x, y, x1, y1);
            }

            g.ReleaseHdc(hDC);
        }

        /// <summary>
        /// Writes the inner and outer ends into the ptIn and ptOut fields before drawing, so
        /// callers can read ptOut afterwards.
        /// </summary>
        private void Circular_DrawLine(Graphics g, Pen P, Point ptCnter, int R, int r, double Angle)
        {
            ptIn.X = (int)(ptCnter.X + r * Math.Cos(Angle));
            ptIn.Y = (int)(ptCnter.Y + r * Math.Sin(Angle));

            ptOut.X = (int)(ptCnter.X + R * Math.Cos(Angle));
            ptOut.Y = (int)(ptCnter.Y + R * Math.Sin(Angle));

            g.DrawLine(P, ptIn.X, ptIn.Y, ptOut.X, ptOut.Y);
        }

        /// <summary>
        /// Returns the point on the outer ring at Angle; it also overwrites ptOut.
        /// </summary>
        public Point GetAnglePoint(double Angle)
        {
            ptOut.X = (int)(ptCenter.X + ScaleH * Math.Cos(Angle));
            ptOut.Y = (int)(ptCenter.Y + ScaleH * Math.Sin(Angle));
            return ptOut;
        }

        /// <summary>
        /// The line runs from ScaleL to ScaleH along m_CursorAngle, not toward ptCursor.
        /// </summary>
        public void Circular_DrawCursor(Graphics g, Color CursorColor, Point ptCnter, Point ptCursor)
        {
            // ptCenter Origin is (0,0) based on this->self  so, need to add +CtrlPos.X because gdi operation offset is () 
            Circular_DrawLine(g, new Pen(CursorColor), new Point(ptCenter.X + CtrlPos.X, ptCenter.Y + CtrlPos.Y), ScaleH, ScaleL, m_CursorAngle);
        }

        /// <summary>
        /// Returns the cursor's angle from the centre in 0..2π, measured clockwise from the right
        /// because screen y grows downward. As named, dy is the horizontal distance and dx the
        /// vertical one. A point 10 right and 10 below gives asin(10/14.14) = π/4; straight up
        /// gives π/2 + π = 3π/2. The centre itself matches no branch and returns 0.
        /// </summary>
        public double Circular_GetCursorAngle(Point ptCursor)
        {
            Point P1 = new Point(ptCenter.X, ptCenter.Y);
            Point P2 = new Point(ptCursor.X, ptCursor.Y);
            double Angle = 0.0;
            double dy = Math.Abs(P2.X - P1.X);
            double dx = Math.Abs(P2.Y - P1.Y);
            double d = Math.Sqrt(Math.Pow(dy, 2) + Math.Pow(dx, 2));

            if (P2.X > P1.X && P2.Y > P1.Y)
                Angle = Math.Asin(dx / d);  // Angle 0 ~ 90
            else if ((P2.X < P1.X && P2.Y >= P1.Y) || (P2.X == P1.X && P2.Y > P1.Y))
                Angle = Math.Asin(dy / d) + Math.PI / 2; //Angle 90 ~ 180
            else if (P2.X <= P1.X && P2.Y < P1.Y)
                Angle = Math.Asin(dx / d) + Math.PI; //Angle 180 ~ 270
            else if (P2.X > P1.X && P2.Y < P1.Y)
                Angle = Math.Asin(dy / d) + Math.PI + Math.PI / 2; //Angle 270 ~  360
            return Angle;
        }

        /// <summary>
        /// Draws the background, clears the stroke starts, then every pen's DataRng samples, and
        /// finally the scale labels on top; the Graphics made here is disposed at the end.
        /// </summary>
        private void Circular_DrawHistTrendData(Bitmap bmp, Rectangle rcBkg)
        {
            Graphics g = Graphics.FromImage(bmp);

            Circular_DrawBkg(g, rcBkg);

            // Clear last points at a first draw
            ClearLastPt();

            // One sample per angular step, e.g. DataRng 1024 gives about 0.00614 rad per sample.
            CircleAngle = (2 * Math.PI) / DataRng;
            for (int i = 0; i < m_Pen.Length; i++)
            {
                // Circular lines are one pixel wider than the pen's configured width.
                Pen P = GlobalFunctions.GetPen(m_Pen[i].Color, m_Pen[i].Width + 1);

                // m_HistData rows are m_MaxBufLen (1024) long, and OnResize keeps DataRng within
                // that.
                for (int j = 0; j < DataRng; j++)
                {
                    // Sample j sits at CircleAngle·(j+1) − π/2, so sample 0 is one step clockwise
                    // of the top and the last sample lands exactly at the top.
                    Circular_DrawValue(g, i, P, m_HistData[i][j],
                        m_Pen[i].RangeLo, m_Pen[i].RangeHi,
                        CircleAngle * (j + 1) - Math.PI / 2);
                }//for(j)
            }//for(i)

            Circular_DrawScale(g, ptCenter, ScaleH);
            g.Dispose();
        }

        /// <summary>
        /// Maps Value linearly from RL..RH onto the radius range ScaleL..ScaleH, clamping it at
        /// both ends, then joins it to the pen's previous point. With ScaleL 25, ScaleH 185 and a
        /// range of 0..100, a value of 50 gives 160·0.5 + 25 = 105. NULL_DATA ends the stroke
        /// instead of drawing.
        /// </summary>
        public void Circular_DrawValue(Graphics g, int Idx, Pen P, double Value, double RL, double RH, double Angle)
        {
            double fr;
            if (Value == DataStore.GlobalFunctions.NULL_DATA)
            {
                // In order to plot begining pos when no  data at a next round.
                PtLast[Idx] = Point.Empty;
                return;
            }

            fr = (ScaleH - ScaleL) * (Value - RL) / (RH - RL) + ScaleL;
            if (fr < ScaleL)
                fr = ScaleL;
            else if (fr > ScaleH)
                fr = ScaleH;

            PtV.X = ptCenter.X + (int)(fr * Math.Cos(Angle));
            PtV.Y = ptCenter.Y + (int)(fr * Math.Sin(Angle));

            // After a break, the first point is joined to itself, so a lone sample shows as a dot.
            if (PtLast[Idx].Equals(Point.Empty))
            {
                // Clear at a new cycle start pt.
                PtLast[Idx].X = PtV.X;
                PtLast[Idx].Y = PtV.Y;
            }
            g.DrawLine(P, PtLast[Idx].X, PtLast[Idx].Y, PtV.X, PtV.Y);
            PtLast[Idx].X = PtV.X;
            PtLast[Idx].Y = PtV.Y;
        }

        /// <summary>
        /// Uses the same radial mapping as Circular_DrawValue but draws a whole circle at that
        /// radius; e.g. a value of 100 on a range of 0..200 with rings 25..185 gives radius 105.
        /// </summary>
        public void Circular_Draw_Ref_Pts(Graphics g, Pen P, double Value, double RL, double RH)
        {
            double fr = (ScaleH - ScaleL) * (Value - RL) / (RH - RL) + ScaleL;
            if (fr < ScaleL)
                fr = ScaleL;
            else if (fr > ScaleH)
                fr = ScaleH;

            int x = 0, y = 0, len = 0;
            x = ptCenter.X - (int)fr;
            y = ptCenter.Y - (int)fr;
            len = (int)(fr) * 2; 
            g.DrawEllipse(P, new Rectangle(x, y, len, len));
        }

        #region ---------- Circlular Trends ----------
        double TmpAngle = 0;        // Temporary Variable to Save Angle Values.

        /// <summary>
        /// Subtracts at most one full turn from Angle and writes it back through ref, then adds π/2
        /// so that the top becomes zero, matching the sample layout. With DataRng 1024, an angle of
        /// 0 (pointing right) gives (π/2)/0.00614 = 256.
        /// </summary>
        public int Circular_AngleToIndex(ref double Angle)
        {
            if (Angle >= (Math.PI * 2))
                Angle = Angle - (Math.PI * 2);
            TmpAngle = Angle + Math.PI / 2;
            if (TmpAngle >= (Math.PI * 2))
                TmpAngle = TmpAngle - (Math.PI * 2);

            return (int)(TmpAngle / CircleAngle);
        }
        #endregion ---------- Circlular Trends ----------

        /// <summary>
        /// When set, DrawHistTrend draws each pen one pixel wider.
        /// </summary>
        public bool m_PRMode = false;            // PRMode ?
        public bool Show_Ref_Points = false;     // Only Historical Circular Trends
        /// <summary>
        /// Reference values drawn as dashed lines or rings when Show_Ref_Points is set; DrawBkg
        /// stores their pixel positions in Ref_Pts.
        /// </summary>
        public double[] Ref_Vals = new double[] {100.0d, 200.0d};
        public int[] Ref_Pts = new int[2];
        public Pen Ref_Pen = null;
        internal int m_Half1 = 0;
        internal int m_Half2 = 0;

        #region ---------- Horizontal or Vertical Trends ----------
        //DataGap Extensibility
        private void DrawHistTrend(Bitmap bmp, Rectangle rcBkg)
        {
            int i, j, k;
            Graphics g = Graphics.FromImage(bmp);
            int iCnt = 0;
            Pen myBrush;
            Point P1, P2;

            DrawBkg(g, rcBkg);

            P1 = new Point();
            P2 = new Point();

            // One sample is drawn per pixel of the trimmed grid area.
            if (_Direct == Directs.Horizontal)
                iCnt = m_rectTrend.Width;
            else
                iCnt = m_rectTrend.Height;

            int suredWidth = 0;
            for (j = 0; j < m_Pen.Length; j++)
            {
                // Transparent pens are skipped entirely, and their m_LastRT entry is left
                // unchanged.
                if (m_Pen[j].Color == Color.Transparent)
                    continue;
                suredWidth = m_Pen[j].Width;
                if (m_PRMode)   suredWidth = m_Pen[j].Width + 1;    // For Resembling of Historical trend 
                myBrush = GlobalFunctions.GetPen(m_Pen[j].Color, suredWidth);
                for (i = 0; i < iCnt; i++)
                {
                    if (m_HistData[j][i] != NULL_DATA)
                    {
                        if (_Direct == Directs.Horizontal)      // Recall that j is channel/pipe/sample per pen.
                        {                           // Means to start a second from right to left and so on for Historial trends...
                            P1.X = m_rectTrend.Left + i - 1;
                            P2.X = m_rectTrend.Left + i;
                            P1.Y = Locate(m_LastRT[j], j);
                            P2.Y = Locate(m_HistData[j][i], j);
                        }
                        else //Vertical trends
                        {
                            P1.Y = m_rectTrend.Bottom - i;
                            P2.Y = m_rectTrend.Bottom - (i + 1);
                            P1.X = Locate(m_LastRT[j], j);
                            P2.X = Locate(m_HistData[j][i], j);
                        }
                        // A dot is drawn instead of a segment at the first sample, when both ends
                        // coincide, or after a NULL_DATA sample, so gaps are not bridged.
                        if (i == 0 || P1 == P2 || (i > 0 && m_HistData[j][i - 1] == NULL_DATA))
                            g.DrawLine(myBrush, (int)P2.X, (int)P2.Y, (int)P2.X, (int)P2.Y);
                        else
                            g.DrawLine(myBrush, (int)P1.X, (int)P1.Y, (int)P2.X, (int)P2.Y);
                    }
                    // m_LastRT is updated even for NULL_DATA samples; the check above then stops a
                    // line from starting at them.
                    m_LastRT[j] = m_HistData[j][i];
                }
            }

            if (_Direct == Directs.Horizontal)
                k = HGC;
            else
                k = VGC;

            // One label per vertical grid line for horizontal trends, or per horizontal line for
            // vertical trends, counted back from m_PageEndTime.
            for (i = 0; i < k; i++)   // Does not draw ear date-time for "post_print_trend" control
                DrawDateTime(g, m_rectTrend, m_PageEndTime, i, 0);  // Common usage Method

           
            g.Dispose();
        }

        // IMPORTANT METHOD USED BY BOTH FORMATS - PR15/16 and PR17
        public Bitmap GetBmp(List<Bitmap> Bmps, Size size)
        {
            for (int i = 0; i < Bmps.Count; i++)
            {
                Size x = Bmps[i].Size;
                if (x.Equals(size))
                    return Bmps[i];
            }

            Bitmap bmTmp = new Bitmap(size.Width, size.Height);
            Bmps.Add(bmTmp);
            return bmTmp;
        }

        /// <summary>
        /// Disposes and recreates the bitmaps at client size, then re-points Bmp1 and Bmp2, because
        /// the old objects they referred to are gone. For classes other than RealtimeTrendBox,
        /// m_Bitmap2 stays null and so does Bmp2.
        /// </summary>
        public void ResizeBmp()
        {
            if (m_Bitmap1 != null)
                m_Bitmap1.Dispose();
            m_Bitmap1 = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);

            //Bitmap For the Scrolling
            if (this is RealtimeTrendBox)
            {
                if (m_Bitmap2 != null)
                    m_Bitmap2.Dispose();
                m_Bitmap2 = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            }
            Bmp1 = m_Bitmap1; Bmp2 = m_Bitmap2;
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        //DataGap Extensibility
        internal int Locate(double Value, int i)
        {
            int Pos = 0;
            double RngLo, RngHi;
            if (m_Pen.Length == 0)
                return 0;

            Pos = 0;
            RngLo = m_Pen[i].RangeLo;
            RngHi = m_Pen[i].RangeHi;
            if (_Direct == Directs.Horizontal)
            {
                if (Value >= RngHi)
                    Pos = m_rectTrend.Top;
                else if (Value <= RngLo)
                    Pos = m_rectTrend.Bottom - 1;
                else
                    Pos = (int)(m_rectTrend.Top + m_rectTrend.Height * (1 - ((Value - RngLo) / (RngHi - RngLo))));
            }
            else
            {
                if (Value >= RngHi)
                    Pos = m_rectTrend.Right - 1;
                else if (Value <= RngLo)
                    Pos = m_rectTrend.Left;
                else
                    Pos = (int)(m_rectTrend.Left + m_rectTrend.Width * (Value - RngLo) / (RngHi - RngLo));
            }
            return Pos;
        }

        // Selects the size and spacing of the gridlines
        private void DrawBkg(Graphics g, Rectangle rect)
        {
            // Brushes and the grid colour are fetched again on each draw, so colour changes show
            // up at the next paint.
            m_BkgCl = GlobalFunctions.GetBrush(_BkgColor);
            m_StrCl = GlobalFunctions.GetBrush(_TxtColor);
            m_GridCl = _GridColor;

            if (m_BkgCl.Color != Color.Transparent)
            {
                // When printing, the fill covers the whole of m_rectBkg, including the strip below
                // the shortened drawing area.
                if (forPrint)
                    g.FillRectangle(m_BkgCl, m_rectBkg);
                else
                    g.FillRectangle(m_BkgCl, rect);
            }

            Pen myBrush = GlobalFunctions.GetPen(m_GridCl, 1, BcDrawingBase.MyDashStyle.Dash);
            Point P1, P2;
            int remainder = 0;
            P1 = new Point();
            P2 = new Point();
            int i;

            // Example for a horizontal trend 305 px high and 450 px wide: GH = 30, the remainder 5
            // moves the top down 2 and leaves a height of 300; horizontal lines are drawn at Top,
            // Top+30, …, Bottom−1; HGC = 450/100 + 1 = 5 vertical lines at 449, 349, 249, 149 and
            // 49 px from the left.
            if (_Direct == Directs.Horizontal)
            {
                VGC = m_MaxPens;
                // calculate 100 pixels for GridWidth
                GH = rect.Height / VGC;
                GW = 100;
                remainder = rect.Height % VGC;
                rect.Y += (int)(remainder / 2);
                rect.Height -= remainder;

                for (i = 0; i < VGC + 1; i++)
                {
                    P1.X = rect.Left;
                    P2.X = rect.Right;
                    if (i == 0)
                        P2.Y = P1.Y = rect.Top;
                    else if (i == VGC)
                        P2.Y = P1.Y = rect.Bottom - 1;
                    else
                        P2.Y = P1.Y = rect.Top + GH * i;
                    if (myBrush.Color != Color.Transparent)
                        g.DrawLine(myBrush, P1.X, P1.Y, P2.X, P2.Y);      // Redraw proper horizontal grid lines Based on "rcTrend"
                }

                HGC = rect.Width / GW + 1;
                for (i = 0; i < HGC; i++)
                {
                    P2.X = P1.X = rect.Right - GW * i - 1;
                    P1.Y = rect.Top;
                    P2.Y = rect.Bottom - 0;
                    if (myBrush.Color != Color.Transparent)
                        g.DrawLine(myBrush, P1.X, P1.Y, P2.X, P2.Y);
                }
            }
            else
            {
                // Vertical trends mirror this: m_MaxPens equal columns with the width remainder
                // split evenly, and horizontal lines every 100 px from the top.
                HGC = m_MaxPens;

                GW = rect.Width / HGC;
                // 100 pixels for GridHeight
                GH = 100;
                remainder = rect.Width % HGC;
                rect.X += (int)(remainder / 2);
                rect.Width -= remainder;

                for (i = 0; i < HGC + 1; i++)
                {
                    P1.Y = rect.Top;
                    P2.Y = rect.Bottom;
                    if (i == 0)
                        P2.X = P1.X = rect.Left;
                    else if (i == HGC)
                        P2.X = P1.X = rect.Right - 1;
                    else
                        P2.X = P1.X = rect.Left + GW * i;
                    if (myBrush.Color != Color.Transparent)
                        g.DrawLine(myBrush, P1.X, P1.Y, P2.X, P2.Y);
                }

                // calculate 100 pixels for GridHeight
                VGC = rect.Height / GH + 1;
                for (i = 0; i < VGC; i++)
                {
                    P1.X = rect.Left;
                    P2.X = rect.Right;
                    P2.Y = P1.Y = rect.Top + GH * i;
                    if (myBrush.Color != Color.Transparent)
                        g.DrawLine(myBrush, P1.X, P1.Y, P2.X, P2.Y);
                }
            }

            // Locate, DrawHistTrend and DrawDateTime all read m_rectTrend, so this method must run
            // before them in each draw.
            m_rectTrend = rect;               // Resizing CtlBox_RT/Hist cur Configs.
            if ((DataStore.GlobalFunctions.IsPR20) && Show_Ref_Points)
            {            // Only on PR20 and for Historical Trends
                Ref_Pen = GlobalFunctions.GetPen(Color.DarkRed, 2, BcDrawingBase.MyDashStyle.Dash);
                for (i = 0; i < Ref_Pts.Length; i++)
                {
                    // Reference lines are placed on pen 0's range; Locate returns 0 when there are
                    // no pens.
                    Ref_Pts[i] = Locate(Ref_Vals[i], 0);
                    if (_Direct == Directs.Horizontal)
                    {
                        P1.X = rect.Left;
                        P2.X = rect.Right;
                        P1.Y = Ref_Pts[i];
                        P2.Y = P1.Y;
                    }
                    else
                    {
                        P1.X = Ref_Pts[i];
                        P2.X = P1.X;
                        P1.Y = rect.Top;
                        P2.Y = rect.Bottom;
                    }
                    DrawDashLine(g, Ref_Pen, P1, P2, 2);    // Current trend configs Colored dash line.
                }
            }
            m_Half1 = m_DataRng / 2;
            m_Half2 = m_DataRng - m_Half1;
        }

        /// <summary>
        /// Handles only horizontal or vertical lines, drawing alternate d-pixel pieces from the
        /// lower coordinate; other lines draw nothing. With d = 2 from x 0 to 9, it draws 0–2, 4–6
        /// and 8–9.
        /// </summary>
        public static void DrawDashLine(Graphics g, Pen P, Point P1, Point P2, int d)
        {
            int x1 = 0, y1 = 0, x2 = 0, y2 = 0, c = 0;
            Point ptTmp;
            if (P1.Y == P2.Y)
            {
                if (P1.X > P2.X)
                {
                    ptTmp = P1;
                    P1 = P2;
                    P2 = ptTmp;
                }

                x1 = P1.X;
                x2 = P2.X;
                y1 = P1.Y;
                for (; x1 < x2; x1 += d, c++)   // Nonperfective rounded scaling on ruler.
                {
                    if (c % 2 == 0)
                        if (x1 + d < x2)
                            g.DrawLine(P, x1, y1, x1 + d, y1);
                        else
                            g.DrawLine(P, x1, y1, x2, y1);
                }
            }
            else if (P1.X == P2.X)
            {
                if (P1.Y > P2.Y)
                {
                    ptTmp = P1;
                    P1 = P2;
                    P2 = ptTmp;
                }
                x1 = P1.X;
                y1 = P1.Y;
                y2 = P2.Y;
                for (; y1 < y2; y1 += d, c++)     // Nonperfective rounded scaling on ruler.
                {
                    if (c % 2 == 0)
                        if (y1 + d < y2)
                            g.DrawLine(P, x1, y1 + d, x1, y1);
                        else
                            g.DrawLine(P, x1, y1, x1, y2);
                }
            }
        }

        private string m_DateFormat = FormatData.Dates[0];
        /// <summary>
        /// Setting the format repaints at once through Refresh.
        /// </summary>
        public string DateFormat
        {
            get { return m_DateFormat; }
            set
            {
                m_DateFormat = value;
                Refresh();
            }
        }

        /// <summary>
        /// DrawDateTime uses this format only when GlobalFunctions.IsPR20 is false; otherwise it
        /// uses the global TimeFormat.
        /// </summary>
        private string m_TimeFormat = DataStore.GlobalFunctions.TimeFormat;
        public string TimeFormat
        {
            get { return m_TimeFormat; }
            set
            {
                m_TimeFormat = value;
                Refresh();
            }
        }

        public bool forPrint = false;
        /// <summary>
        /// Draws the date and time for grid line index, counting back from dtEndTime; does nothing
        /// when m_NA is set, and a zero end time means now.
        /// </summary>
        internal void DrawDateTime(Graphics g, Rectangle rect, DateTime dtEndTime, int index, int RTCnt)
        {
            if (m_NA)
                return;

            if (dtEndTime.Ticks == 0)
                dtEndTime = DateTime.Now;

            long dt, gap;
            dt = m_Zoom.Ticks;
            // A grid cell is 100 pixels, so each label is 100·m_Zoom earlier than the previous
            // one; with m_Zoom of 1 s, index 2 is 200 s before the end.
            gap = dt * 100;             // GridWidth 


            /*  T n U n T n+1 U n+1 I
             *   <----- Gap = dt * 100---->
             *    rect.Right - Gap * ++index
             *    (index = 1, 2, ... 9, 10.5)  
             */
            dtEndTime = dtEndTime.AddTicks(-1 * index * gap);

            // Historical ticks pass through DataStore.NTtoDST when IsPR20 is set.
            if (DataStore.GlobalFunctions.IsPR20 && (this is HistoricalTrendBox))
                dtEndTime = DataStore.DataStore.NTtoDST(dtEndTime.Ticks);   // if we did not call this function HistoricalTrendBox::GetPageEndTime(), we  should call explicitly

            string sDate = dtEndTime.ToString(DateFormat, DataStore.GlobalFunctions.DateTimeInfo);
            string sTime = "";
            // PR20 currently does not have these new format options for time.  
            if (DataStore.GlobalFunctions.IsPR20)
                sTime = dtEndTime.ToString(DataStore.GlobalFunctions.TimeFormat, DataStore.GlobalFunctions.DateTimeInfo);
            else
                sTime = dtEndTime.ToString(TimeFormat, DataStore.GlobalFunctions.DateTimeInfo);

            Font F = Font;
            // Printing uses a fixed 8-point Arial font instead of the control font.
            if (forPrint) F = GlobalFunctions.CreateGlobalFont("Arial", 8, FontStyle.Regular);
            SizeF StrHF = g.MeasureString(sDate, F);
            SizeF StrTF = g.MeasureString(sTime, F);
            Point ptDate = new Point();
            Point ptTime = new Point();
            
            if (_Direct == Directs.Horizontal)
            {
                if (forPrint)
                {
                    // Printed labels are centred on their grid line; the newest one is
                    // right-aligned at the edge, and any that would start left of the area are
                    // pinned to Left + 2.
                    ptDate.X = (int)(rect.Right - GW * index - StrHF.Width/2);
                    ptTime.X = (int)(rect.Right - GW * index - StrTF.Width/2);
                    
                    if (index == 0)   
                    {
                        ptDate.X = (int)(rect.Right - StrHF.Width - 2);    // To avoid that horizontal date-time LABEL overlaps with the vertical bar labels.
                        ptTime.X = (int)(rect.Right - StrTF.Width -2);
                    }
                    else if (ptDate.X < rect.Left)
                    {   // Means to draw the label Across increasingly on the horizontal ruler.
                        ptDate.X = rect.Left + 2; ptTime.X = rect.Left + 2;
                    }
                }
                else
                {
                    // On screen, labels sit just left of their grid line, shifted further left by
                    // RTCnt.
                    ptDate.X = (int)(rect.Right - GW * index - StrHF.Width - 2 - RTCnt);
                    ptTime.X = (int)(rect.Right - GW * index - StrTF.Width - 2 - RTCnt);
                }
                
                if (forPrint)
                {
                    ptDate.Y = rect.Bottom;
                    ptTime.Y = (int)(rect.Bottom + StrHF.Height);
                }
                else
                {
                    /* [m_rectTrend.Bottom == rect.Bottom
                     *  y must be the True gridtop + here  => m_RectTrend.Bottom - GH
                     *  y must avoid being higher than lower edge.
                     */ 
                    ptDate.Y = (int)(rect.Bottom - GH - StrHF.Height);              
                    ptTime.Y = rect.Bottom - GH + 1;                   
                    if (ptTime.Y + StrTF.Height > rect.Bottom)
                    {
                        ptTime = new Point(ptTime.X, (int)(rect.Bottom - StrTF.Height));
                        ptDate = new Point(ptDate.X, (int)(ptTime.Y - StrHF.Height - 2));
                    }
                }
            }
            else
            {
                // Vertical trends stack date and time at the left edge, GH pixels apart for each
                // index, shifted down by RTCnt.
                ptDate.X = ptTime.X = rect.Left + 3;
                ptDate.Y = rect.Top + GH * index + 2 + RTCnt;  // RealTIme Scrollbar Update
                ptTime.Y = (int)(ptDate.Y + StrTF.Height);
            }

            // m_StrCl comes from DrawBkg, so DrawBkg must run before this method.
            if (m_StrCl.Color != Color.Transparent)
            {
                g.DrawString(sDate, F, m_StrCl, ptDate.X, ptDate.Y);
                g.DrawString(sTime, F, m_StrCl, ptTime.X, ptTime.Y);
            }
        }
        #endregion ---------- Horizontal or Vertical Trends ----------


        /// <summary>
        /// With IsPR20 set, the zoom label uses the localised unit words from GetZmString;
        /// otherwise it uses TimeSpan.ToString, e.g. "00:00:01/Dot". In per-page mode,
        /// HistoricalTrendBox shows PageZoom instead of Zm.
        /// </summary>
        internal void SetZoomStr(TimeSpan Zm)
        {
            if (DataStore.GlobalFunctions.IsPR20)
            {
                if (_ZoomMode == ZoomModes.PerDot)
                    m_ZoomStr = GetZmString(Zm) + m_StrPerDot;
                else// PerPage
                {
                    if (this is HistoricalTrendBox)
                        m_ZoomStr = GetZmString(PageZoom) + m_StrPerPage;
                    else
                        m_ZoomStr = GetZmString(Zm) + m_StrPerPage;
                }
            }
            else
            {
                if (_ZoomMode == ZoomModes.PerDot)
                    m_ZoomStr = Zm.ToString() + m_StrPerDot;
                else// PerPage
                {
                    if (this is HistoricalTrendBox)
                        m_ZoomStr = PageZoom.ToString() + m_StrPerPage;
                    else
                        m_ZoomStr = Zm.ToString() + m_StrPerPage;
                }
            }

        }

        /// <summary>
        /// DotTime and PageTime are aliases with the same values as PerDot and PerPage.
        /// </summary>
        public enum ZoomModes
        {
            PerDot = 0,
            PerPage = 1,
            DotTime = PerDot,
            PageTime = PerPage,
        }
        internal ZoomModes _ZoomMode = ZoomModes.PerDot;

        public TimeSpan PageZoom = new TimeSpan();

        public string m_StrPerDot = "/Dot";
        public string m_StrPerPage = "/Page";
        internal string m_ZoomStr = "";
        private string m_Week = "Week";
        private string m_Day = "Day";
        private string m_Hour = "Hour";
        private string m_Min = "Min";
        private string m_Sec = "Sec";

        /// <summary>
        /// Builds the text from the non-zero units of the span; parts are joined without a
        /// separator, so 9 days 2 hours 30 s gives "1 Week2 Day2 Hour30 Sec", and a zero span gives
        /// an empty string.
        /// </summary>
        private string GetZmString(TimeSpan Zm)
        {
            string sRetStr = "";
            int Days, Weeks;
            if (Zm.Days > 0)
            {
                Weeks = (int)(Zm.Days / 7);
                Days = (int)(Zm.Days % 7);
                if (Weeks > 0)
                    sRetStr = Weeks.ToString() + " " + m_Week;
                if (Days > 0)
                    sRetStr = sRetStr + Days.ToString() + " " + m_Day;
            }
            if (Zm.Hours > 0)
                sRetStr = sRetStr + Zm.Hours.ToString() + " " + m_Hour;
            if (Zm.Minutes > 0)
                sRetStr = sRetStr + Zm.Minutes.ToString() + " " + m_Min;
            if (Zm.Seconds > 0)
                sRetStr = sRetStr + Zm.Seconds.ToString() + " " + m_Sec;
            if (Zm.Milliseconds > 0)
                sRetStr = sRetStr + Zm.Milliseconds.ToString() + " ms";
            return sRetStr;
        }

        /// <summary>
        /// Places the zoom text centred at the top for horizontal trends, at three quarters of the
        /// width for circular ones, and right-aligned just above the middle for vertical ones; it
        /// skips drawing when m_NA is set or the text colour is transparent.
        /// </summary>
        internal void DrawZoomRate(string ZmStr, Graphics g, Rectangle rect)
        {
            if (m_NA)
                return;

            if (TextColor == Color.Transparent)
                return;

            Point pt = new Point();
            SizeF ZmF = g.MeasureString(ZmStr, Font);

            if (this.Direction == Directs.Horizontal || m_IsCircular)
            {
                pt.X = rect.Left + rect.Width / 2 - (int)ZmF.Width / 2;
                if (m_IsCircular)
                    pt.X = (rect.Width * 3 / 4) - (int)ZmF.Width / 2;
                pt.Y = rect.Top + 1;
            }
            else
            {
                pt.X = rect.Right - (int)ZmF.Width - 3;
                pt.Y = rect.Top + rect.Height / 2 - (int)ZmF.Height;
            }

            TxtBr = GlobalFunctions.GetBrush(TextColor);
            g.DrawString(ZmStr, Font, TxtBr, pt.X, pt.Y);
        }

        public enum Directs
        {
            Horizontal = 0,
            Vertical = 1,
        }

        #region ---------- Common Trend Property ----------
        /// <summary>
        /// Keeps the colour in _BkgColor, which DrawBkg reads, and also forwards it to the base
        /// control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return _BkgColor;
            }
            set
            {
                _BkgColor = value;
                base.BackColor = _BkgColor;
                UpdateControl();
            }
        }

        /// <summary>
        /// On a HistoricalTrendBox, the cursor colour follows the text colour.
        /// </summary>
        public Color TextColor
        {
            get { return _TxtColor; }
            set
            {
                _TxtColor = value;
                Hist = this as HistoricalTrendBox;
                if (Hist != null)
                    Hist.CursorColor = value; 

                UpdateControl(); 
            }
        }

        public override MyFont  TextFont
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public Color GridColor
        {
            get { return _GridColor; }
            set { _GridColor = value; UpdateControl(); }
        }

        /// <summary>
        /// Changing direction alters how OnResize derives m_DataRng, so it takes full effect at the
        /// next resize.
        /// </summary>
        public TrendBase.Directs Direction
        {
            get { return _Direct; }
            set { _Direct = value; UpdateControl(); }
        }
        #endregion

        #region ---------- Common TrendCtrl Method ----------
        private int Cnt = 0;
        internal bool m_Loaded = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Called by OnResize with null arguments; it only sets the loaded flag.
        /// </summary>
        private void ctlTrendBox_Load(object sender, EventArgs e)
        {
            m_Loaded = true;
        }

        public int DotCnt = 0;

        /// <summary>
        /// Scratch points shared between helpers: ptOut is written by Circular_DrawLine and
        /// GetAnglePoint and read by DrawVertRuler, and PtV holds the current point in
        /// Circular_DrawValue.
        /// </summary>
        private Point ptOut = new Point();
        private Point ptIn = new Point();
        private Point PtV = new Point();

        /// <summary>
        /// Cleans up only when disposing and components exists, which InitializeComponent ensures;
        /// bitmaps and the timer are disposed, and arrays and pen lists are dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            int i;
            if (disposing && components != null)
            {
                components.Dispose();
                
                if (m_HistData != null)
                    m_HistData = null;
                if (m_HistData_V != null)
                    m_HistData_V = null;
                if (m_HistData_T != null)
                    m_HistData_T = null;
                if(m_RTData != null)
                    m_RTData = null;
                if (m_LastRT != null)
                    m_LastRT = null;

                if (m_Bitmap1 != null)
                {
                    m_Bitmap1.Dispose();
                    m_Bitmap1 = null;
                }
                if(m_Bitmap2 != null)
                {
                    m_Bitmap2.Dispose();
                    m_Bitmap2 = null;
                }
                if (_RTPens != null)
                {
                    for (i = 0; i < _RTPens.Count; i++)
                        _RTPens[i] = null;
                    _RTPens.Clear();
                    _RTPens = null;
                }
                if (_HistPens != null)
                {
                    for (i = 0; i < _HistPens.Count; i++)
                        _HistPens[i] = null;
                    _HistPens.Clear();
                    _HistPens = null;
                }

                if (m_DeftList != null)
                {
                    for (i = 0; i < m_DeftList.Length; i++)
                        m_DeftList[i] = null;
                    m_DeftList = null;
                }

                if (EventTimer != null)
                {
                    EventTimer.Dispose();
                    EventTimer = null;
                }

                if (m_HistData != null)
                {
                    for (i = 0; i < m_MaxPens; i++)
                    {
                        m_HistData[i] = null;
                        m_HistData_V[i] = null;
                        m_HistData_T[i] = null;
                        m_RTData[i] = null;
                    }
                    m_LastRT = null;
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the container whose presence lets Dispose run its cleanup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion ---------- Common TrendCtrl Method ----------
    }
}
