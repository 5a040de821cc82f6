/*
 * Builds a one-tab settings page for the date style, the device clock and a summer-time window,
 * held as a tree of CfgData list and tree nodes. GetCfgData fills the selections from the host's
 * current time and from the summer-time fields of the shared instrument config. Change handlers
 * keep each day list matched to the chosen year and month, and refresh the summary text on the
 * Date, Time, From and To nodes. ApplyCfgData writes the date style and summer-time fields back to
 * the config, while the clock itself is set only by ApplyDateTime, reached from KeyFunc, after the
 * new time is checked against the summer-time switch hours. InitCfgData must run before SetItems
 * and the handlers, since they all use the nodes it creates.
 */
using System;
using System.Windows.Forms;
using DataStore;

namespace PR20_Lib
{
    class Cfg_Clock:Cfg_Base
    {
        /// <summary>
        /// Selected index 0 formats dates month first (3/14); any other index puts the day first
        /// (14/3).
        /// </summary>
        private CfgData m_DateStyle;
        private CfgData m_DateTime;
        private CfgData m_Date;
        private CfgData m_Year;
        private CfgData m_Month;
        private CfgData m_Day;
        private CfgData m_Time;
        private CfgData m_Hour;
        private CfgData m_Min;
        private CfgData m_Sec;
        /// <summary>
        /// Root of the summer-time subtree; the fields ending in 1 sit under From and the fields
        /// ending in 2 sit under To.
        /// </summary>
        private CfgData m_SummerTime;
        private CfgData m_Type;
        private CfgData m_From;
        private CfgData m_Month1;
        private CfgData m_Day1;
        private CfgData m_Hour1;
        private CfgData m_Min1;
        private CfgData m_To;
        private CfgData m_Month2;
        private CfgData m_Day2;
        private CfgData m_Hour2;
        private CfgData m_Min2;

        public Cfg_Clock()
        {
        }

        public override void InitialTabs()
        {
            // Only one tab is used, so every node on this page goes on the Clock tab.
            m_Tabs = 1;
            base.InitialTabs();
            tc.TabPages[0].Text = "Clock";
        }
        //initialize cfg data
        public override void InitCfgData()
        {
            // Builds the node tree. Date/Time holds Date (Year, Month, Day) and Time (Hour, Min,
            // Sec). Summer Time holds Type, From and To, and From and To each hold Month, Day,
            // Hour and Min.
            m_DateStyle = new CfgData("Date Style", CfgData.CfgDataKind.ListType);
            m_DateTime = new CfgData("Date/Time", CfgData.CfgDataKind.Tree);
            m_Date = new CfgData("Date", CfgData.CfgDataKind.Tree, m_DateTime);
            m_Year = new CfgData("Year", CfgData.CfgDataKind.ListType, m_Date);
            m_Month = new CfgData("Month", CfgData.CfgDataKind.ListType, m_Date);
            m_Day = new CfgData("Day", CfgData.CfgDataKind.ListType, m_Date);
            m_Time = new CfgData("Time", CfgData.CfgDataKind.Tree, m_DateTime);
            m_Hour = new CfgData("Hour", CfgData.CfgDataKind.ListType, m_Time);
            m_Min = new CfgData("Min", CfgData.CfgDataKind.ListType, m_Time);
            m_Sec = new CfgData("Sec", CfgData.CfgDataKind.ListType, m_Time);

            m_SummerTime = new CfgData("Summer Time");
            m_Type = new CfgData("Type", CfgData.CfgDataKind.ListType, m_SummerTime);
            m_From = new CfgData("From", CfgData.CfgDataKind.Tree, m_SummerTime);
            m_Month1 = new CfgData("Month", CfgData.CfgDataKind.ListType, m_From);
            m_Day1 = new CfgData("Day", CfgData.CfgDataKind.ListType, m_From);
            m_Hour1 = new CfgData("Hour", CfgData.CfgDataKind.ListType, m_From);
            m_Min1 = new CfgData("Min", CfgData.CfgDataKind.ListType, m_From);

            m_To = new CfgData("To", CfgData.CfgDataKind.Tree, m_SummerTime);
            m_Month2 = new CfgData("Month", CfgData.CfgDataKind.ListType, m_To);
            m_Day2 = new CfgData("Day", CfgData.CfgDataKind.ListType, m_To);
            m_Hour2 = new CfgData("Hour", CfgData.CfgDataKind.ListType, m_To);
            m_Min2 = new CfgData("Min", CfgData.CfgDataKind.ListType, m_To);

            // A style change reformats all four summary texts, since each one formats its date by
            // the style.
            m_DateStyle.OnChange += new CfgData.DataChangeDelegate(m_DateStyle_OnChange);

            // Year gets its own handler because the year decides February's length for the Date,
            // From and To day lists alike.
            m_Year.OnChange += new CfgData.DataChangeDelegate(m_Year_OnChange);
            m_Month.OnChange += new CfgData.DataChangeDelegate(Date_OnChange);
            m_Day.OnChange += new CfgData.DataChangeDelegate(Date_OnChange);
            m_Hour.OnChange += new CfgData.DataChangeDelegate(Time_OnChange);
            m_Min.OnChange += new CfgData.DataChangeDelegate(Time_OnChange);
            m_Sec.OnChange += new CfgData.DataChangeDelegate(Time_OnChange);

            m_Month1.OnChange += new CfgData.DataChangeDelegate(From_OnChange);
            m_Day1.OnChange += new CfgData.DataChangeDelegate(From_OnChange);
            m_Hour1.OnChange += new CfgData.DataChangeDelegate(From_OnChange);
            m_Min1.OnChange += new CfgData.DataChangeDelegate(From_OnChange);

            m_Month2.OnChange += new CfgData.DataChangeDelegate(To_OnChange);
            m_Day2.OnChange += new CfgData.DataChangeDelegate(To_OnChange);
            m_Hour2.OnChange += new CfgData.DataChangeDelegate(To_OnChange);
            m_Min2.OnChange += new CfgData.DataChangeDelegate(To_OnChange);

            base.InitCfgData();
        }

        public override void SetItems()
        {
            m_DateStyle.SetItems(DateStyleTable);

            // The lists are cleared first so that repeated calls do not append a second copy of
            // each entry.
            m_Year.m_Items.Clear();
            m_Month.m_Items.Clear();
            m_Month1.m_Items.Clear();
            m_Month2.m_Items.Clear();
            m_Day.m_Items.Clear();
            m_Day1.m_Items.Clear();
            m_Day2.m_Items.Clear();
            m_Hour.m_Items.Clear();
            m_Hour1.m_Items.Clear();
            m_Hour2.m_Items.Clear();
            m_Min.m_Items.Clear();
            m_Min1.m_Items.Clear();
            m_Min2.m_Items.Clear();
            m_Sec.m_Items.Clear();

            string str = "";
            // One pass fills every list. Year gets 00 to 30, Month 1 to 12, Day 1 to 31, Hour 0 to
            // 23, and Min and Sec 0 to 59. Later code uses the selected index as the value, so
            // Year index 5 means 2005 and Month index 2 means March.
            for (int i = 0; i < 60; i++)
            {
                if (i < 31)
                    m_Year.m_Items.Add(i.ToString("D2"));

                str = (i + 1).ToString();
                if (i < 12)
                {
                    m_Month.m_Items.Add(str);
                    m_Month1.m_Items.Add(str);
                    m_Month2.m_Items.Add(str);
                }
                if (i < 31)
                {
                    // Day lists start with 31 entries; GetMonthDays cuts them to the real month
                    // length once a year or month is chosen.
                    m_Day.m_Items.Add(str);
                    m_Day1.m_Items.Add(str);
                    m_Day2.m_Items.Add(str);
                }

                str = i.ToString();
                if (i < 24)
                {
                    m_Hour.m_Items.Add(str);
                    m_Hour1.m_Items.Add(str);
                    m_Hour2.m_Items.Add(str);
                }
                if (i < 60)
                {
                    m_Min.m_Items.Add(str);
                    m_Min1.m_Items.Add(str);
                    m_Min2.m_Items.Add(str);
                    m_Sec.m_Items.Add(str);
                }
            }

            // Type is an on/off list; ApplyDateTime treats a stored value of 1 as summer time
            // enabled.
            m_Type.SetItems(EnableTable);

            base.SetItems();
        }
        /// <summary>
        /// A year change can alter February, so all three day lists and their summaries are redone.
        /// </summary>
        void m_Year_OnChange(CfgData cfg)
        {
            Date_OnChange(cfg);
            From_OnChange(cfg);
            To_OnChange(cfg);
        }

        void To_OnChange(CfgData cfg)
        {
            // The day list is rebuilt only when the year or the end month changed; other edits
            // just refresh the text, e.g. " (3/14 02:00)" with style 0.
            if (cfg == m_Year || cfg == m_Month2)
                GetMonthDays(m_Year, m_Month2, m_Day2);

            string str = " (" + GetDateStr(m_DateStyle, m_Month2, m_Day2) + " " + GetTimeStr(m_Hour2, m_Min2) + ")";
            m_To.SetTextData(str);
        }

        void From_OnChange(CfgData cfg)
        {
            // Works like To_OnChange for the start of the summer-time window, which takes its year
            // from the Date/Time year list.
            if (cfg == m_Year || cfg == m_Month1)
                GetMonthDays(m_Year, m_Month1, m_Day1);

            string str = " (" + GetDateStr(m_DateStyle, m_Month1, m_Day1) + " " + GetTimeStr(m_Hour1, m_Min1) + ")";
            m_From.SetTextData(str);
        }

        void m_DateStyle_OnChange(CfgData cfg)
        {
            // Passing null means no handler matches m_Year or a month, so no day list is rebuilt
            // and only the texts are reformatted.
            Date_OnChange(null);
            Time_OnChange(null);
            From_OnChange(null);
            To_OnChange(null);
        }

        void Date_OnChange(CfgData cfg)
        {
            if (cfg == m_Year || cfg == m_Month)
                GetMonthDays(m_Year, m_Month, m_Day);

            m_Date.SetTextData(GetDateStr(m_DateStyle, m_Year, m_Month, m_Day));
        }

        /// <summary>
        /// Year and month are read as indexes (year index + 2000, month index + 1), and the day
        /// list is replaced with 1..d. Example: year index 24 and month index 1 give February 2024;
        /// 2024 % 4 == 0, so the list holds 29 days.
        /// </summary>
        void GetMonthDays(CfgData Year, CfgData Month, CfgData Day)
        {
            int y = Year.GetSelect() + 2000;
            int m = Month.GetSelect() + 1;
            int d = 0;
            switch (m)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    d = 31;
                    break;
                case 2:
                    if (y % 4 == 0)
                        d = 29;
                    else
                        d = 28;
                    break;
                case 4:
                case 6:
                case 9:
                case 11:
                    d = 30;
                    break;
            }

            string[] s = new string[d];
            for (int i = 0; i < d; i++)
                s[i] = (i + 1).ToString();
            Day.SetItems(s);
        }

        void Time_OnChange(CfgData cfg)
        {
            m_Time.SetTextData(GetTimeStr(m_Hour, m_Min, m_Sec));
        }

        string GetDateStr(CfgData pStyle, CfgData pY, CfgData pM, CfgData pD)
        {
            // Appends the two-digit year item to the month/day text: month "3", day "14" and year
            // "24" give " (3/14/24 )" for style 0 and " (14/3/24)" otherwise.
            string y = pY.m_Items[pY.GetSelect()].ToString();
            string str = "";

            if (pStyle.GetSelect() == 0)
                str = " (" + GetDateStr(pStyle, pM, pD) + "/" + y + " )";
            else
                str = " (" + GetDateStr(pStyle, pM, pD) + "/" + y + ")";
            return str;
        }

        string GetDateStr(CfgData pStyle, CfgData pM, CfgData pD)
        {
            string m = pM.m_Items[pM.GetSelect()].ToString();
            string d = pD.m_Items[pD.GetSelect()].ToString();
            string str = "";

            if (pStyle.GetSelect() == 0)
                str = m + "/" + d;
            else
                str = d + "/" + m;

            return str;
        }

        /// <summary>
        /// Formats the selected indexes rather than the item text. The hour, minute and second
        /// lists start at 0, so index and value match: indexes 7, 5 and 9 give " (07:05:09)".
        /// </summary>
        string GetTimeStr(CfgData pH, CfgData pM, CfgData pS)
        {
            string s = pS.GetSelect().ToString("D2");
            return " (" + GetTimeStr(pH, pM) + ":" + s + ")";
        }

        string GetTimeStr(CfgData pH, CfgData pM)
        {
            string h = pH.GetSelect().ToString("D2");
            string m = pM.GetSelect().ToString("D2");

            return (h + ":" + m);
        }
        //get data from system 
        public override void GetCfgData(int Index)
        {
            // Date and time selections come from the host's current clock, not from stored config;
            // only the style and summer-time fields are read from the instrument config.
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;

            m_DateStyle.SetSelectData((int)cfg.m_DateStyle);

            DateTime st = DateTime.Now;

            // The year index is the offset from 2000, matching the 00..30 list built by SetItems.
            m_Year.SetSelectData(st.Year - 2000);
            m_Month.SetSelectData(st.Month - 1);
            m_Day.SetSelectData(st.Day - 1);
            m_Hour.SetSelectData(st.Hour);
            m_Min.SetSelectData(st.Minute);
            m_Sec.SetSelectData(st.Second);
            m_Type.SetSelectData((int)cfg.m_SummmerEnable);
            // The stored month and day count from 1, while list indexes count from 0. The apply
            // step adds the 1 back. A stored 0 shows as the first entry.
            m_Month1.SetSelectData(Math.Max((int)cfg.m_SummmerMonthStart - 1, 0));
            m_Day1.SetSelectData(Math.Max((int)cfg.m_SummmerDayStart - 1, 0));
            m_Hour1.SetSelectData((int)cfg.m_SummmerHourStart);
            m_Min1.SetSelectData((int)cfg.m_SummmerMinStart);
            m_Month2.SetSelectData(Math.Max((int)cfg.m_SummmerMonthEnd - 1, 0));
            m_Day2.SetSelectData(Math.Max((int)cfg.m_SummmerDayEnd - 1, 0));
            m_Hour2.SetSelectData((int)cfg.m_SummmerHourEnd);
            m_Min2.SetSelectData((int)cfg.m_SummmerMinEnd);

            base.GetCfgData(Index);

            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_CLK, Index);

        }
        //apply cfg data to system 
        public override bool ApplyCfgData(int Idx)
        {
            TInstrumentCfg cfg = DataStore.GlobalFunctions.Instrument;

            // Only the date style and summer-time fields are written back; the clock itself is set
            // by ApplyDateTime.
            m_DateStyle.ApplySelData(ref cfg.m_DateStyle);
            m_Type.ApplySelData(ref cfg.m_SummmerEnable);
            m_Month1.ApplySelData(ref cfg.m_SummmerMonthStart, 1);
            m_Day1.ApplySelData(ref cfg.m_SummmerDayStart, 1);
            m_Hour1.ApplySelData(ref cfg.m_SummmerHourStart);
            m_Min1.ApplySelData(ref cfg.m_SummmerMinStart);
            m_Month2.ApplySelData(ref cfg.m_SummmerMonthEnd, 1);
            m_Day2.ApplySelData(ref cfg.m_SummmerDayEnd, 1);
            m_Hour2.ApplySelData(ref cfg.m_SummmerHourEnd);
            m_Min2.ApplySelData(ref cfg.m_SummmerMinEnd);

            CfgData.ChangeNotify(8, 0);

            if (CfgData.s_Modified)
                SummerTimeCtrl.InitialCfg(cfg);

            return base.ApplyCfgData(Idx);
        }

        public override void SetBtns(MyButton[] Btns)
        {
            base.SetBtns(Btns);
            // Button 0 is relabelled for setting the clock and buttons 1 to 3 are hidden, so Btns
            // needs at least four entries.
            Btns[0].SetText("Apply\n\rTime");
            for (int i = 1; i <= 3; i++)
                Btns[i].Hide();
        }

        public override void KeyFunc(Funcs funckey)
        {
            // Left runs ApplyDateTime; every other key goes to the base handling.
            if (funckey == Funcs.Left)
                ApplyDateTime();
            else
                base.KeyFunc(funckey);
        }

        private void ApplyDateTime()
        {
            // Builds the new time from list indexes: the year gets 2000 added, month and day get 1
            // added, and hour, minute and second are used as they are.
            DateTime st = new DateTime(m_Year.GetSelect() + 2000, m_Month.GetSelect() + 1, m_Day.GetSelect() + 1,
                            m_Hour.GetSelect(), m_Min.GetSelect(), m_Sec.GetSelect(), 0);
            TInstrumentCfg cfg =DataStore.GlobalFunctions.Instrument;
            
            //check the modified date time conflict with summer time config
            if (cfg.m_SummmerEnable == 1)
            {
                DateTime tf = new DateTime(st.Year, cfg.m_SummmerMonthStart, cfg.m_SummmerDayStart, cfg.m_SummmerHourStart,
                                cfg.m_SummmerMinStart, 0);
                DateTime tt = new DateTime(st.Year, cfg.m_SummmerMonthEnd, cfg.m_SummmerDayEnd, cfg.m_SummmerHourEnd,
                                cfg.m_SummmerMinEnd, 0);

                string msg = "";
                // The hour after the start time is skipped when clocks go forward; a start of 3/30
                // 02:00 blocks 02:00 through 02:59:59.
                if (st.Ticks >= tf.Ticks && st.Ticks < tf.AddHours(1).Ticks)
                    msg = "Hour of the time being set doesn't exist when summertime functions!";

                // The last hour before the end time repeats when clocks go back; if both windows
                // match, this message replaces the first one.
                if (st.Ticks >= tt.AddHours(-1).Ticks && st.Ticks < tt.Ticks)
                    msg = "Please don't set any time that lies in between the last hour of summertime!";

                // On either conflict the message is shown and the clock is left unchanged.
                if (msg != "")
                {
                    DataStore.GlobalFunctions.ShowMsg(msg, "Message", MessageBoxButtons.OK);
                    return;
                }
            }

            PR_Control.SetClock(st);
        }
    }
}
