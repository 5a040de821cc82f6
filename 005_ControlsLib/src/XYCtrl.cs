using System.Collections.Generic;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlsLib
{
  public class XYCtrl
  {

    private XYChart m_Ctrl = null;
    private AxisData X_Axis = null;
    private AxisData Y_Axis = null;
    public Rectangle m_rcBkg;
    private int XGW = 0;
    private int YGW = 0;
    private int XSub = 0;
    private int YSub = 0;
    private string[] X_Labels = null;
    private string[] Y_Labels = null;
    private Font m_Font = null;
    //曲線
    private List<XYDrawing> m_Profiles = new List<XYDrawing>();
    public XYCtrl(XYChart Ctrl)
    {
      m_Ctrl = Ctrl;

      m_Font = m_Ctrl.Font;
      X_Axis = m_Ctrl.X_Axis;
      Y_Axis = m_Ctrl.Y_Axis;
      //取得標籤
      X_Labels = new string[X_Axis.Divisions + 1];
      GetLabels(ref X_Labels, X_Axis);
      Y_Labels = new string[Y_Axis.Divisions + 1];
      GetLabels(ref Y_Labels, Y_Axis);
      //建立背景區域
      m_rcBkg = GetBkgRect(m_Ctrl.CtrlRect);
      //X軸
      XGW = m_rcBkg.Width / X_Axis.Divisions;
      XSub = XGW / X_Axis.SubDivisions;
      //Y軸
      YGW = m_rcBkg.Height / Y_Axis.Divisions;
      YSub = YGW / Y_Axis.SubDivisions;
    }

    private void GetLabels(ref string[] labels, AxisData axis)
    {
      double Increment = (axis.RangeHi - axis.RangeLow) / axis.Divisions;
      double Side = 0;
      for (int i = 0; i < labels.Length; i++)
      {
        // The ends take the exact range bounds so that rounding in Increment * i never shows on
        // the first or last label. Example: range 0 to 100, 4 divisions and Decimal 1 give "0.0",
        // "25.0", "50.0", "75.0", "100.0".
        if (i == 0) Side = axis.RangeLow;
        else if (i == labels.Length - 1) Side = axis.RangeHi;
        else Side = axis.RangeLow + Increment * i;
        labels[i] = Side.ToString("F" + axis.Decimal.ToString());
      }
    }
    private Rectangle GetBkgRect(Rectangle rect)
    {
      Graphics gx = m_Ctrl.CreateGraphics();
      SizeF vSize = gx.MeasureString(X_Labels[X_Labels.Length - 1], m_Font);
      // The left margin fits the top Y label plus half of the first X label, which is centred on
      // the left grid edge.
      int sL = (int)(gx.MeasureString(Y_Labels[Y_Labels.Length - 1], m_Font).Width + gx.MeasureString(X_Labels[0], m_Font).Width / 2f);
      int sT = (int)vSize.Height * 2;
      int sW = rect.Width - (int)(sL + vSize.Width / 2f);
      // Two text heights are kept above the grid and three below it, for the X labels and the unit
      // line.
      int sH = rect.Height - (int)vSize.Height * 5;
      rect = new Rectangle(m_Ctrl.CtrlRect.Left + sL, m_Ctrl.CtrlRect.Top + sT, sW, sH);
      // Width and height are cut to a multiple of the division count, and the cut is split evenly
      // on both sides. Example: height 203 with 10 divisions gives Ry 3, so the top moves down 1
      // and the height becomes 200.
      int Ry = rect.Height % Y_Axis.Divisions;
      int Rx = rect.Width % X_Axis.Divisions;
      return new Rectangle(rect.Left + Rx / 2, rect.Top + Ry / 2, rect.Width - Rx, rect.Height - Ry);
    }
    //新增顯示曲線
    public void AddProfiles(XYDrawing[] pfds)
    {
      m_Profiles.AddRange(pfds);
    }
    //新增顯示曲線
    public void AddProfile(XYDrawing pfd)
    {
      m_Profiles.Add(pfd);
    }
    //取得餘數陣列
    private int[] GetRemains(int width, int div)
    {
      int[] remains = new int[div];
      for (int i = 0; i < div; i++) remains[i] = 0;
      //依據餘數分散到各區間
      int rem = width % div;
      for (int i = 0; i < div; i++)
      {
        if (rem > 0)
        {
          remains[i] = 1;
          rem--;
          if (rem > 0)
          {
            remains[div - 1 - i] = 1;
            rem--;
          }
        }
      }
      return remains;
    }
    //畫背景
    private void DrawBkg(Graphics g)
    {
      //畫底色
      g.FillRectangle(GlobalFunctions.GetBrush(m_Ctrl.BackColor), m_Ctrl.CtrlRect);

      //底色
      if (m_Ctrl.ForeColor != Color.Transparent)
        g.FillRectangle(GlobalFunctions.GetBrush(m_Ctrl.ForeColor), m_rcBkg);

      //實線筆
      Pen vLinePen0 = GlobalFunctions.GetPen(m_Ctrl.GridColor, 1f);
      //虛線筆
      Pen vLinePen = GlobalFunctions.GetPen(m_Ctrl.GridColor, 1f);
      vLinePen.DashStyle = DashStyle.Dot;
      Point p1 = Point.Empty, p2 = Point.Empty;
      int X = 0, Y = 0, i = 0, j = 0;
      SizeF sz = SizeF.Empty;
      float vStrX = 0f, vStrY = 0f;
      //畫X坐標背景及刻度
      X = m_rcBkg.Left;
      for (i = 0; i <= X_Axis.Divisions; i++)
      {
        //畫垂直線
        Y = m_rcBkg.Top;
        p1 = new Point(X, Y);
        Y = m_rcBkg.Bottom;
        p2 = new Point(X, Y);
        //畫標籤
        sz = g.MeasureString(X_Labels[i], m_Font);
        vStrX = X - sz.Width / 2f;
        vStrY = m_rcBkg.Bottom + sz.Height / 2f;
        if (m_Ctrl.TextColor != Color.Transparent)
        {
          g.DrawString(X_Labels[i], m_Font, GlobalFunctions.GetBrush(m_Ctrl.TextColor), vStrX, vStrY);
        }
        if (m_Ctrl.GridColor != Color.Transparent)
        {
          //畫大線
          g.DrawLine(vLinePen0, p1.X, p1.Y, p2.X, p2.Y);
        }

        //畫小分線
        Y = X;
        int[] remains = GetRemains(XGW, X_Axis.SubDivisions);
        // Only SubDivisions - 1 minor lines are drawn, because the last gap ends at the next major
        // line.
        for (j = 0; j < X_Axis.SubDivisions - 1; j++)
        {
          Y += XSub + remains[j];
          p1 = new Point(Y, p1.Y);
          p2 = new Point(Y, p2.Y);
          // The last major line has no cell to its right, so its minor lines are skipped.
          if (i < X_Axis.Divisions)
          {
            if (m_Ctrl.GridColor != Color.Transparent)
            {
              //畫虛線
              g.DrawLine(vLinePen, p1.X, p1.Y, p2.X, p2.Y);
            }
          }
        }
        X += XGW;
      }
      //畫X坐標單位
      vStrY += sz.Height;
      sz = g.MeasureString(X_Axis.Unit, m_Font);
      vStrY = vStrY + (m_Ctrl.CtrlRect.Bottom - vStrY) / 2 - sz.Height / 2;
      vStrX = m_rcBkg.Right - sz.Width / 2;
      // The unit is centred under the right grid edge but kept inside the control.
      if (vStrX + sz.Width >= m_Ctrl.CtrlRect.Right)
        vStrX = m_Ctrl.CtrlRect.Right - sz.Width;
      if (m_Ctrl.TextColor != Color.Transparent)
      {
        g.DrawString(X_Axis.Unit, m_Font, GlobalFunctions.GetBrush(m_Ctrl.TextColor), vStrX, vStrY);
      }
      //畫Y坐標背景及刻度
      Y = m_rcBkg.Top;
      for (i = 0; i <= Y_Axis.Divisions; i++)
      {
        //畫水平線
        X = m_rcBkg.Left;
        p1 = new Point(X, Y);
        X = m_rcBkg.Right;
        p2 = new Point(X, Y);
        //畫標籤
        sz = g.MeasureString(Y_Labels[Y_Labels.Length - 1 - i], m_Font);
        vStrX = m_rcBkg.Left - sz.Width - g.MeasureString(X_Labels[0], m_Font).Width / 3;
        vStrY = Y - sz.Height / 2;
        if (m_Ctrl.TextColor != Color.Transparent)
        {
          g.DrawString(Y_Labels[Y_Labels.Length - 1 - i], m_Font, GlobalFunctions.GetBrush(m_Ctrl.TextColor), vStrX, vStrY);
        }
        if (m_Ctrl.GridColor != Color.Transparent)
        {
          //畫大線
          g.DrawLine(vLinePen0, p1.X, p1.Y, p2.X, p2.Y);
        }

        //畫小分線
        int vY = Y;
        int[] remains = GetRemains(YGW, Y_Axis.SubDivisions);
        for (j = 0; j < Y_Axis.SubDivisions - 1; j++)
        {
          vY += YSub + remains[j];
          p1 = new Point(p1.X, vY);
          p2 = new Point(p2.X, vY);
          if (i < Y_Axis.Divisions)
          {
            if (m_Ctrl.GridColor != Color.Transparent)
            {
              //畫虛線
              g.DrawLine(vLinePen, p1.X, p1.Y, p2.X, p2.Y);
            }
          }
        }
        Y += YGW;
      }

      //畫Y坐標單位
      sz = g.MeasureString(Y_Axis.Unit, m_Font);
      vStrX = m_Ctrl.CtrlPos.X + (m_rcBkg.Left - m_Ctrl.CtrlRect.Left) / 2 - sz.Width / 2;
      vStrY = m_Ctrl.CtrlPos.Y + (m_rcBkg.Top - m_Ctrl.CtrlRect.Top) / 2 - sz.Height / 2;
      if (vStrX <= m_Ctrl.CtrlRect.Left)
        vStrX = m_Ctrl.CtrlRect.Left;
      if (m_Ctrl.TextColor != Color.Transparent)
      {
        g.DrawString(Y_Axis.Unit, m_Font, GlobalFunctions.GetBrush(m_Ctrl.TextColor), vStrX, vStrY);
      }

    }
    //畫X-Y圖
    public void DrawCurve(Graphics g)
    {
      //畫背景
      DrawBkg(g);
      //依序畫圖
      for (int i = 0; i < m_Profiles.Count; i++)
      {
        //點陣列
        m_Profiles[i].CreateCurve();
        //畫圖
        m_Profiles[i].DrawCurve(g);
      }
    }
  }

  public class XYDrawing : IDisposable
  {
    public List<Point> m_Points = new List<Point>(); //區域點陣列
    private XYChart m_Ctrl = null;
    private XYData m_Profile = null;
    private Rectangle m_rcCurve;
    private bool IsXY = true;
    public XYDrawing(XYData Profile, Rectangle rcBkg, XYChart Ctrl)
    {
      m_Profile = Profile;
      m_rcCurve = rcBkg;
      m_Ctrl = Ctrl;
      IsXY = Ctrl.Type == XYChart.CurveTypes.XY;
    }
    //定義顯示區域
    public void CreateCurve()
    {
      m_Points.Clear();
      int vY = 0, vX = 0;
      double X = 0, Y = 0;
      int i = 0;
      List<double> points = m_Profile.GetProfileData(m_Ctrl);
      // The data is a flat list of x, y pairs, and an odd trailing value is ignored.
      for (i = 0; i < points.Count / 2; i++)
      {
        if (IsXY) X = points[i * 2];
        else if (i > 0)
        {
          X += points[i * 2];
        }
        Y = points[i * 2 + 1];
        vX = LocateX(X, m_Ctrl.X_Axis.RangeLow, m_Ctrl.X_Axis.RangeHi);
        vY = LocateY(Y, m_Ctrl.Y_Axis.RangeLow, m_Ctrl.Y_Axis.RangeHi);
        m_Points.Add(new Point(vX, vY));
      }
    }
    //畫曲線
    public void DrawCurve(Graphics g)
    {
      if ((m_Points.Count < 2) || (m_Profile.Color == Color.Transparent)) return;
      //依序畫線
      g.DrawLines(
        GlobalFunctions.GetPen(m_Profile.Color, (float)m_Profile.Width),
        m_Points.ToArray()
        );
    }
    private int LocateX(double Value, double RL, double RH)
    {
      int vRt = 0;
      double vMin = RL;
      double vMax = RH;
      // Values outside the range are clamped to the edge. Example: range 0 to 100, Left 50, Width
      // 400 and value 25 give 150.
      if (Value >= vMax)
        vRt = m_rcCurve.Right;
      else if (Value <= vMin)
        vRt = m_rcCurve.Left;
      else vRt = (int)(m_rcCurve.Left + (m_rcCurve.Width * (Value - vMin) / (vMax - vMin)));
      return vRt;
    }
    private int LocateY(double Value, double RL, double RH)
    {
      int vRt = 0;
      double vMin = RL;
      double vMax = RH;
      // Y is flipped because screen y grows downward. Example: range 0 to 100, Top 10, Height 200
      // and value 25 give 10 + 200 * 0.75 = 160.
      if (Value >= vMax)
        vRt = m_rcCurve.Top;
      else if (Value <= vMin)
        vRt = m_rcCurve.Bottom;
      else vRt = (int)(m_rcCurve.Top + (m_rcCurve.Height * (1 - (double)(Value - vMin) / (double)(vMax - vMin))));
      return vRt;
    }

    public void Dispose()
    {
      if (m_Points != null)
      {
        m_Points.Clear();
        m_Points = null;
      }
    }

  }
}
