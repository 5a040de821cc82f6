using System;
using System.Collections.Generic;
using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// One curve of a profile, mapped into the plot rectangle it was given.
    /// </summary>
    public class ProfileDrawing : IDisposable
    {        
        private ProfileView m_Ctrl = null;
        private ProfileData m_Profile = null;
        private Rectangle m_rcCurve;
        public List<Point> m_Points = new List<Point>();
        public ProfileDrawing(ProfileData Profile,Rectangle rcBkg,ProfileView Ctrl)
        {
            m_Profile = Profile;
            m_rcCurve = rcBkg;
            m_Ctrl = Ctrl;
        }
        public void CreateCurve()
        {
            m_Points.Clear();
            int xpos = 0;
            int ypos = 0;
            double xval = 0;
            double yval = 0;
            // Data is a flat list of (x step, y) pairs. X values accumulate, and the first step is
            // ignored so the curve starts at 0. E.g. [5,10, 3,20, 4,30] gives x 0, 3, 7. A
            // trailing odd value is dropped.
            List<double> Data = m_Profile.GetProfileData(m_Ctrl);

            for (int Idx = 0; Idx < Data.Count / 2; Idx++)
            {
                if (Idx > 0) xval += Data[Idx * 2];
                yval = Data[Idx * 2 + 1];
                xpos = LocateX(xval, m_Ctrl.X_Axis.RangeLow, m_Ctrl.X_Axis.RangeHi);
                ypos = LocateY(yval, m_Ctrl.Y_Axis.RangeLow, m_Ctrl.Y_Axis.RangeHi);
                m_Points.Add(new Point(xpos, ypos));
            }
        }
        public void DrawCurve(Graphics g)
        {
            // DrawLines needs at least two points. A Transparent colour hides the curve.
            if (m_Points.Count < 2 || m_Profile.Color == Color.Transparent)
                return;
            g.DrawLines(new Pen(m_Profile.Color, (float)m_Profile.Width), m_Points.ToArray());
        }
        private int LocateX(double Value, double RL, double RH)
        {
            int rpos = 0;
            double Rl = RL;
            double Rh = RH;

            // Values outside the range clamp to the edges. Testing Rh first also avoids dividing
            // by zero when RL equals RH. E.g. Left 50, Width 400, range 0..100, value 25 gives
            // 150.
            if (Value >= Rh) rpos = m_rcCurve.Right;
            else if (Value <= Rl) rpos = m_rcCurve.Left;
            else rpos = (int)(m_rcCurve.Left + m_rcCurve.Width * (Value - Rl) / (Rh - Rl));

            return rpos;
        }

        private int LocateY(double Value, double RL, double RH)
        {
            int rpos = m_rcCurve.Top;
            double Rl = RL;
            double Rh = RH;

            // Screen y grows downward, so high values map towards Top. E.g. Top 20, Height 200,
            // range 0..100, value 25 gives 170.
            if (Value >= Rh) rpos = m_rcCurve.Top;
            else if (Value <= Rl) rpos = m_rcCurve.Bottom;
            else rpos = (int)(m_rcCurve.Top + m_rcCurve.Height * (1 - (Value - Rl) / (Rh - Rl)));

            return rpos;
        }

        public void Dispose()
        {
            // After this m_Points is null, so CreateCurve and DrawCurve would throw.
            if (m_Points != null)
            {
                m_Points.Clear();
                m_Points = null;
            }
        }
    }    
}
