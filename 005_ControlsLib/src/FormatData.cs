/*
 * Builds a date and time display string from a date pattern, a time pattern and a mode that
 * chooses which parts appear and in what order. The static Dates and Times lists offer the pattern
 * choices, and DateTimes holds the mode names. GetDateTimeStrng formats one timestamp with both
 * patterns using DataStore.GlobalFunctions.DateTimeInfo and then joins the parts as the mode says.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DataStore;

namespace ControlsLib
{
    public class FormatData : IDisposable
    {
        public enum DateTimeFormats
        {
            Date,
            Time,
            DateTime,
            TimeDate
        };
        /// <summary>
        /// The date patterns on offer. The parameterless constructor picks the first one.
        /// </summary>
        static public List<string> Dates;
        static public List<string> Times;
        static public string[] DateTimes;

        private string m_DF = "";
        private string m_TF = "";
        private DateTimeFormats m_DTF = DateTimeFormats.DateTime;

        static FormatData()
        {
            Dates = new List<string>(
                new string[]{
                    "M/d/yyyy",//6/5/2008
                    "M/d/yy", //6/5/08
                    "MM/dd/yy",//06/05/08
                    "MM/dd/yyyy",//06/05/2008
                    "yy/MM/dd",//08/06/05
                    "yyyy-MM-dd", //2008-06-05
                    "dd/MM/yy", //05/06/08
                    "dd-MM-yy"//05-06-08
                });

            // In .NET format strings, "tt" is the AM/PM designator, "h" and "hh" are 12-hour
            // clocks and "H" and "HH" are 24-hour clocks.
            Times = new List<string>(
                new string[]{
                    "tt h:mm:ss",
                    "tt hh:mm:ss",
                    "h:mm:ss tt",
                    "hh:mm:ss tt",
                    "H:mm:ss",
                    "HH:mm:ss"
                });
            // Lists the mode names in the same order as the DateTimeFormats members.
            DateTimes = (new string[] { "Date", "Time", "DateTime", "TimeDate" });
        }
        #region Constructor
        /// <summary>
        /// Starts with the first date pattern, the first time pattern and the DateTime mode.
        /// </summary>
        public FormatData()
        {
            DateFormat = Dates[0];
            TimeFormat = Times[0];
        }

        /// <summary>
        /// The patterns are stored as given. They are not checked against Dates or Times.
        /// </summary>
        public FormatData(string df, string tf, DateTimeFormats dtf)
        {
            DateFormat = df;
            TimeFormat = tf;
            DateTimeFormat = dtf;
        }
        #endregion

        #region //Porerty
        [Description("6/5/2008, 6/5/08, 06/05/08, 05/06/08, 08/06/05, 2008-06-05"),
        TypeConverter(typeof(DateConverter))]
        public string DateFormat
        {
            set { m_DF = value; }
            get { return m_DF; }
        }

        [Description("am 1:47:03, am 01:47:03"),
        TypeConverter(typeof(TimeConverter))]
        public string TimeFormat
        {
            set { m_TF = value; }
            get { return m_TF; }
        }

        [Description("DateTime, Date, Time"),
        TypeConverter(typeof(FormatData.DateTimeFormats))]
        public DateTimeFormats DateTimeFormat
        {
            set { m_DTF = value; }
            get { return m_DTF; }
        }
        #endregion

        public string GetDateTimeStrng()
        {
            // Formats the application time GlobalFunctions.CurSystemTime.
            return GetDateTimeStrng(GlobalFunctions.CurSystemTime);
        }

        public string GetDateTimeStrng(DateTime Dt)
        {
            // Both parts are formatted every time, even when the mode uses only one of them.
            string DS = Dt.ToString(DateFormat, DataStore.GlobalFunctions.DateTimeInfo);
            string TS = Dt.ToString(TimeFormat, DataStore.GlobalFunctions.DateTimeInfo);
            string DisplayStrng = "";
            switch (DateTimeFormat)
            {
                case DateTimeFormats.Date:
                    DisplayStrng = DS;
                    break;
                case DateTimeFormats.Time:
                    DisplayStrng = TS;
                    break;
                case DateTimeFormats.DateTime:
                    DisplayStrng = DS + " " + TS;
                    break;
                // TimeDate gives the time text, one space, then the date text. DateTime gives the
                // reverse order.
                case DateTimeFormats.TimeDate:
                    DisplayStrng = TS + " " + DS;
                    break;
            }
            // A mode value outside the four enum members yields an empty string.
            return DisplayStrng;
        }
        #region IDisposable Members

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
