using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DataStore;
using MoveFlashElementLib;

namespace ControlsLib
{
    /// <summary>
    /// Summary description for MultiIoBar.
    /// </summary>
    public class MultiBarBox : AlphaControl
    {
        private StringFormat sf;
        private int PW = 0;
        private int PH = 0;
        private int m_VBorder = 4;
        private int m_Mode = 1;
        private int m_Direct = 0;
        private int m_Limit = 0;


        private PenData[] m_Pens = null;
        private Rectangle m_rcBkg = new Rectangle();
        private DataStore.PRTagCfg[] Tags = null;

        private Brush brBlack = null;

        private Color[] m_Colors = null;

        private bool m_RectInited = false;
        private Rectangle[] m_rcPens = null;
        private Rectangle[] m_rcBars = null;

        private int BW = 0;
        private int BH = 0;


        /// <summary>
        /// Eleven entries, one per tenth of the scale from 0 to 10, reused for each pen in turn.
        /// </summary>
        private Point[] StrPts = new Point[11];
        private string[] ScaleStr = new string[11];

        private double dV = 0;
        private double ScaleV = 0;

        Font GridFont = null;

        Point[] Pts = new Point[3];
        int X = 0;
        int Y = 0;
        int h = 0;
        double RL = 0;
        double RH = 0;
        int RZ = 0;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Nothing is drawn until SetPageCfg supplies pens.
        /// </summary>
        public MultiBarBox()
        {
            InitializeComponent();
            IsAlpha = true;
        }

        public override void PropertiesInited()
        {
            base.PropertiesInited ();
            Set_Timer(1000);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint (pe);
        }

        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            if (m_Pens == null) return; 
            m_BackBrush = GlobalFunctions.GetBrush(Color.FromArgb(230, 230, 230));
            gx.FillRectangle(m_BackBrush,CtrlRect);

            // Rectangles are rebuilt from CtrlRect on every full Draw. Scan only repaints the
            // fills, using the last set built.
            GetAllRects(m_Pens.Length);
            DrawAllRects(gx);
            DrawValues(gx);
        }

        public override void Scan()
        {
            // m_RectInited is set only by GetAllRects, so Scan does nothing before the first full
            // Draw.
            if(!this.Visible || !m_RectInited) return;
            Graphics g = ParentFm.CreateGraphics();
            DrawValues(g);
            g.Dispose();
        }
        /// <summary>
        /// Mode, direction and limit are stored even while hidden, because SetPageCfg and the
        /// layout read them. Bounds change only while visible.
        /// </summary>
        public void SetBounds(int Mode,int Direct,Rectangle rcBkg,int PenCnt,int Limit)
        {
            m_Mode = Mode;
            m_Direct = Direct;
            m_Limit = Limit;
            if(!this.Visible) return;
            Rectangle rc = new Rectangle();
            int PenW = 0;
            int PenH = 0;
            switch(m_Mode)
            {
                case PublicConfig.REC_BAR_MULTIMODE:     //单行，显示多支笔
                    rc = rcBkg;
                    // Multi mode splits the width evenly among m_Limit slots: 600 px with a limit
                    // of 8 gives 75 px.
                    this.PW = rc.Width / m_Limit;
                    break;
                case PublicConfig.REC_BAR_TREND:
                    // Trend mode docks a strip on the right of 37 px per pen plus 4, e.g. 3 pens
                    // give 115 px. In the other direction it uses 22 px rows plus 8 at the top.
                    if(Direct == PublicConfig.REC_BAR_HORIZENTAL)
                    {
                        PW = 37;
                        PenW = PW * PenCnt + 4;
                        rc = new Rectangle(rcBkg.Right - PenW,rcBkg.Top,PenW,rcBkg.Height);						
                    }
                    else
                    {
                        PH = 22;
                        PenH = PH * PenCnt + 8;
                        rc = new Rectangle(rcBkg.Left,rcBkg.Top,rcBkg.Width,PenH);						
                    }
                    break;
                default:
                    break;
            }

            // Any other mode leaves rc empty, giving the control zero size.
            this.Bounds = rc;
        }

        public void SetPageCfg(DataStore.PRTagCfg[] PRTags,PenData[] Pens,Color[] ColorTable)
        {
            m_rcBkg = CtrlRect;
            m_Pens = Pens;

            m_Colors = ColorTable;
            // Tags is allocated from m_Limit only on the first call. Each pen's m_Source is
            // 1-based into PRTags.
            if(Tags == null) Tags = new DataStore.PRTagCfg[m_Limit];
            for (int i = 0; i < m_Pens.Length; i ++)
            {
                Tags[i] = PRTags[m_Pens[i].m_Source - 1];
            }
            brBlack = GlobalFunctions.GetBrush(Color.Black);
            if(m_Mode == PublicConfig.REC_BAR_TREND)
            {
                if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL)
                    CreateVertFont();
                else
                    GridFont = GlobalFunctions.CreateGlobalFont("Tahoma",8,FontStyle.Regular);
            }
            else
            {
                if(DataStore.GlobalFunctions.m_UI == PublicConfig.UI_MoveCAN)
                    GridFont = GlobalFunctions.CreateGlobalFont("Tahoma",8,FontStyle.Regular);
                else
                    GridFont = GlobalFunctions.CreateGlobalFont("Tahoma",10,FontStyle.Regular);
            }
            this.Refresh();
        }

        private void GetAllRects(int Num)
        {
            m_rcPens = new Rectangle[Num];
            m_rcBars = new Rectangle[Num];
            m_rcBkg = CtrlRect;
            int Lf,Up,W,H,i;
            Lf = m_rcBkg.Left;
            Up = m_rcBkg.Top;
            W = m_rcBkg.Width;
            H = m_rcBkg.Height;
            // Multi mode centres the pen columns. At 620 px, 3 columns of 75 px form a 225 px
            // block starting 197 px in.
            if(m_Mode == PublicConfig.REC_BAR_MULTIMODE)
            {
                m_rcBkg = new Rectangle(Lf + (W - PW * Num) / 2,Up,PW * Num,H);
            }

            Lf = m_rcBkg.Left;
            Up = m_rcBkg.Top;
            W = m_rcBkg.Width;
            H = m_rcBkg.Height;
            // Multi mode and REC_BAR_HORIZENTAL place pens side by side with upright bars.
            // Vertical trend stacks pens as rows with lying bars.
            if(m_Mode == PublicConfig.REC_BAR_MULTIMODE || m_Direct == PublicConfig.REC_BAR_HORIZENTAL)
                //默认为垂直
            {
                if(m_Mode == PublicConfig.REC_BAR_TREND)
                {
                    Lf += 2;
                }
                for(i = 0; i < Num; i ++)
                {
                    m_rcPens[i] = new Rectangle(
                        Lf + i * PW,
                        Up,
                        PW,
                        H);
                    GetBarRect( ref m_rcBars[i],m_rcPens[i]);
                }
            }
            else
            {
                for(i = 0; i < Num; i ++)
                {
                    m_rcPens[i] = new Rectangle(
                        Lf, 
                        Up + i * PH,
                        W,
                        PH);
                    GetBarRect( ref m_rcBars[i],m_rcPens[i]);
                }
            }
            m_RectInited = true;


        }

        private void GetBarRect(ref Rectangle rcBar,Rectangle rcPen)
        {
            int Lf = 0,Up = 0,W = 0,H = 0;
            int r = 0,r1 = 0,r2 = 0;

            Lf = rcPen.Left;
            Up = rcPen.Top;
            W = rcPen.Width;
            H = rcPen.Height;
            if(m_Mode == PublicConfig.REC_BAR_MULTIMODE || m_Direct == PublicConfig.REC_BAR_HORIZENTAL)
                //默认为垂直
            {
                if(m_Mode != PublicConfig.REC_BAR_TREND)
                {
                    int BarMargin = 15;
                    if (DataStore.GlobalFunctions.m_UI == PublicConfig.UI_MoveCAN) BarMargin = 5;
                    BW = 25;
                    // The bar length is trimmed to a multiple of 10 so the ten divisions land on
                    // whole pixels. With H 247 the remainder is 7: 3 px go above and 4 below.
                    r = H % 10;
                    r1 = r / 2;
                    r2 = r - r1;
                    // Non-trend bars are a fixed 25 px wide and sit 10 px in, leaving room for
                    // labels on the right. The margin is 15 px at each end, or 5 on UI_MoveCAN.
                    Lf += 10;
                    Up = Up + r1 + BarMargin;
                    H = H - r - 2 * BarMargin;
                }
                else 
                {
                    BW = W / 2;
                    r = H % 10;
                    r1 = r / 2;
                    r2 = r - r1;
                    Lf += (W - BW) / 2;
                    Up += r1;
                    H -= r;
                }
                rcBar = new Rectangle(Lf,Up,BW,H);
            }
            else
            {
                // Lying bars are a fixed 10 px high and centred in the row. Their width is trimmed
                // to a multiple of 10 in the same way.
                BH= 10;
                r = W % 10;
                r1 = r / 2;
                r2 = r - r1;
                Lf += r1;
                Up += (H - BH) / 2;
                W -= r;
                rcBar = new Rectangle(Lf,Up,W,BH);
            }
        }

        private void DrawGrid(Graphics g,int Idx)
        {
            RL = m_Pens[Idx].m_RangeLo;
            RH = m_Pens[Idx].m_RangeHi;
            dV = (RH - RL) / 10;
            int Ps,PsMargin = 7;//包括标尺的起始位置边界
            int PMargin = 6;
            // With several pens in multi mode, PMargin is the number of "0" widths that fit
            // between neighbouring bars after a 7 px overhang each side, less one. A 50 px gap
            // with a 7 px digit gives 4.
            if(m_Pens.Length > 1 && m_Mode == PublicConfig.REC_BAR_MULTIMODE)
                PMargin = (int)((m_rcBars[1].Left - m_rcBars[0].Right - PsMargin*2)/g.MeasureString("0",GridFont).Width - 1);	

            for(int i = 0; i < 11;i ++)
            {			
                // The end labels use RangeHi and RangeLo exactly instead of the stepped value.
                if(i == 0)
                    ScaleV = RH;
                else if(i == 10) 
                    ScaleV = RL;
                else
                    ScaleV = RH - i * dV;
                ScaleStr[i] = DataStore.GlobalFunctions.ValueToString(ScaleV,(int)Tags[Idx].m_Tag.m_Decimal,PMargin);
            }
            Pen myPen = GlobalFunctions.GetPen(Color.Black,1);
            int Yp,Step = 3;
            // One tenth of the bar's length. The trimming makes ticks divide evenly, and the last
            // tick sits on the final pixel.
            int MinWd = m_rcBars[Idx].Height / 10;
            int MajWd = m_rcBars[Idx].Width / 10;
            int x = 0,y = 0;
            int Left = 0;
            int Top = 0;
            int Right = 0;
            int Bottom = 0;

            SizeF Sz;

            if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL || m_Mode == PublicConfig.REC_BAR_MULTIMODE)
            {
                for(int i = 0; i < 11;i ++)
                {
                    if(i == 10) Yp = m_rcBars[Idx].Bottom-1;
                    else Yp = m_rcBars[Idx].Top + MinWd * i;
                    // End ticks overhang the bar by 7 px on each side, inner ticks by 3.
                    if(i == 0 || i == 10) Ps = PsMargin;
                    else Ps = Step;
                    Left = m_rcBars[Idx].Left - Ps;
                    Right = m_rcBars[Idx].Right + Ps - 1;
                    g.DrawLine(myPen,Left,Yp,Right,Yp);
                    if(m_Mode == PublicConfig.REC_BAR_TREND)
                    {
                        if(i == 0 || i == 10)
                        {
                            if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL)
                            {
                                // Rotated end labels are measured through the device context. The
                                // HDC is released before the Graphics is used again, as GDI+
                                // requires.
                                IntPtr Hdc = g.GetHdc();
                                _MeasureString(ScaleStr[i],Hdc,ref x,ref y);
                                Left = m_rcBars[Idx].Right + y - 2;
                                if(i == 0) Yp = m_rcBars[Idx].Top + PsMargin - 5;//+5
                                else if(i == 10) Yp = m_rcBars[Idx].Bottom - x - PsMargin + 5;//-5
                                g.ReleaseHdc(Hdc);
                            }
                        }
                    }
                    else
                    {
                        Sz = g.MeasureString(ScaleStr[i],GridFont);
                        Left = m_rcBars[Idx].Right + PsMargin + 2;
                        // Centres each label vertically on its tick.
                        Yp -= (int)Sz.Height / 2;
                    }
                    StrPts[i].X = Left;
                    StrPts[i].Y = Yp;
                }
            }
            else

            {
                for(int i = 0; i < 11;i ++)
                {
                    if(i == 10) Left = m_rcBars[Idx].Right-1;
                    else Left = m_rcBars[Idx].Left + MajWd * i;
                    if(i == 0 || i == 10) Ps = PsMargin;
                    else Ps = Step;
                    Top = m_rcBars[Idx].Top - Ps;
                    Bottom  = m_rcBars[Idx].Bottom + Ps - 1;
                    g.DrawLine(myPen,Left,Top,Left,Bottom);
                    // This scale runs from low on the left to high on the right, so tick i takes
                    // ScaleStr[10-i].
                    Sz = g.MeasureString(ScaleStr[11-i-1],GridFont);
                    if(m_Mode == PublicConfig.REC_BAR_TREND)
                    {
                        if(i == 0 || i == 10)
                        {
                            // In trend mode only the end labels are placed, below the bar and
                            // nudged inward.
                            Top = m_rcBars[Idx].Bottom - 1;

                            if(i == 0) Left = m_rcBars[Idx].Left + PsMargin - 5;
                            else Left = m_rcBars[Idx].Right - (int)Sz.Width - PsMargin + 5;
                        }
                    }
                    StrPts[i].X = Left;
                    StrPts[i].Y = Top;
                }
            }
        }

        private void DrawGridStrs(Graphics g,int Idx)
        {
            for(int i = 0;i < 11;i ++)
            {
                // Outside multi mode only the two end labels are drawn. Vertical trend again reads
                // ScaleStr in reverse.
                if(m_Mode != PublicConfig.REC_BAR_MULTIMODE)
                {
                    if(i == 0 || i == 10)
                    {
                        if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL)
                        {
                            IntPtr Hdc = g.GetHdc();
                            DrawVertString(ScaleStr[i],Hdc,StrPts[i].X,StrPts[i].Y);
                            g.ReleaseHdc(Hdc);

                        }
                        else
                            g.DrawString(ScaleStr[11-i-1],GridFont,
                                brBlack,StrPts[i].X,StrPts[i].Y);
                    }

                }
                else
                    g.DrawString(ScaleStr[i],GridFont,brBlack,StrPts[i].X,StrPts[i].Y);
            }

        }
        private void DrawAllRects(Graphics g)
        {
            Pen myPen = GlobalFunctions.GetPen(Color.Black,1);
            for( int i = 0;i < m_Pens.Length; i ++)
            {
                // One pixel is subtracted because DrawRectangle covers Width+1 by Height+1 pixels.
                g.DrawRectangle(myPen,m_rcBars[i].Left,m_rcBars[i].Top,m_rcBars[i].Width - 1,m_rcBars[i].Height - 1);
                // DrawGrid must run before DrawGridStrs, which reads the ScaleStr and StrPts it
                // fills for this pen.
                DrawGrid(g,i);
                DrawSetPoints(g,i);
                DrawGridStrs(g,i);
            }
        }

        #region 报警点画法
        private void DrawSetPoints(Graphics g,int Idx)
        {
            int Size = 6;
            DataStore.PRTagCfg Tag = Tags[Idx];
            for(int i = 0;i < 4;i ++)
            {
                // At most four alarms per tag. Inactive ones and indexes past m_Alm.Length are
                // skipped.
                if(i >= Tag.m_Alm.Length || Tag.m_Alm[i].m_Active == 0) 
                    continue;
                //基于每个点为三角点坐标，所以具体每种画法中均有：判断方向--定位基准；计算三点位置
                if( m_Mode == PublicConfig.REC_BAR_TREND && m_Direct == PublicConfig.REC_BAR_VERTICAL)
                {
                    //Set points Based On Tag.m_Setpoint
                    Pts[0].Y = m_rcBars[Idx].Bottom;
                    // The apex is on the bar's bottom edge at the setpoint, with the base 6 px
                    // below, so the triangle points up at the bar.
                    Pts[0].X = Locate(Idx,Tag.m_Alm[i].m_SetpointValue);
                    Pts[1].X = Pts[0].X - Size;
                    Pts[1].Y = Pts[0].Y + Size;
                    Pts[2].X = Pts[0].X + Size;
                    Pts[2].Y = Pts[1].Y;
                }
                else
                {
                    // The apex is 3 px left of the bar at the setpoint height, with the base 6 px
                    // further left, so it points right.
                    Pts[0].X = m_rcBars[Idx].Left - 3;
                    Pts[0].Y = Locate(Idx,Tag.m_Alm[i].m_SetpointValue);
                    Pts[1].X = Pts[0].X - Size;
                    Pts[1].Y = Pts[0].Y - Size;
                    Pts[2].X = Pts[0].X - Size;
                    Pts[2].Y = Pts[0].Y + Size;
                }
                Color clr = Color.Empty;
                // Types 0 to 3 give yellow, green, red, and gray or black. Any other type keeps
                // Color.Empty.
                switch(Tag.m_Alm[i].m_Type)
                {
                    case 0:
                        clr = Color.Yellow;
                        break;
                    case 1:
                        clr = Color.Green;
                        break;
                    case 2:
                        clr = Color.Red;
                        break;
                    case 3:
                        if(m_Mode == PublicConfig.REC_BAR_TREND && m_Direct == PublicConfig.REC_BAR_VERTICAL)
                            clr = Color.Gray;
                        else
                            clr = Color.Black;
                        break;
                }
                g.FillPolygon(GlobalFunctions.GetBrush(clr),Pts);
            }
        }

        private Color GetSPColor(int AlmType)
        {
            Color clr = new Color();
            return clr;

        }
        #endregion

        /// <summary>
        /// White is painted above or right of the value and pen colour below or left. A falling
        /// value therefore erases the old fill without redrawing the background.
        /// </summary>
        private void DrawValues(Graphics g)
        {
            for(int i = 0;i < m_Pens.Length;i ++)
            {
                if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL || m_Mode == PublicConfig.REC_BAR_MULTIMODE)
                {
                    Y = Locate(i,Tags[i].m_Tag.ValueDouble);
                    h = Y - m_rcBars[i].Top - 1;
                    //背景		
                    g.FillRectangle(GlobalFunctions.GetBrush(Color.White),m_rcBars[i].X + 1,m_rcBars[i].Top + 1,m_rcBars[i].Width - 2,h);
                    h = m_rcBars[i].Bottom - 1 - Y;
                    if(h < 0) h = 0;
                    //前景
                    g.FillRectangle(GlobalFunctions.GetBrush(m_Colors[(int)m_Pens[i].m_Color]),
                        m_rcBars[i].X + 1,Y,m_rcBars[i].Width - 2,h);
                }
                else
                {
                    X = Locate(i,Tags[i].m_Tag.ValueDouble);
                    g.FillRectangle(GlobalFunctions.GetBrush(Color.White),X + 1,
                        m_rcBars[i].Top + 1,m_rcBars[i].Right - 2 - X,m_rcBars[i].Height - 2);
                    g.FillRectangle(GlobalFunctions.GetBrush(m_Colors[(int)m_Pens[i].m_Color]),
                        m_rcBars[i].Left + 1,m_rcBars[i].Top + 1,X - m_rcBars[i].Left - 1,m_rcBars[i].Height - 2);
                }
            }						
        }

        /// <summary>
        /// Maps a value to a pixel along the bar, clamped one pixel inside the ends at or beyond
        /// the range. With range 0..100, bar top 20 and height 200, a value of 25 gives 220 - 50 =
        /// 170.
        /// </summary>
        private int Locate(int Idx,double Value)
        {
            RL = m_Pens[Idx].m_RangeLo;
            RH = m_Pens[Idx].m_RangeHi;
            if(m_Direct == PublicConfig.REC_BAR_HORIZENTAL || m_Mode == PublicConfig.REC_BAR_MULTIMODE)
            {
                if(Value >= RH) RZ = m_rcBars[Idx].Top + 1;
                else if(Value <= RL) RZ = m_rcBars[Idx].Bottom - 1;
                else RZ = m_rcBars[Idx].Bottom - (int)(m_rcBars[Idx].Height*(Value - RL)/(RH - RL));
            }
            else
            {	
                if(Value >= RH) RZ = m_rcBars[Idx].Right  -1;
                else if(Value <= RL) RZ = m_rcBars[Idx].Left + 1;
                else RZ = m_rcBars[Idx].Left + (int)(m_rcBars[Idx].Width*(Value - RL)/(RH - RL));
            }

            return RZ;
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
