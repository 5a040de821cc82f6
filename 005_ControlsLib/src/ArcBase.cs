#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace ControlsLib
{
    /// <summary>
    /// Builds arc and pie outlines as polygons, using one point per whole degree on the ellipse
    /// inscribed in the bounds.
    /// </summary>
    public class ArcBase : BcDrawingBase
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (ArcPts != null)
                {
                    ArcPts.Clear();
                    ArcPts = null;
                }
            }
            base.Dispose(disposing);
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


        private System.ComponentModel.IContainer components = null;

        private float m_StartAngle = 0;

        /// <summary>
        /// 圆弧开始角，以度为单位.从右边为0度开始，顺时针为正角度，逆时针为负角度
        /// </summary>
        public float StartAngle
        {
            get
            {
                return m_StartAngle;
            }
            set
            {
                m_StartAngle = value;
                // Setting either angle repaints the whole parent form when one is attached.
                if (ParentFm != null)
                    ParentFm.Refresh();
            }
        }

        private float m_SweepAngle = 60;

        /// <summary>
        /// 圆弧角度，以度为单位. 
        /// </summary>
        public float SweepAngle
        {
            get
            {
                return m_SweepAngle;
            }
            set
            {
                m_SweepAngle = value;
                if (ParentFm != null)
                    ParentFm.Refresh();
            }
        }


        /// <summary>
        /// When set, the center point is appended so the polygon closes through the middle.
        /// </summary>
        internal bool IsPie = false;


        public ArcBase()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }



        /// <summary>调整Angle到0-360度之间
        /// 
        /// </summary>
        /// <param name="Angle"></param>
        /// <returns></returns>
        internal double GetAngle(double Angle)
        {
            double FullAngle = Math.PI * 2;
            while (Math.Abs(Angle) >= FullAngle)
            {
                if (Angle < 0)
                    Angle += FullAngle;
                else
                    Angle -= FullAngle;
            }

            if (Angle < 0)
                Angle += FullAngle;

            return Angle;
        }


        //如何计算椭圆上所在指定的角度的点：[以右为为始边，逆时针方向为正角方向，顺时针方向为负角方向
        internal Point GetAnglePoint(Rectangle Rect, double Angle)
        {
            double A = Rect.Width / 2;
            double B = Rect.Height / 2;
            double x0 = Rect.X + A;
            double y0 = Rect.Y + B;
            //x = +-sqrt[a^2b^2/(b^2+a^2*tan(Angle)^2)]
            //y = +-tan(Angle)*x

            double x = 0;
            double y = 0;

            double tanAngle = 0;
            double XLen = 0;

            if (Angle < (Math.PI / 2))
            {
                tanAngle = Math.Tan(Angle);
                // This is x² solved from x²/A² + (x·tan)²/B² = 1. With A = 50, B = 25 and Angle =
                // 0, x = 50 and y = 0.
                XLen = 1 / ((1 / (A * A)) + ((tanAngle * tanAngle) / (B * B)));
                x = Math.Sqrt(XLen);
                y = x * tanAngle;
            }
            else if (Angle < (Math.PI))
            {
                Angle = Math.PI - Angle;
                tanAngle = Math.Tan(Angle);
                XLen = 1 / ((1 / (A * A)) + ((tanAngle * tanAngle) / (B * B)));
                x = Math.Sqrt(XLen);
                y = x * tanAngle;
                x = -1 * x;
            }
            else if (Angle < (((Math.PI) * 3) / 2))
            {
                tanAngle = Math.Tan(Angle);
                XLen = 1 / ((1 / (A * A)) + ((tanAngle * tanAngle) / (B * B)));
                x = Math.Sqrt(XLen);
                x = -1 * x;
                y = x * tanAngle;
            }
            else if (Angle < (2 * Math.PI))
            {
                Angle = 2 * Math.PI - Angle;
                tanAngle = Math.Tan(Angle);
                XLen = 1 / ((1 / (A * A)) + ((tanAngle * tanAngle) / (B * B)));
                x = Math.Sqrt(XLen);
                y = -1 * x * tanAngle;
            }

            // Coordinates are truncated toward zero.
            return new Point((int)(x + x0), (int)(y + y0));
        }

        private List<Point> ArcPts = new List<Point>();

        /// <summary>
        /// Appends to the given list without clearing it. Outer points run from the start through
        /// start plus sweep inclusive, so a 60° sweep adds 61 points. The inner ellipse is shrunk
        /// by LineWidth on each side.
        /// </summary>
        internal List<Point> GetArcPoints(Rectangle Rect, List<Point> ArcPts, double AngST, double AngSwp)
        {
            //顺时针和逆时针布局球相反：
            AngST = -1 * AngST;
            AngSwp = -1 * AngSwp;

            List<Point> pointsInternal = new List<Point>();
            pointsInternal.Clear();//内径点串：

            Rectangle RectInternal = new Rectangle(Rect.Left + (int)LineWidth, Rect.Top + (int)LineWidth, //左上坐标值
                                                Rect.Width - 2 * (int)LineWidth, Rect.Height - 2 * (int)LineWidth);//宽高

            double AngleStart = AngST * Math.PI / 180; // ArcPts 角度为度，需要转化为弧度，先转成PI/2 = 90度，转化为90*PI/180
            Point ptRectCenter = new Point(Rect.Left + Rect.Width / 2, Rect.Top + Rect.Height / 2);//获得矩形中心点位置

            int iz = 0;
            // A fractional sweep such as 60.5 stops at the last whole degree, 60.
            while (iz <= System.Math.Abs(AngSwp))
            {
                double deg2Rad = Math.PI / (double)180;

                if (AngSwp >= 0) // 顺时针计算
                    AngleStart = (AngST + iz) * deg2Rad;
                else // 逆时针计算
                    AngleStart = (AngST - iz) * deg2Rad;

                AngleStart = GetAngle(AngleStart);

                //这个方法求出椭圆上最点坐标数组
                ArcPts.Add(GetAnglePoint(Rect, AngleStart));
                pointsInternal.Add(GetAnglePoint(RectInternal, AngleStart));
                iz++;
            }

            if (LineWidth > 1 && !IsPie)
            {
                //填充内侧点
                for (int ij = 0; ij < pointsInternal.Count; ij++)
                {
                    // Inner points are added in reverse so outer and inner edges form one closed
                    // band polygon.
                    ArcPts.Add(pointsInternal[pointsInternal.Count - 1 - ij]);
                }
            }

            if (IsPie == true)
                ArcPts.Add(ptRectCenter);


            return ArcPts;
        }

        internal void DrawArc(System.Drawing.Graphics g, Rectangle Rect, float StartAngle, float SweepAngle)
        {

            // The point list is rebuilt on every paint.
            ArcPts.Clear();
            GetArcPoints(this.Bounds, ArcPts, StartAngle, SweepAngle);

            m_BasePen = GlobalFunctions.GetPen(ForeColor, LineWidth, LineStyle);

            // Pies are filled with FillColor and outlined with ForeColor. A plain arc is a
            // polyline at LineWidth 1 and a filled band otherwise, and transparent colors skip
            // their step.
            if (IsPie)
            {
                if (FillColor != Color.Transparent)
                {
                    m_BackBrush = GlobalFunctions.GetBrush(FillColor);
                    g.FillPolygon(m_BackBrush, ArcPts.ToArray());
                }

                if (ForeColor != Color.Transparent)
                    g.DrawPolygon(m_BasePen, ArcPts.ToArray());
            }
            else
            {
                if (ForeColor != Color.Transparent)
                {
                    ForeBr = GlobalFunctions.GetBrush(ForeColor);

                    if (LineWidth == 1)
                        g.DrawLines(m_BasePen, ArcPts.ToArray());
                    else
                        g.FillPolygon(ForeBr, ArcPts.ToArray());
                }
            }
        }

        SolidBrush ForeBr;
    }
}
