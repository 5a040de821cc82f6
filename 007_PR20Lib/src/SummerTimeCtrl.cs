/*
 * Applies daylight saving time by moving the system clock one hour. InitialCfg turns the
 * configured start and end into this year's instants. Reset, run by InitialCfg and by CheckTime
 * when enabled, checks whether now lies in that window and moves the clock when the stored shift
 * disagrees. The shift in force is kept as DST_Shift in the registry, and GetShiftHour reads it
 * back into m_ShiftHour so that a shift already applied is not repeated.
 */
using DataStore;
using Microsoft.Win32;
using System;

namespace PR20_Lib 
{
    public class SummerTimeCtrl
    {
        public static void InitialCfg(TInstrumentCfg InstrCfg)
        {
            m_Enable =  InstrCfg.m_SummmerEnable;           
            m_SM =     InstrCfg.m_SummmerMonthStart;        
            m_SD =   InstrCfg.m_SummmerDayStart;       
            m_SH =   InstrCfg.m_SummmerHourStart;           
            m_SMin = InstrCfg.m_SummmerMinStart;             
            m_EM =     InstrCfg.m_SummmerMonthEnd;          
            m_ED =    InstrCfg.m_SummmerDayEnd;      
            m_EH =  InstrCfg.m_SummmerHourEnd;            
            m_EMin = InstrCfg.m_SummmerMinEnd;              
            DateTime DT = DateTime.Now;
            // An invalid configured month, day, hour or minute makes the DateTime constructor
            // throw ArgumentOutOfRangeException.
            DT = new DateTime(DT.Year, m_SM, m_SD, m_SH, m_SMin, 0);
            m_ST = DT.Ticks;
            DT = DateTime.Now;
            DT = new DateTime(DT.Year, m_EM, m_ED, m_EH, m_EMin, 0);
            m_ET = DT.Ticks;
            Reset();
        }
        public static void GetShiftHour()
        {
            // Registry.GetValue returns 0 when the value is absent but null when the key is
            // absent, and unboxing null throws NullReferenceException.
            m_ShiftHour = (int)Registry.GetValue(RegDir, "DST_Shift", 0);
        }
        public static void SetShiftHour(int Shift)
        {
            Registry.SetValue(RegDir, "DST_Shift", Shift , RegistryValueKind.DWord);
        }
        public static void Reset()
        {
            dwTime = DateTime.Now.Ticks;
            // The window is rebuilt whenever the current year differs from the stored start's
            // year, so it follows the calendar.
            if (m_Enable != 0 && new DateTime(m_ST).Year != DateTime.Now.Year)
            {
                m_ST = new DateTime(DateTime.Now.Year, m_SM, m_SD, m_SH, m_SMin, 0).Ticks;
                m_ET = new DateTime(DateTime.Now.Year, m_EM, m_ED, m_EH, m_EMin, 0).Ticks;
            }
            // The clock set back at the window end reads the last hour of the window again: with
            // no shift applied that hour counts as outside, so the clock is not set forward again.
            WithinDST = m_Enable != 0 && dwTime >= m_ST && dwTime < m_ET - (m_ShiftHour > 0 ? 0 : TimeSpan.TicksPerHour);
            D = 0;
            // Entering the window with no shift moves the clock forward one hour, and leaving it
            // with a shift moves the clock back one hour. The new shift is stored after the clock
            // changes.
            if (WithinDST && m_ShiftHour == 0) { m_ShiftHour = 1; D = 1; }
            else if (!WithinDST && m_ShiftHour > 0) { m_ShiftHour = 0; D = -1; }
            if ( D != 0) 
            { 
                PR_Control.SetClock(DateTime.Now.AddHours(D));
                SetShiftHour(m_ShiftHour);
            }
        }
        public static void CheckTime()
        {
            if (m_Enable == 0) return;
            Reset();
        }
        /// <summary>
        /// These are tick values for this year's window. An end earlier in the year than the start
        /// leaves no time inside the window.
        /// </summary>
        public static long m_ST = 0;
        public static long m_ET = 0;
        public static int  m_Enable = 0;
        public static int m_SM = 0;
        public static int m_SD = 0;
        public static int m_SH = 0;
        public static int m_SMin = 0;
        public static int m_EM = 0;
        public static int m_ED = 0;
        public static int m_EH = 0;
        public static int m_EMin = 0;
        public static int m_ShiftHour = 0 ;
        public static string RegDir = @"HKEY_LOCAL_MACHINE\SOFTWARE\BC\StartUp";
        static bool WithinDST = false;
        static long dwTime = 0;
        static int D = 0;
    }
}
