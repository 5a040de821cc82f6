/*
 * Lays out and refreshes the realtime display page: each page's DispData and its slice of the flat
 * pen table decide which of the digital boxes, multi-bar, trend and all-digital box are shown, and
 * where. Initial must run first, to hook the page form and store the shared controls in static
 * fields. Page changes, mode changes and form activation all lead to UpdatePage. UpdatePage starts
 * from the page's client area and passes one rectangle by ref through SetStatusBox, SetDigitalBox
 * and SetBarBox, each taking its share, before the trend and the all-digital box get what remains.
 * Trend pages then reload their history through AllTempData.DecodePage before repainting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using System.Collections.Generic;
using GlobalFunctions = DataStore.GlobalFunctions;

namespace PR20_Lib
{
    /// <summary>
    /// Holds only static state, so there is a single realtime page shared by every caller.
    /// </summary>
    public class RealtimePageCtrl
    {
        public static int StatusIdx = 0;
        public static int PageIdx = 0;
        public static int Title_Height = 35;
        /// <summary>
        /// Default button sizes; AdjustModel shrinks them for the PR20_A1_6Cn model.
        /// </summary>
        public static int Btn_Width = 100;
        public static int Btn_Height = 63;
        public static int BtnV_Height = 63;
        /// <summary>
        /// Full status strip height, used when a page shows more than four status items; pages with
        /// one to four get half of it (40).
        /// </summary>
        public static int Status_Height = 80;
        public static Font m_StrFont = null;
        public static Font m_StrFontB = null;

        public static TitleBar m_TitleBar = null;
        public static HorzBar m_HorzBar = null;
        public static bool IsCfgModal = false;
        public static bool Inited=false;
        public static RealtimeTrendBox RtTrend = null;
        public static MultiBarBox Bar = null;
        public static DigitalBox[] Dgs = null;
        public static StatusBox StatusBox = null;
        public static AllDigitalBox AllDigitalBox = null;
        public static DataStore.DataStore pDataStore = null;
        public static System.Windows.Forms.Timer IdleTimer = null;
        public static AllIdleCtrl m_AllIdleCtrl = null;
        private static bool m_First = true;

        /// <summary>
        /// Runs PR_Control.Do_1Sec on the first paint only; m_First stays false afterwards, so
        /// later paints skip it.
        /// </summary>
        private static void PageFm_OnAfterPaint()
        {
            if (m_First)
            {
                m_First = false;
                PR_Control.Do_1Sec();
            }
        }

        /// <summary>
        /// One-time setup: later calls return without doing anything, so the controls passed first
        /// stay in use. It hooks activation, to lay out the current page again, and painting, to
        /// start the one-second work after the first draw.
        /// </summary>
        public static void Initial(ScreenFm PageFm, ControlsLib.Button[] Btns, DigitalBox[] Digits,
            RealtimeTrendBox _RtTrend, MultiBarBox _Bar, StatusBox _Status, AllDigitalBox _AllDigits)
        {
            if (!Inited)
            {
                Inited = true;
                PageFm.OnAfterActivated += PageFm_OnAfterActivated;
                PageFm.OnAfterPaint += PageFm_OnAfterPaint;
                Dgs = Digits;
                RtTrend = _RtTrend;
                RtTrend.m_PRMode = true;
                Bar = _Bar;
                StatusBox = _Status;
                AllDigitalBox = _AllDigits;
                PR20_Global.MoveCtrl_V(Btns[6]);
            }
        }

        /// <summary>
        /// Applies model-specific sizes. The PR20_A1_6Cn model gets smaller buttons and 10-point
        /// Tahoma regular and bold fonts. Other models keep the default sizes and get only a
        /// 12-point bold m_StrFont, leaving m_StrFontB as it was.
        /// </summary>
        public static void AdjustModel()
        {
            if (GlobalFunctions.m_Model == (int)GlobalFunctions.ModelCode.PR20_A1_6Cn)
            {
                Btn_Width = 60;
                Btn_Height = 40;
                BtnV_Height = 34;
                m_StrFont = ControlsLib.GlobalFunctions.CreateGlobalFont("Tahoma", 10, FontStyle.Regular);
                m_StrFontB = ControlsLib.GlobalFunctions.CreateGlobalFont("Tahoma", 10, FontStyle.Bold);
            }
            else
            m_StrFont = ControlsLib.GlobalFunctions.CreateGlobalFont("Tahoma", 12, FontStyle.Bold);
        }

        /// <summary>
        /// Activation runs the full layout for PageIdx again, not just a repaint.
        /// </summary>
        private static void PageFm_OnAfterActivated()
        {
            UpdatePage(PageIdx);
        }

        /// <summary>
        /// Steps to the next page, wrapping to 0 once PageIdx exceeds m_nPage, and skips pages
        /// whose mode is NoDisplay. Example with m_nPage 3: from 3 it goes to 0, and if page 0 is
        /// NoDisplay it tries 1. The loop ends only when it reaches a page with another mode.
        /// </summary>
        public static void ChangePage()
        {
            PageIdx++;
            if (PageIdx > PR20_Global.m_nPage) PageIdx = 0;

            while (GlobalFunctions.Displays[PageIdx].m_Mode == (byte)PageListMode.NoDisplay)
            {
                PageIdx++;
                if (PageIdx > PR20_Global.m_nPage) PageIdx = 0;
            }

            UpdatePage(PageIdx);
        }

        /// <summary>
        /// PgIdx indexes the vertical bar's page list. An int entry is a realtime page number: the
        /// first screen form is brought up and that page is laid out. Any other entry is handed to
        /// HorzBar's GotoPage as it is, and the title and vertical buttons are updated with no
        /// realtime page selected (-1).
        /// </summary>
        public static void ChangePage(int PgIdx)
        {
            if (VertBar.PgIdxes[PgIdx] is int )
            {
                PageIdx = (int)VertBar.PgIdxes[PgIdx];
                HorzBar.FuncCall("GotoPage", PR_Control.ScreenFmList[0]);
                UpdatePage(PageIdx);
            }
            else
            {
                HorzBar.FuncCall("GotoPage", VertBar.PgIdxes[PgIdx]);
                m_TitleBar.ShowStatus(StatusID.MT_RT, PgIdx);
                VertBar.UpdateBtns(-1);
                m_TitleBar.ShowStatus(StatusID.MT_CUST_PG, VertBar.PgIdxes[PgIdx]);
            }
        }

        /// <summary>
        /// Writes the new mode into the current page's display settings, then lays the page out
        /// again; a NoDisplay mode makes UpdatePage move on to the next page.
        /// </summary>
        public static void ChangeMode(int PgMd)
        {
            DispData Pg = GlobalFunctions.Displays[PageIdx];
            Pg.m_Mode = (byte)PgMd;
            UpdatePage(PageIdx);
        }

        /// <summary>
        /// Creates the menu bar on first use and reuses it afterwards; its button action runs only
        /// when the dialog closes with OK. TopMost is cleared afterwards unless the application is
        /// shutting down.
        /// </summary>
        public static void ShowMenu()
        {
            if (m_HorzBar==null) m_HorzBar = new HorzBar();
            if (m_HorzBar.ShowDialog() == DialogResult.OK)
                m_HorzBar.DoBtnJob();
            if (!ControlsLib.GlobalFunctions.ShutDownFlag) m_HorzBar.TopMost = false;
        }

        /// <summary>
        /// Full layout of page PgIdx. A NoDisplay page is not drawn; ChangePage moves on from
        /// PageIdx instead. Otherwise drawing is paused, the area is shared out in a fixed order,
        /// and drawing resumes at the end.
        /// </summary>
        public static void UpdatePage(int PgIdx)
        {
            DispData Pg = GlobalFunctions.Displays[PgIdx];

            if (Pg.m_Mode == (int)PageListMode.NoDisplay)
            {
                ChangePage();
            }
            else
            {
                // Pauses page drawing while controls are moved and resized; it is resumed at the
                // end of this branch.
                GlobalFunctions.PausePage(true);

                m_TitleBar.ShowStatus(StatusID.MT_RT, PgIdx);
                VertBar.UpdateBtns(PgIdx);

                // Hidden up front; SetRtTrend decides whether it is shown again for this mode.
                RtTrend.Visible = false;

                Rectangle rcBkg = ((Control)GlobalFunctions.ActivePage).ClientRectangle;

                // BtnW is always 0 here, so the area keeps the left edge and width of the client
                // rectangle.
                int BtnW = 0;
                int StH = 0;

                // Status strip height: 0 with no status, Status_Height (80) with more than four
                // configured items, otherwise half of it (40).
                if (Pg.m_Status > 0)
                {
                    if (GetStatusCnt(Pg) > 4)
                        StH = Status_Height;
                    else
                        StH = Status_Height / 2;
                }

                // Takes the status strip off the bottom; SetStatusBox then places the box at the
                // new bottom edge, inside the strip just removed. Example: an 800x480 client area
                // with six status items gives an 800x400 area and an 80-high box at y 400.
                rcBkg = new Rectangle(rcBkg.Left + BtnW, rcBkg.Top, rcBkg.Width - BtnW,
                    rcBkg.Height  - StH);

                SetStatusBox(StatusBox, Pg, rcBkg, StH);

                // Only pens with a source are returned, so the digital boxes, bar and trend all
                // work from the same compacted pen list.
                PenData[] Pens = GetPagePens(PgIdx);
                
                   // Digital boxes come before the bar and trend because in trend and bar modes
                   // they take their rows off rcBkg, which is passed by ref.
                   SetDigitalBox(true, Pg.m_Mode, Dgs, Pens, ref rcBkg);

                // In TrendAV_Bar mode the bar takes its share of what the digital boxes left.
                SetBarBox(Pg, Pens, ref rcBkg);

                if (Bar.Visible)
                    Bar.SetPageCfg(PR20_Global.TagCfg, Pens, Cfg_Base.Colors);

                // The trend and the all-digital box both get whatever area is left; they are shown
                // for different modes, so at most one is visible.
                SetRtTrend(RtTrend, Pg, Pens, rcBkg);
                SetAllDigitalBox(Pg, rcBkg);

                // The trend's buffers are filled from the data store and bound before it repaints.
                if (RtTrend.Visible)
                {
                    AllTempData.DecodePage(PgIdx);
                    RefreshRtTrend();
                }

                ((Control)GlobalFunctions.ActivePage).Invalidate();

                GlobalFunctions.PausePage(false);
            }
        }

        /// <summary>
        /// Shown only in AllDigital mode. It lists the dictionary index of every configured tag
        /// with m_ChType above 0, turns the second vertical button into an up/down scroller when
        /// those tags need scrolling, and fills the remaining area. Rows are 60 high on the
        /// PR20_W_16Cn model and 40 otherwise.
        /// </summary>
        public static void SetAllDigitalBox(DispData Pg, Rectangle rcBkg)
        {
            AllDigitalBox.Visible = Pg.m_Mode == (int)PageListMode.AllDigital;
            if (!AllDigitalBox.Visible) return;

            List<int> Tags = new List<int>();
            TagData Tag = null;
            for (int i = 0; i < PR20_Global.TagCfg.Length; i++)
            {
                Tag = PR20_Global.TagCfg[i].m_Tag;
                if (Tag.m_ChType > 0)
                    Tags.Add(GlobalFunctions.TagDictionary.IndexOf(Tag.m_Name));
            }

            if (AllDigitalBox.NeedScroll(Tags.Count))
            {
                VertBar.VertBtns[1].Enable = true;
                VertBar.VertBtns[1].SetBmp(PR20_Global.BmpUpDn);
            }

            int DgHeight = 40;
            if (GlobalFunctions.m_Model == (int)GlobalFunctions.ModelCode.PR20_W_16Cn)
                DgHeight = 60;
            
            AllDigitalBox.SetPageCfg(Tags, DgHeight, GlobalFunctions.m_Model);

            AllDigitalBox.Bounds = rcBkg;
        }

        /// <summary>
        /// Bounds are set even when the bar is hidden. Only in TrendAV_Bar mode does the bar take
        /// space from rcBkg: with m_direction 0 its width comes off the right edge, otherwise its
        /// height comes off the top. Example: an 800x300 area with a 150-wide bar leaves 650x300
        /// for the trend.
        /// </summary>
        public static void SetBarBox(DispData Pg,PenData[] Pens, ref Rectangle rcBkg)
        {
            Bar.Visible = (Pg.m_Mode == (int)PageListMode.BarAV ||
                                Pg.m_Mode == (int)PageListMode.TrendAV_Bar);

            Bar.SetBounds(Pg.m_Mode, Pg.m_direction, rcBkg, Pens.Length, PR20_Global.m_nPen);

            if (!Bar.Visible) return;

            Rectangle rcBar = Bar.Bounds;

            if (Pg.m_Mode == (int)PageListMode.TrendAV_Bar)
            {
                if (Pg.m_direction == 0)
                    rcBkg = new Rectangle(rcBkg.Left, rcBkg.Top, rcBkg.Width - rcBar.Width, rcBkg.Height);
                else
                    rcBkg = new Rectangle(rcBkg.Left, rcBkg.Top + rcBar.Height, rcBkg.Width, rcBkg.Height - rcBar.Height);
            }
        }

        /// <summary>
        /// Allows painting and redraws the trend at once, after its buffers have been loaded.
        /// </summary>
        public static void RefreshRtTrend()
        {
            RtTrend.CanPaint = true;
            RtTrend.Refresh();
        }

        /// <summary>
        /// Pens are stored flat, m_nPen per page, so page PgIdx owns the entries from PgIdx*m_nPen
        /// up to the next page; with 6 pens per page, page 2 uses 12 to 17. Slots with m_Source 0
        /// are left out, and an index at or past m_nPage gives an empty array.
        /// </summary>
        public static PenData[] GetPagePens(int PgIdx)
        {
          List<PenData> Pens = new List<PenData>();

            if (PgIdx >= PR20_Global.m_nPage)
                return Pens.ToArray();

            int PenIdx = PgIdx * PR20_Global.m_nPen;

            PenData Pen = null;
            for (int i = 0; i < PR20_Global.m_nPen; i++)
            {
                Pen = GlobalFunctions.Pens[PenIdx + i];
                if (Pen.m_Source > 0) Pens.Add(Pen);
            }
            return Pens.ToArray();
        }

        /// <summary>
        /// m_Speed indexes the two tables as if they were joined: 0 to 9 pick a per-point interval
        /// from DotSpeedTable, and 10 and up pick a whole-page span from PageSpeedTable, so 12
        /// gives one hour.
        /// </summary>
        public static TimeSpan GetPageSpeed(DispData Pg)
        {
            TimeSpan Speed=TimeSpan.Zero;

            if(Pg.m_Speed < DotSpeedTable.Length)
                 Speed = DotSpeedTable[Pg.m_Speed];
            else
                Speed = PageSpeedTable[Pg.m_Speed-DotSpeedTable.Length];

            return Speed;
        }

        /// <summary>
        /// Ten entries; this count is the boundary between the two speed ranges used by
        /// GetPageSpeed, SetRtTrend and DecodePage.
        /// </summary>
        public static readonly TimeSpan[] DotSpeedTable =
            {TimeSpan.FromMilliseconds(100),TimeSpan.FromSeconds(1),TimeSpan.FromSeconds(2),TimeSpan.FromSeconds(5),
                TimeSpan.FromSeconds(10),TimeSpan.FromSeconds(20),TimeSpan.FromSeconds(30),
                TimeSpan.FromMinutes(1),TimeSpan.FromMinutes(5),TimeSpan.FromMinutes(10)};

        /// <summary>
        /// Seven whole-page spans, reached with m_Speed 10 to 16.
        /// </summary>
        public static readonly TimeSpan[] PageSpeedTable = {TimeSpan.FromMinutes(10),TimeSpan.FromMinutes(30),
                TimeSpan.FromHours(1),TimeSpan.FromHours(2),TimeSpan.FromHours(4),TimeSpan.FromHours(8),TimeSpan.FromDays(1)};

        /// <summary>
        /// Paired by index: the black background takes white text and the white background takes
        /// black.
        /// </summary>
        public static readonly Color[] TrendBkgColors = {Color.Black, Color.White};
        public static readonly Color[] TrendTxtColors = {Color.White, Color.Black};


        /// <summary>
        /// Shown only in TrendOnly and TrendAV_Bar modes. The speed range picks the zoom mode:
        /// DotSpeedTable entries use DotTime and PageSpeedTable entries use PageTime. The pen list
        /// is rebuilt on every call, with each pen bound to its tag through the tag dictionary and
        /// coloured from the shared palette; the trend then fills rcTrend and repaints.
        /// </summary>
        public static void SetRtTrend(RealtimeTrendBox RtTrend,DispData Pg, PenData[] Pens,Rectangle rcTrend)
        {
            RtTrend.Visible = (Pg.m_Mode == (int)PageListMode.TrendOnly ||
                                Pg.m_Mode == (int)PageListMode.TrendAV_Bar);
            if (!RtTrend.Visible) return;

            RtTrend.Set_PR20_Cfg(Pg.m_direction,Pg.m_Color);

            TimeSpan Speed = TimeSpan.Zero;
            TrendBase.ZoomModes ZoomMode = TrendBase.ZoomModes.DotTime;
            if (Pg.m_Speed < DotSpeedTable.Length)
            {
                ZoomMode = TrendBase.ZoomModes.DotTime;
                Speed = DotSpeedTable[Pg.m_Speed];
            }
            else
            {
                ZoomMode = TrendBase.ZoomModes.PageTime;
                Speed = PageSpeedTable[Pg.m_Speed - DotSpeedTable.Length];
            }

            if (RtTrend.Zoom != Speed || RtTrend.ZoomMode != ZoomMode)
            {
                RtTrend.Zoom = Speed;
                RtTrend.ZoomMode = ZoomMode;
            }

            RtTrend.Pens.Clear();
            TagData Tag;
            MyPen pen;
            for (int i = 0; i < Pens.Length; i++)
            {
                // m_Source is 1-based, so source 1 is TagCfg[0].
                Tag = PR20_Global.TagCfg[Pens[i].m_Source - 1].m_Tag;
                pen = new MyPen();
                pen.TagBinding = GlobalFunctions.DefaultTagDic[GlobalFunctions.TagDictionary.IndexOf(Tag.m_Name)];
                pen.Color = Cfg_Base.Colors[Pens[i].m_Color];
                pen.Width = Pens[i].m_Width;
                pen.RangeLo = Pens[i].m_RangeLo;
                pen.RangeHi = Pens[i].m_RangeHi;
                RtTrend.Pens.Add(pen);
            }

            RtTrend.Location = rcTrend.Location;

            RtTrend.Size = new Size(rcTrend.Width, rcTrend.Height);

            RtTrend.PropertiesInited();

            RtTrend.CanPaint = true;
            RtTrend.Refresh();

        }

        /// <summary>
        /// Collects the data-store pen records for the page's pen slots. The store's m_Pens is
        /// indexed by tag, so each slot's m_Source minus 1 selects the record; slots with no
        /// source, or with a source past the store's length, are skipped.
        /// </summary>
        public static CPenData[] GetPenDatas(DataStore.DataStore pDataStore, int PgIdx)
        {
            List<CPenData> Datas = new List<CPenData>();

            int PenIdx = 0;
            int Source = 0;
            for (int i = 0; i < PR20_Global.m_nPen; i++)
            {
                PenIdx = PgIdx * PR20_Global.m_nPen + i;
                Source = GlobalFunctions.Pens[PenIdx].m_Source - 1;
                if (Source >=0 && Source < pDataStore.m_Pens.Length)
                    Datas.Add(pDataStore.m_Pens[Source]);
            }

            return Datas.ToArray();
        }

        /// <summary>
        /// Sizes, labels, colours and binds one digital box per rectangle from GetRCs, in pen
        /// order, and hides the rest. Realtime boxes are bound to the pen's tag; otherwise the
        /// binding is empty and only the value set here is shown.
        /// </summary>
        public static void SetDigitalBox(bool IsRealtime,int Mode, DigitalBox[] Dgs, PenData[] Pens,ref Rectangle rcBkg)
        {
            Rectangle[] RCs = GetRCs(IsRealtime, Mode, Pens.Length, ref rcBkg);

            int VSize = 0;
            int TSize = 0;

            // These count-based sizes are kept only in DigitalOnly mode; other modes overwrite
            // them with fixed sizes below.
            VSize = AllDigitalBox.Get_V_FontSize(RCs.Length);
            TSize = AllDigitalBox.Get_T_FontSize(RCs.Length);

            for (int i = 0; i < Dgs.Length; i++)
            {
                if (i < RCs.Length)
                {
                    Dgs[i].Visible = true;
                    Dgs[i].Location = RCs[i].Location;
                    Dgs[i].Size = new Size(RCs[i].Width, RCs[i].Height);

                    PenData Pen = Pens[i];
                    TagData Tag = PR20_Global.TagCfg[Pen.m_Source - 1].m_Tag;

                    Dgs[i].Attribute1 = Tag.m_Name;
                    Dgs[i].Attribute4 = Tag.m_Unit;
                    Dgs[i].ValueFontName = "Arial";

                    if (Mode == (int)PageListMode.DigitalOnly)
                        Dgs[i].FontName = "Arial";
                    else
                        Dgs[i].FontName = "Tahoma";

                    // Fixed sizes outside DigitalOnly: PR20_A1_6Cn uses value size 20 and title
                    // size 9 in bold, or a regular value size of 14 when not realtime; other
                    // models use 27 and 10 in bold.
                    if (Mode != (int)PageListMode.DigitalOnly)
                    {
                        if (GlobalFunctions.m_Model == (int)GlobalFunctions.ModelCode.PR20_A1_6Cn)
                        {
                            VSize = 20;
                            TSize = 9;

                            Dgs[i].ValueStyle = FontStyle.Bold;

                            if (!IsRealtime)
                            {
                                VSize = 14;
                                Dgs[i].ValueStyle = FontStyle.Regular;
                            }
                        }
                        else
                        {
                            VSize = 27;
                            TSize = 10;
                            Dgs[i].ValueStyle = FontStyle.Bold;
                        }
                    }
                    else
                        Dgs[i].ValueStyle = FontStyle.Regular;

                    Dgs[i].ValueFontSize = VSize;
                    Dgs[i].FontSize = TSize;
                    Dgs[i].FontStyle = FontStyle.Regular;
                    Dgs[i].CreateFont();
                    Dgs[i].BackColor = Cfg_Base.Colors[Pen.m_Color];

                    // The text colour is the RGB complement of the pen colour, opaque; for
                    // example, red FF0000 gives 00FFFF. Gray would invert to nearly the same gray,
                    // so it gets white text instead.
                    if (Cfg_Base.Colors[Pen.m_Color] == Color.Gray)
                        Dgs[i].ForeColor = Color.White;
                    else
                        Dgs[i].ForeColor =
                            Color.FromArgb(255, Color.FromArgb((~Cfg_Base.Colors[Pen.m_Color].ToArgb()) & 0xffffff));

                    if (IsRealtime)
                        Dgs[i]._TagBinding = new BindingClass(GlobalFunctions.DefaultTagDic[GlobalFunctions.TagDictionary.IndexOf(Tag.m_Name)], 0);
                    else
                        Dgs[i]._TagBinding = new BindingClass("", 0);

                    Dgs[i].Decimal = Tag.m_Decimal;
                    // The current value is shown at once, before any realtime update arrives.
                    Dgs[i].GetTagIndex();
                    Dgs[i].SetValue(Tag.ValueDouble);
                }
                else
                    Dgs[i].Visible = false;

                Dgs[i].SetDirectDraw(false);

            }
        }

        /// <summary>
        /// Counts the status slots whose m_StatusBar1 code is non-zero.
        /// </summary>
        public static int GetStatusCnt(DispData Pg)
        {
            int cnt = 0;
            for (int i = 0; i < Pg.m_StatusBar1.Length; i++)
            {
                if (Pg.m_StatusBar1[i] > 0) cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// For each slot, m_StatusBar1 picks the source list (1 DI, 2 DO, 3 AO, 4 a tag counted
        /// after the first m_nAI entries of TagCfg) and m_StatusBar2 gives the index in it; any
        /// other code is skipped. The same code is also passed as the item's colour value. The box
        /// spans rcBkg's width at height StH and sits just below rcBkg.
        /// </summary>
        public static void SetStatusBox(StatusBox _StatusBox, DispData Pg,Rectangle rcBkg,int StH)
        {
            _StatusBox.Visible = Pg.m_Status > 0;
            if (Pg.m_Status > 0)
            {
                int BarMode = 0;
                int Index=0;

                List<TagData> Tags = new List<TagData>();
                List<byte> Colors = new List<byte>();
                TagData Tag = null;

                for (int i = 0; i < Pg.m_StatusBar1.Length; i++)
                {
                    BarMode = Pg.m_StatusBar1[i];
                    Index = Pg.m_StatusBar2[i];
                    Tag = null;

                    switch (BarMode)
                    {
                        case 1: Tag = PR20_Global.DICfg[Index].m_Tag; break;
                        case 2: Tag = PR20_Global.DOCfg[Index].m_Tag; break;
                        case 3: Tag = PR20_Global.AOCfg[Index].m_Tag; break;
                        case 4: Tag = PR20_Global.TagCfg[PR20_Global.m_nAI + Index].m_Tag; break;
                    }

                    if (Tag != null)
                    {
                        Tags.Add(Tag);
                        Colors.Add((byte)BarMode);
                    }
                }
                // Four status lines, five on the PR20_W_16Cn model.
                int LineCnt = 4;

                if (GlobalFunctions.m_Model == (int)GlobalFunctions.ModelCode.PR20_W_16Cn)
                    LineCnt = 5;

                _StatusBox.SetStatus(LineCnt, Tags.ToArray(), Colors.ToArray());
                _StatusBox.Size = new Size(rcBkg.Width,StH);
                _StatusBox.Location = new Point(rcBkg.Left, rcBkg.Bottom);
            }
        }

        /// <summary>
        /// Works out one rectangle per digital box. DigitalOnly fills the whole area and leaves
        /// rcBkg unchanged. Trend and bar modes put a row of boxes at the top, plus one at the
        /// bottom for more than three, and shrink rcBkg to the band between them. Modes numbered
        /// above TrendAV_Bar get no rectangles.
        /// </summary>
        public static Rectangle[] GetRCs(bool IsRealtime, int Mode, int Num, ref Rectangle rcBkg)
        {
            int xCnt = 0;
            int yCnt = 0;
            int extCnt = 0;
            int Hcnt = 0;
            int Wcnt = 0;
            int x = 0;
            int y = 0;
            int W = 0;
            int H = 0;

            List<Rectangle> RCs = new List<Rectangle>();

            if (Mode > (int)PageListMode.TrendAV_Bar) return RCs.ToArray();

            // DigitalOnly: two columns once there are more than two values, with an odd last value
            // spanning the full width. Example, Num 5: 3 rows (5/2 + 1) of height/3 and boxes of
            // width/2, with the fifth alone on a full-width row.
            if (Mode == (int)PageListMode.DigitalOnly)
            {
                extCnt = Num % 2;
                if (Num > 2)
                    Wcnt = Num / 2 + extCnt;
                else
                    Wcnt = Num;

                if (Num > 2)
                    Hcnt = 2;
                else
                    Hcnt = 1;
                H = rcBkg.Height / Wcnt;
                W = rcBkg.Width / Hcnt;

                bool IsEnd = false;
                for (int w = 0; w < Wcnt; w++)
                {
                    // Here y holds the left edge and x the top; the Rectangle below takes them in
                    // that order.
                    y = rcBkg.Left;
                    x = rcBkg.Top + H * w;

                    IsEnd = (w == (Wcnt - 1)) && (extCnt > 0);

                    if (IsEnd || (Hcnt == 1))
                        W = rcBkg.Width;

                    RCs.Add(new Rectangle(y, x, W, H));
                    if (IsEnd) break;

                    if (Hcnt == 1)
                        continue;

                    // The second column starts at the right edge of the box just added.
                    y = RCs[RCs.Count - 1].Right;
                    RCs.Add(new Rectangle(y, x, W, H));
                }
            }
            else
            {
                // Other modes: up to 3 values sit in one top row. From 4 to 10, the top row takes
                // the smaller half and the bottom row the rest, so 5 gives 2 on top and 3 below.
                if (Num > 3)
                    Wcnt = 2;
                else
                    Wcnt = 1;

                switch (Num)
                {
                    case 1:
                    case 2:
                    case 3:
                        xCnt = Num;
                        yCnt = 0;
                        break;
                    case 4:
                        xCnt = 2;
                        yCnt = 2;
                        break;
                    case 5:
                        xCnt = 2;
                        yCnt = 3;
                        break;
                    case 6:
                        xCnt = 3;
                        yCnt = 3;
                        break;
                    case 7:
                        xCnt = 3;
                        yCnt = 4;
                        break;
                    case 8:
                        xCnt = 4;
                        yCnt = 4;
                        break;
                    case 9:
                        xCnt = 4;
                        yCnt = 5;
                        break;
                    case 10:
                        xCnt = 5;
                        yCnt = 5;
                        break;
                }

                W = rcBkg.Width / xCnt;
                // Row height is 50, or 40 on PR20_A1_6Cn (25 when not realtime).
                H = 50;

                if (GlobalFunctions.m_Model == (int)GlobalFunctions.ModelCode.PR20_A1_6Cn)
                {
                    H = 40;
                    if (!IsRealtime)
                      H = 25;
                }

                for (int iAi1 = 0; iAi1 < xCnt; iAi1++)
                {
                    x = rcBkg.Left + W * iAi1;
                    y = rcBkg.Top;

                    // The last box in the row absorbs the division remainder: a width of 801 over
                    // 2 boxes gives 400 and 401.
                    if (iAi1 > 0 && iAi1 == xCnt - 1)
                        W = rcBkg.Right - RCs[RCs.Count - 1].Right;

                    RCs.Add(new Rectangle(x, y, W, H));
                }

                if (yCnt > 0)
                {
                    W = rcBkg.Width / yCnt;
                    for (int iAi1 = 0; iAi1 < yCnt; iAi1++)
                    {
                        x = rcBkg.Left + W * iAi1;
                        y = rcBkg.Bottom - H;

                        if (iAi1 > 0 && iAi1 == yCnt - 1)
                            W = rcBkg.Right - RCs[RCs.Count - 1].Right;

                        RCs.Add(new Rectangle(x, y, W, H));
                    }
                }

                // rcBkg becomes the band below the top row; with two rows its height loses both
                // rows. Example: 400 high, H 50 and two rows give top + 50 and a height of 300.
                x = rcBkg.Left;
                y = rcBkg.Top + H;
                W = rcBkg.Width;
                H = rcBkg.Height - Wcnt * H;
                rcBkg = new Rectangle(x, y, W, H);
            }
            return RCs.ToArray();
        }
    }
}
