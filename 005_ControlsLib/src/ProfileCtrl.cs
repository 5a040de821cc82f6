using System;
using System.Collections.Generic;
using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// Lays out and paints a profile chart: a gridded plot area with axis labels and units, and the
    /// registered curves drawn over it.
    /// </summary>
    public class ProfileCtrl
    {
        private ProfileView m_Ctrl = null;
        private AxisData X_Axis = null;
        private AxisData Y_Axis = null;
        private int XGW = 0;
        private int YGW = 0;
        private int XSub = 0;
        private int YSub = 0;

        private string[] X_Labels = null;
        private string[] Y_Labels = null;
        public System.Drawing.Rectangle m_rcBkg;

        private Font m_Font = null;
        private List<ProfileDrawing> m_Profiles = new List<ProfileDrawing>();
        public ProfileCtrl(ProfileView Ctrl)
        {
            m_Ctrl = Ctrl;
            m_Font = m_Ctrl.Font;

            X_Axis = m_Ctrl.X_Axis;
            Y_Axis = m_Ctrl.Y_Axis;

            // Labels are built before GetBkgRect because the margins are measured from the label
            // text. There are Divisions + 1 labels, one for each main grid line.
            X_Labels = new string[X_Axis.Divisions + 1];
            GetLabels(ref X_Labels, X_Axis);
            Y_Labels = new string[Y_Axis.Divisions + 1];
            GetLabels(ref Y_Labels, Y_Axis);

            m_rcBkg = GetBkgRect(m_Ctrl.CtrlRect);

            // GetBkgRect trims the plot area to a multiple of Divisions, so these divide exactly.
            // A Divisions or SubDivisions of zero throws DivideByZeroException.
            XGW = m_rcBkg.Width / X_Axis.Divisions;
            XSub = XGW / X_Axis.SubDivisions;
            YGW = m_rcBkg.Height / Y_Axis.Divisions;
            YSub = YGW / Y_Axis.SubDivisions;
        }

        private void GetLabels(ref string[] labels, AxisData axis)
        {
            // The first and last labels take RangeLow and RangeHi as given, and only the inner
            // ones are computed. E.g. 0..100 in 4 divisions with Decimal 0 gives "0", "25", "50",
            // "75", "100".
            double Diff = (axis.RangeHi - axis.RangeLow) / axis.Divisions;
            double gt=0;
            for (int i = 0; i < labels.Length; i++)
            {
                if (i == 0) gt = axis.RangeLow;
                else
                {
                    if (i == labels.Length - 1) gt = axis.RangeHi;
                    else gt = axis.RangeLow + (Diff * i);
                }
                labels[i] = gt.ToString("F" + axis.Decimal.ToString());
            }
        }

        /// <summary>
        /// The left margin fits the RangeHi Y label plus half the first X label, which is centred
        /// on the left edge. The top keeps two label heights, and the height loses five to leave
        /// room for the X labels and X unit below.
        /// </summary>
        private Rectangle GetBkgRect(Rectangle rect)
        {
            Graphics   g = m_Ctrl.CreateGraphics();

            SizeF BottomLabel = g.MeasureString(X_Labels[X_Labels.Length - 1], m_Font);
            int  LeftW = (int)(g.MeasureString(Y_Labels[Y_Labels.Length - 1], m_Font).Width
                       + g.MeasureString(X_Labels[0], m_Font).Width / 2);
            int TopH = (int)BottomLabel.Height*2;

            int rcW = rect.Width - (int)(LeftW + BottomLabel.Width / 2);
            int rcH = rect.Height - (int)BottomLabel.Height * 5;

            rect = new Rectangle(m_Ctrl.CtrlRect.Left + LeftW, m_Ctrl.CtrlRect.Top + TopH, rcW, rcH);
            // Remainders are cut so width and height divide evenly by Divisions, half on each side
            // to keep the area centred. E.g. a height of 203 with 5 divisions moves the top down 1
            // and leaves 200.
            int Rf= rect.Height % Y_Axis.Divisions;
            int Rfw = rect.Width % X_Axis.Divisions;
            return  new Rectangle(rect.Left + Rfw / 2, rect.Top + Rf / 2, rect.Width - Rfw, rect.Height - Rf);
        }
        public void AddProfiles(ProfileDrawing[] pfds)
        {
            m_Profiles.AddRange(pfds);           
        }

        public void AddProfile(ProfileDrawing pfd)
        {
            m_Profiles.Add(pfd);
        }
        /// <summary>
        /// Spreads the width % div spare pixels as 1s from both ends inward so sub-lines stay
        /// symmetric. E.g. width 23, div 5 gives [1,1,0,0,1], and with a base of 4 the cells are
        /// 5,5,4,4,5.
        /// </summary>
        private int[] GetRemains(int width, int div)
        {
            int[] rs = new int[div];
            for (int i = 0; i < div; i++) rs[i] = 0;
            int Rm = width % div;
            for (int i = 0; i < div; i++)
            {
                if (Rm > 0)
                {
                    rs[i] = 1;
                    Rm--;
                    if (Rm > 0)
                    {
                        rs[div - 1 - i] = 1;
                        Rm--;
                    }
                }
            }
            return rs;
        }

        private void DrawBkg(Graphics g)
        {
            g.FillRectangle(new SolidBrush(m_Ctrl.BackColor), m_Ctrl.CtrlRect);
            g.FillRectangle(new SolidBrush(m_Ctrl.ForeColor), m_rcBkg);

            Pen Pmain = new Pen(m_Ctrl.GridColor);
            Pen Psub = new Pen(m_Ctrl.GridColor);
            Psub.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            Point ptstart = Point.Empty;
            Point ptend = Point.Empty;

            int xpos = 0;
            int ypos = 0;
            int sw = 0;
            SizeF sr = SizeF.Empty;

            float fx = 0;
            float fy = 0;
            xpos = m_rcBkg.Left;

            // Draws Divisions + 1 main lines, so the right edge also gets a line and a label.
            for (int i = 0; i <= X_Axis.Divisions; i++)
            {
                ypos = m_rcBkg.Top;
                ptstart = new Point(xpos, ypos);

                ypos = m_rcBkg.Bottom;
                ptend = new Point(xpos, ypos);

                //+++++++++++++++++++++++++++++++
                sr = g.MeasureString(X_Labels[i], m_Font);
                fx = (float)xpos - (float)sr.Width / 2;
                fy = m_rcBkg.Bottom + (float)sr.Height / 2;
                g.DrawString(X_Labels[i], m_Font
                    , new SolidBrush(m_Ctrl.TextColor), fx, fy);
                //+++++++++++++++++++++++++++++++

                g.DrawLine(Pmain, ptstart.X, ptstart.Y, ptend.X, ptend.Y);
                sw = xpos;
                int[] Rs = GetRemains(XGW, X_Axis.SubDivisions);
                for (int j = 0; j < X_Axis.SubDivisions - 1; j++)
                {
                    sw += (XSub + Rs[j]);
                    ptstart = new Point(sw, ptstart.Y);
                    ptend = new Point(sw, ptend.Y);
                    // The last main line has no cell after it, so its sub-lines would fall outside
                    // the plot area.
                    if (i < X_Axis.Divisions)
                        g.DrawLine(Psub, ptstart.X, ptstart.Y, ptend.X, ptend.Y);
                }
                xpos += (XGW);
            }
                        
            //+++++++++++++++++++++++++++++++
            fy += sr.Height;
            sr = g.MeasureString(X_Axis.Unit, m_Font);
            fy = fy + (m_Ctrl.CtrlRect.Bottom - fy) / 2 - (float)sr.Height / 2;
            fx = m_rcBkg.Right - (float)sr.Width / 2;
            // The unit is centred on the right edge but pulled back so it does not run past the
            // control.
            if (fx + sr.Width >= m_Ctrl.CtrlRect.Right) fx = m_Ctrl.CtrlRect.Right - sr.Width;
            g.DrawString(X_Axis.Unit, m_Font
                , new SolidBrush(m_Ctrl.TextColor), fx, (float)fy);
            //+++++++++++++++++++++++++++++++


            ypos = m_rcBkg.Top;

            for (int i = 0; i <= Y_Axis.Divisions; i++)
            {
                xpos = m_rcBkg.Left;
                ptstart = new Point(xpos, ypos);

                xpos = m_rcBkg.Right;
                ptend = new Point(xpos, ypos);

                //+++++++++++++++++++++++++++++++
                sr = g.MeasureString(Y_Labels[Y_Labels.Length-1 - i], m_Font);
                // The gap between a label and the plot area is a third of the first X label's
                // width.
                fx =  m_rcBkg.Left - sr.Width - (float)(g.MeasureString(X_Labels[0], m_Font).Width / 3);
                fy = ypos - (float)sr.Height / 2;
                g.DrawString(Y_Labels[Y_Labels.Length - 1 - i], m_Font
                    , new SolidBrush(m_Ctrl.TextColor), fx, fy);
                //+++++++++++++++++++++++++++++++

                g.DrawLine(Pmain, ptstart.X, ptstart.Y, ptend.X, ptend.Y);
                sw = ypos;
                int[] Rs = GetRemains(YGW, Y_Axis.SubDivisions);

                for (int j = 0; j < Y_Axis.SubDivisions - 1; j++)
                {
                    sw += (YSub + Rs[j]);
                    ptstart = new Point(ptstart.X, sw);
                    ptend = new Point(ptend.X, sw);
                    if (i < Y_Axis.Divisions)
                        g.DrawLine(Psub, ptstart.X, ptstart.Y, ptend.X, ptend.Y);
                }
                ypos += (YGW);
            }
            //+++++++++++++++++++++++++++++++
            sr = g.MeasureString(Y_Axis.Unit, m_Font);
            // Centred in the margin above and left of the plot area, and clamped to the control's
            // left edge.
            fx = m_Ctrl.CtrlPos.X + (m_rcBkg.Left - m_Ctrl.CtrlRect.Left) / 2 - (float)sr.Width / 2;
            fy = m_Ctrl.CtrlPos.Y  + (m_rcBkg.Top - m_Ctrl.CtrlRect.Top) / 2 - (float)sr.Height / 2;
            if(fx <= m_Ctrl.CtrlRect.Left) fx=m_Ctrl.CtrlRect.Left;
            g.DrawString(Y_Axis.Unit, m_Font
                , new SolidBrush(m_Ctrl.TextColor), fx, (float)fy);
            //+++++++++++++++++++++++++++++++
        }
        public void DrawCurve(Graphics g)
        {
            // The background is drawn first so curves paint over the grid. Points are rebuilt on
            // every paint so they follow the current data.
            DrawBkg(g);
            for (int i = 0; i < m_Profiles.Count; i++)
            {
                m_Profiles[i].CreateCurve();
                m_Profiles[i].DrawCurve(g);
            }            
        }
    }
}
