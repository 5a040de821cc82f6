/*
 * Shows and edits the recorder clock settings kept on GlobalFunctions.Instrument: the date style,
 * time zone, scheduled time synchronization and a summer-time window. It also shows a live PC
 * clock and has a button that sends the PC time to the device over TCP. GetMultiLanguage fills the
 * option lists and GetClockData copies stored values into the combo boxes. GetMultiLanguage clears
 * several lists, so values have to be loaded after it. ApplyClockData writes changed selections
 * back, logs each old value through RecorderGlobal.WriteSecurityInfo and sets
 * RecorderGlobal.m_Modified. Selection-changed handlers rebuild the day lists and enable or hide
 * fields, so the order in which values are assigned matters.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PR20_Lib;
using System.Net.Sockets;
using System.IO.Ports;
using System.IO;
using DataStore;

namespace PR48Recorder
{
    public partial class ClockForm : Form
    {
        /// <summary>
        /// Builds the controls and then links them through their Tag properties.
        /// </summary>
        public ClockForm()
        {
            // Has to run before CreateTreeNode, because that method assigns Tag on controls that
            // only exist once this call has created them.
            InitializeComponent();
            CreateTreeNode();
        }

        /// <summary>
        /// Replaces the "14.x" strings that the designer put in each Tag with a reference to the
        /// control's caption label. Each label's Tag then points to its enclosing group box or to
        /// the title label1. For example, SynHour leads to label13, then groupBox4, then groupBox3,
        /// then label1. After this call every linked Tag holds a control, not a string.
        /// </summary>
        public void CreateTreeNode()
        {
            // The date style box and the time zone box hang directly under the title label, with
            // no group box between them.
            ClockDateStyle.Tag = label2;
            label2.Tag = label1;

            SynTimeZone.Tag = label17;
            label17.Tag = label1;

            SynType.Tag = label12;
            label12.Tag = groupBox3;
            SynHour.Tag = label13;
            label13.Tag = groupBox4;

            // The "Every Day" group box nests under the synchronization group box, matching how
            // the designer places groupBox4 inside groupBox3.
            groupBox4.Tag = groupBox3;

            groupBox3.Tag = label1;

            SynMin.Tag = label15;
            label15.Tag = groupBox4;
            SynSec.Tag = label16;
            label16.Tag = groupBox4;


            ClockType.Tag = label3;
            label3.Tag = groupBox1;

            // All four start fields (month, day, hour, minute) share label4 as their caption, and
            // all four end fields share label5.
            FormMonth.Tag = label4;
            label4.Tag = groupBox2;
            FormDay.Tag = label4;
            FormHour.Tag = label4;
            FormMin.Tag = label4;

            ToMonth.Tag = label5;
            label5.Tag = groupBox1;
            ToDay.Tag = label5;
            ToHour.Tag = label5;
            ToMin.Tag = label5;

        }
        /// <summary>
        /// Sets every caption from the language table and rebuilds the lists whose entries are
        /// translated or depend on firmware. Items.Clear drops the current selection of ClockType,
        /// SynType, ClockDateStyle and SynTimeZone, so those selections must be set again
        /// afterwards, as GetClockData does.
        /// </summary>
        public void GetMultiLanguage()
        {
            label1.Text = LanguageTool.LangFuncs.GetString("S_TreeItemClock");
            label2.Text = LanguageTool.LangFuncs.GetString("S_FormMessageDateStyle");
            label3.Text = LanguageTool.LangFuncs.GetString("Type");
            label4.Text = LanguageTool.LangFuncs.GetString("From");
            label5.Text = LanguageTool.LangFuncs.GetString("To");

            label10.Text = LanguageTool.LangFuncs.GetString("Date") + " :";
            label11.Text = LanguageTool.LangFuncs.GetString("Time") + " :";
            label12.Text = LanguageTool.LangFuncs.GetString("Type");
            label13.Text = LanguageTool.LangFuncs.GetString("S_TreeItemHour");
            label14.Text = LanguageTool.LangFuncs.GetString("S_FormMessageDate/Time...");
            label15.Text = LanguageTool.LangFuncs.GetString("S_TreeItemMin");
            label16.Text = LanguageTool.LangFuncs.GetString("S_TreeItemSec");
            label17.Text = LanguageTool.LangFuncs.GetString("S_TreeItemTimeZone");
            label18.Text = LanguageTool.LangFuncs.GetString("S_TreeItemDay");
            label19.Text = LanguageTool.LangFuncs.GetString("Month");

            groupBox1.Text = LanguageTool.LangFuncs.GetString("S_FormMessageSummerTime");
            groupBox2.Text = LanguageTool.LangFuncs.GetString("S_FormMessageDate...");
            groupBox3.Text = LanguageTool.LangFuncs.GetString("S_FormMessageSynchronize...");
            groupBox4.Text = LanguageTool.LangFuncs.GetString("S_FormMessageEveryDay");
            // ClockType keeps exactly two entries, so its index 0 means disabled and 1 means
            // enabled, which is the value stored in m_SummmerEnable.
            ClockType.Items.Clear();
            ClockType.Items.Add(LanguageTool.LangFuncs.GetString("Disable"));
            ClockType.Items.Add(LanguageTool.LangFuncs.GetString("Enable"));
            SynType.Items.Clear();

            // With no instrument loaded, synchronization offers only Disable and Enable, and
            // ClockDateStyle keeps whatever entries it already holds.
            if (GlobalFunctions.Instrument != null)
            {
                // Synchronize
                SynType.Items.Add(LanguageTool.LangFuncs.GetString("Disable"));
                // Below version 140 synchronization is on or off (indexes 0 and 1). From 140 on,
                // indexes 1 to 4 select Daily, Weekly, Monthly and Yearly, and the cases in
                // SynType_SelectedIndexChanged and ApplyClockData use those same numbers.
                if (GlobalFunctions.Instrument.m_Ver < 140)
                    SynType.Items.Add(LanguageTool.LangFuncs.GetString("Enable"));
                else
                {
                    SynType.Items.Add(LanguageTool.LangFuncs.GetString("Daily"));
                    SynType.Items.Add(LanguageTool.LangFuncs.GetString("Weekly"));
                    SynType.Items.Add(LanguageTool.LangFuncs.GetString("Monthly"));
                    SynType.Items.Add(LanguageTool.LangFuncs.GetString("Yearly"));
                }
                ClockDateStyle.Items.Clear();
                // The entry order fixes the number stored in m_DateStyle: 0 is MM/dd/yy, 1 is
                // dd/MM/yy, 2 is yyyy/MM/dd, and 3, when present, is dd/MM/yyyy.
                if (GlobalFunctions.Instrument.m_Ver < 140)
                {
                    ClockDateStyle.Items.Add("MM/dd/yy");
                    ClockDateStyle.Items.Add("dd/MM/yy");
                    ClockDateStyle.Items.Add("yyyy/MM/dd");
                    // The fourth style is listed for version 139 only when
                    // RecorderGlobal.m_DateCode is at least 2003. With fewer entries, GetClockData
                    // falls back to index 0 for a stored style of 3.
                    if(GlobalFunctions.Instrument.m_Ver >= 139 && RecorderGlobal.m_DateCode >= 2003)
                        ClockDateStyle.Items.Add("dd/MM/yyyy");
                }
                else
                {
                    ClockDateStyle.Items.Add("MM/dd/yy");
                    ClockDateStyle.Items.Add("dd/MM/yy");
                    ClockDateStyle.Items.Add("yyyy/MM/dd");
                    ClockDateStyle.Items.Add("dd/MM/yyyy");
                }
            }
            else
            {
                SynType.Items.Add(LanguageTool.LangFuncs.GetString("Disable"));
                SynType.Items.Add(LanguageTool.LangFuncs.GetString("Enable"));
            }
            SendSynchronization.Text = LanguageTool.LangFuncs.GetString("S_SynchronizeButton");
            // The time zone list comes from RecorderGlobal.TimeZones in array order, so the
            // selected index is the value stored in m_TimeZone.
            SynTimeZone.Items.Clear();
            for (int i = 0; i < RecorderGlobal.TimeZones.Length; i++)
                 SynTimeZone.Items.Add(RecorderGlobal.TimeZones[i]);
        }

        // SetComboBox為指定要更改的元件, 直接傳入即可
        // CompareYear為要比較的年, 比較用到閏年的計算, 通常輸入今年DateTime.Now.Year即可
        // CompareMonth為要比較的月, 比較用到大小月
        private void CalculateDay(ref ComboBox SetComboBox, int CompareYear, int CompareMonth)
        {
            // InputDay is an exclusive upper bound for the loop below: 32 gives days 1 to 31, 31
            // gives 1 to 30, 30 gives 1 to 29 and 29 gives 1 to 28.
            Boolean LeapYear = false;
            int InputDay = 0;

            SetComboBox.Items.Clear();          // 先清除原先項目

            // Gregorian rule. 1900 divides by 4 and by 100 but not by 400, so it is not a leap
            // year and February gets 28 days; 2000 divides by 400, so February gets 29.
            if ((CompareYear % 4 == 0 && CompareYear % 100 != 0) || CompareYear % 400 == 0)
                LeapYear = true;

            switch (CompareMonth)   // 比較月份是計算大小月重要依據
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    {
                        // Months with 31 days: the loop adds "01" to "31".
                        InputDay = 32;
                        break;
                    }
                case 2:
                    {
                        if (LeapYear == true)       // 若是閏年
                            InputDay = 30;
                        else
                            InputDay = 29;
                        break;
                    }
                // Every other month number, including values outside 1 to 12, gets 30 days.
                default:
                    InputDay = 31;
                    break;
            }

            // Days below 10 get a leading zero, so the list reads "01", "02" and so on up to "31".
            // This matches the two-digit strings that ApplyClockData writes into the summer-time
            // log.
            for (int i = 1; i < InputDay; i++)
            {
                if (i < 10) SetComboBox.Items.Add("0" + i.ToString());
                else SetComboBox.Items.Add(i.ToString());
            }
        }
        
        /// <summary>
        /// Copies every stored clock setting into the controls. Any exception shows its full text
        /// in a message box, and controls already set before the failing line keep their new
        /// values.
        /// </summary>
        public void GetClockData()
        {
            try
            {
                // A stored style at or beyond the list length, for example 3 when only three
                // styles are listed, falls back to the first style instead of throwing.
                if (GlobalFunctions.Instrument.m_DateStyle < ClockDateStyle.Items.Count)
                    ClockDateStyle.SelectedIndex = GlobalFunctions.Instrument.m_DateStyle;
                else ClockDateStyle.SelectedIndex = 0;
                // Assigning SelectedIndex raises ClockType_SelectedIndexChanged, which enables or
                // disables the summer-time boxes to match.
                ClockType.SelectedIndex = GlobalFunctions.Instrument.m_SummmerEnable;

                // The time zone selector is shown only from version 105, the same limit
                // ApplyClockData uses before it saves m_TimeZone.
                if (GlobalFunctions.Instrument.m_Ver >= 105)
                {
                    SynTimeZone.Visible = true;
                    label17.Visible = true;
                }
                else
                {
                    SynTimeZone.Visible = false;
                    label17.Visible = false;
                }

                if (GlobalFunctions.Instrument.m_Ver >= 139)    // MX3048
                {
                    label18.Visible = true;
                    label19.Visible = true;
                    SynDay.Visible = true;
                    SynMonth.Visible = true;
                }
                else
                {
                    label18.Visible = false;
                    label19.Visible = false;
                    SynDay.Visible = false;
                    SynMonth.Visible = false;
                }

                // This assignment raises SynType_SelectedIndexChanged. From version 140 on, that
                // handler rebuilds SynDay for the type, so it has to run before
                // SynDay.SelectedIndex is set below.
                SynType.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_Sync;
                
                SynHour.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_Hour;
                SynMin.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_Min;
                SynSec.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_Sec;

                // Weekly reads the day from m_SNTP_DayOfWeek, and Monthly or Yearly read it from
                // m_SNTP_DayOfMonth. Any other type selects the first entry.
                if (GlobalFunctions.Instrument.m_Ver >= 139)    // MX3048
                {
                    if (SynType.SelectedIndex == 2)     // Weekly
                        SynDay.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_DayOfWeek;
                    else if(SynType.SelectedIndex == 3 || SynType.SelectedIndex == 4)   // Monthly & Semiannually
                        SynDay.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_DayOfMonth;
                    else
                        SynDay.SelectedIndex = 0;

                    // SynMonth is set after SynDay. When the type is Yearly its handler rebuilds
                    // the day list for that month and keeps the day index if it still fits, or
                    // else picks the last day.
                    if(GlobalFunctions.Instrument.m_SNTP_Month < SynMonth.Items.Count)
                        SynMonth.SelectedIndex = GlobalFunctions.Instrument.m_SNTP_Month;
                }
                SynTimeZone.SelectedIndex = GlobalFunctions.Instrument.m_TimeZone;
                // Summer-time months and days are stored 1-based and the lists are 0-based, so a
                // stored 3 selects index 2. A stored 0 selects the first entry. Setting FormMonth
                // first matters: its handler fills FormDay, which is empty until then, before
                // FormDay is set below.
                if (GlobalFunctions.Instrument.m_SummmerMonthStart == 0)
                    FormMonth.SelectedIndex = 0;
                else
                    FormMonth.SelectedIndex = GlobalFunctions.Instrument.m_SummmerMonthStart - 1;

                if (GlobalFunctions.Instrument.m_SummmerDayStart == 0)
                    FormDay.SelectedIndex = 0;
                else
                    FormDay.SelectedIndex = GlobalFunctions.Instrument.m_SummmerDayStart - 1;

                // Hours and minutes are stored as 0-based list indexes; the lists run "00" to "23"
                // and "00" to "59".
                FormHour.SelectedIndex = GlobalFunctions.Instrument.m_SummmerHourStart;
                FormMin.SelectedIndex = GlobalFunctions.Instrument.m_SummmerMinStart;

                // Same 1-based mapping and ordering for the end of summer time: ToMonth fills
                // ToDay before ToDay is selected.
                if (GlobalFunctions.Instrument.m_SummmerMonthEnd == 0)
                    ToMonth.SelectedIndex = 0;
                else
                    ToMonth.SelectedIndex = GlobalFunctions.Instrument.m_SummmerMonthEnd - 1;

                if (GlobalFunctions.Instrument.m_SummmerDayEnd == 0)
                    ToDay.SelectedIndex = 0;
                else
                    ToDay.SelectedIndex = GlobalFunctions.Instrument.m_SummmerDayEnd - 1;

                ToHour.SelectedIndex = GlobalFunctions.Instrument.m_SummmerHourEnd;
                ToMin.SelectedIndex = GlobalFunctions.Instrument.m_SummmerMinEnd;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Compares each stored setting with the current selection. For each one that differs, it
        /// logs the old value's text under the same key string the designer used as that control's
        /// Tag, stores the new value and sets RecorderGlobal.m_Modified. Unchanged settings are
        /// neither logged nor touched. The method returns true on every path.
        /// </summary>
        public Boolean ApplyClockData()
        {
            String ChangeClock;
            // The old value is looked up as an item text, and only when the stored index lies
            // inside the list. Otherwise the value is stored without a log entry.
            if (GlobalFunctions.Instrument.m_DateStyle != (byte)ClockDateStyle.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_DateStyle < ClockDateStyle.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.1", ClockDateStyle.Items[GlobalFunctions.Instrument.m_DateStyle].ToString());
                GlobalFunctions.Instrument.m_DateStyle = (byte)ClockDateStyle.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerEnable != (byte)ClockType.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_SummmerEnable < ClockType.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.9", ClockType.Items[GlobalFunctions.Instrument.m_SummmerEnable].ToString());
                GlobalFunctions.Instrument.m_SummmerEnable = (byte)ClockType.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SNTP_Sync != (byte)SynType.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_SNTP_Sync < SynType.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.3", SynType.Items[GlobalFunctions.Instrument.m_SNTP_Sync].ToString());
                GlobalFunctions.Instrument.m_SNTP_Sync = (byte)SynType.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SNTP_Hour != (byte)SynHour.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_SNTP_Hour < SynHour.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.6",SynHour.Items[GlobalFunctions.Instrument.m_SNTP_Hour].ToString());
                GlobalFunctions.Instrument.m_SNTP_Hour = (byte)SynHour.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SNTP_Min != (byte)SynMin.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_SNTP_Min < SynMin.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.7", SynMin.Items[GlobalFunctions.Instrument.m_SNTP_Min].ToString());
                GlobalFunctions.Instrument.m_SNTP_Min = (byte)SynMin.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SNTP_Sec != (byte)SynSec.SelectedIndex)
            {
                if (GlobalFunctions.Instrument.m_SNTP_Sec < SynSec.Items.Count)
                    RecorderGlobal.WriteSecurityInfo("14.8", SynSec.Items[GlobalFunctions.Instrument.m_SNTP_Sec].ToString());
                GlobalFunctions.Instrument.m_SNTP_Sec = (byte)SynSec.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            // Time zone is saved only from version 105, the version from which GetClockData shows
            // the selector.
            if (GlobalFunctions.Instrument.m_Ver >= 105)
            {
                if (GlobalFunctions.Instrument.m_TimeZone != (byte)SynTimeZone.SelectedIndex)
                {
                    if (GlobalFunctions.Instrument.m_TimeZone < SynTimeZone.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("14.2", SynTimeZone.Items[GlobalFunctions.Instrument.m_TimeZone].ToString());
                    GlobalFunctions.Instrument.m_TimeZone = (byte)SynTimeZone.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
            }

            // SynDay holds a weekday index for Weekly and a day-of-month index for Monthly or
            // Yearly, so the same control feeds a different field depending on the type. For Daily
            // or Disable neither field is changed.
            if (GlobalFunctions.Instrument.m_Ver >= 139)    // MX3048
            {
                if (SynType.SelectedIndex == 2)     // Weekly
                {
                    if (GlobalFunctions.Instrument.m_SNTP_DayOfWeek != (byte)SynDay.SelectedIndex)
                    {
                        if (GlobalFunctions.Instrument.m_SNTP_DayOfWeek < SynDay.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("14.5", SynDay.Items[GlobalFunctions.Instrument.m_SNTP_DayOfWeek].ToString());
                        GlobalFunctions.Instrument.m_SNTP_DayOfWeek = (byte)SynDay.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
                else if (SynType.SelectedIndex == 3 || SynType.SelectedIndex == 4)   // Monthly & Semiannually
                {
                    if (GlobalFunctions.Instrument.m_SNTP_DayOfMonth != (byte)SynDay.SelectedIndex)
                    {
                        if (GlobalFunctions.Instrument.m_SNTP_DayOfMonth < (byte)SynDay.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("14.5", SynDay.Items[GlobalFunctions.Instrument.m_SNTP_DayOfMonth].ToString());
                        GlobalFunctions.Instrument.m_SNTP_DayOfMonth = (byte)SynDay.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
                
                // The month is saved only for type 4; for other types m_SNTP_Month keeps its
                // previous value.
                if (SynType.SelectedIndex == 4)     // Semiannuially
                {
                    if (GlobalFunctions.Instrument.m_SNTP_Month != (byte)SynMonth.SelectedIndex)
                    {
                        if (GlobalFunctions.Instrument.m_SNTP_Month < (byte)SynMonth.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("14.4", SynMonth.Items[GlobalFunctions.Instrument.m_SNTP_Month].ToString());
                        GlobalFunctions.Instrument.m_SNTP_Month = (byte)SynMonth.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
            }

            // Each start field that changed logs the whole old start moment as month/day
            // hour:minute, built from the stored values. For example, month 3, day 25, hour 2,
            // minute 0 gives "03/25 02:00". Because the checks run in order and each one stores
            // its new value, a later entry in the same call already shows the fields updated above
            // it.
            if (GlobalFunctions.Instrument.m_SummmerMonthStart != (byte)(FormMonth.SelectedIndex + 1))
            {
                // A stored month or day of 0 is logged as the first entry, as in GetClockData.
                ChangeClock = FormMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthStart - 1, 0)].ToString() + "/" +
                FormDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayStart - 1, 0)].ToString() + " " +
                FormHour.Items[GlobalFunctions.Instrument.m_SummmerHourStart].ToString() + ":" +
                FormMin.Items[GlobalFunctions.Instrument.m_SummmerMinStart].ToString();
                RecorderGlobal.WriteSecurityInfo("14.10", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerMonthStart = (byte)(FormMonth.SelectedIndex + 1);
                RecorderGlobal.m_Modified = true;
            }

            // Day is stored 1-based, as FormDay.SelectedIndex + 1.
            if (GlobalFunctions.Instrument.m_SummmerDayStart != (byte)(FormDay.SelectedIndex + 1))
            {
                ChangeClock = FormMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthStart - 1, 0)].ToString() + "/" +
                FormDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayStart - 1, 0)].ToString() + " " +
                FormHour.Items[GlobalFunctions.Instrument.m_SummmerHourStart].ToString() + ":" +
                FormMin.Items[GlobalFunctions.Instrument.m_SummmerMinStart].ToString();
                RecorderGlobal.WriteSecurityInfo("14.10", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerDayStart = (byte)(FormDay.SelectedIndex + 1);
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerHourStart != (byte)FormHour.SelectedIndex)
            {
                ChangeClock = FormMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthStart - 1, 0)].ToString() + "/" +
                FormDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayStart - 1, 0)].ToString() + " " +
                FormHour.Items[GlobalFunctions.Instrument.m_SummmerHourStart].ToString() + ":" +
                FormMin.Items[GlobalFunctions.Instrument.m_SummmerMinStart].ToString();
                RecorderGlobal.WriteSecurityInfo("14.10", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerHourStart = (byte)FormHour.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerMinStart != (byte)FormMin.SelectedIndex)
            {
                ChangeClock = FormMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthStart - 1, 0)].ToString() + "/" +
                FormDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayStart - 1, 0)].ToString() + " " +
                FormHour.Items[GlobalFunctions.Instrument.m_SummmerHourStart].ToString() + ":" +
                FormMin.Items[GlobalFunctions.Instrument.m_SummmerMinStart].ToString();
                RecorderGlobal.WriteSecurityInfo("14.10", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerMinStart = (byte)FormMin.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            // The end fields follow the same pattern and log under key "14.11".
            if (GlobalFunctions.Instrument.m_SummmerMonthEnd != (byte)(ToMonth.SelectedIndex + 1))
            {
                ChangeClock = ToMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthEnd - 1, 0)].ToString() + "/" +
                ToDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayEnd - 1, 0)].ToString() + " " +
                ToHour.Items[GlobalFunctions.Instrument.m_SummmerHourEnd].ToString() + ":" +
                ToMin.Items[GlobalFunctions.Instrument.m_SummmerMinEnd].ToString();
                RecorderGlobal.WriteSecurityInfo("14.11", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerMonthEnd = (byte)(ToMonth.SelectedIndex + 1);
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerDayEnd != (byte)(ToDay.SelectedIndex + 1))
            {
                ChangeClock = ToMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthEnd - 1, 0)].ToString() + "/" +
                ToDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayEnd - 1, 0)].ToString() + " " +
                ToHour.Items[GlobalFunctions.Instrument.m_SummmerHourEnd].ToString() + ":" +
                ToMin.Items[GlobalFunctions.Instrument.m_SummmerMinEnd].ToString();
                RecorderGlobal.WriteSecurityInfo("14.11", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerDayEnd = (byte)(ToDay.SelectedIndex + 1);
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerHourEnd != (byte)ToHour.SelectedIndex)
            {
                ChangeClock = ToMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthEnd - 1, 0)].ToString() + "/" +
                ToDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayEnd - 1, 0)].ToString() + " " +
                ToHour.Items[GlobalFunctions.Instrument.m_SummmerHourEnd].ToString() + ":" +
                ToMin.Items[GlobalFunctions.Instrument.m_SummmerMinEnd].ToString();
                RecorderGlobal.WriteSecurityInfo("14.11", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerHourEnd = (byte)ToHour.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            if (GlobalFunctions.Instrument.m_SummmerMinEnd != (byte)ToMin.SelectedIndex)
            {
                ChangeClock = ToMonth.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerMonthEnd - 1, 0)].ToString() + "/" +
                ToDay.Items[Math.Max(GlobalFunctions.Instrument.m_SummmerDayEnd - 1, 0)].ToString() + " " +
                ToHour.Items[GlobalFunctions.Instrument.m_SummmerHourEnd].ToString() + ":" +
                ToMin.Items[GlobalFunctions.Instrument.m_SummmerMinEnd].ToString();
                RecorderGlobal.WriteSecurityInfo("14.11", ChangeClock);

                GlobalFunctions.Instrument.m_SummmerMinEnd = (byte)ToMin.SelectedIndex;
                RecorderGlobal.m_Modified = true;
            }

            return true;
        }

        /// <summary>
        /// Starts the clock display only once the form is on screen; ClockForm_FormClosed stops it
        /// again.
        /// </summary>
        private void ClockForm_Shown(object sender, EventArgs e)
        {
            SynTimer.Enabled = true;
        }

        /// <summary>
        /// Sets the recorder clock to the PC time over a TCP connection. Every failure after the
        /// connection is opened ends with Client.Close.
        /// </summary>
        private void SendSynchronization_Click(object sender, EventArgs e)
        {
            // The button works only when the import type is the string "Modbus_TCP"; any other
            // type shows an error and sends nothing.
            if (RecorderGlobal.m_ImportType != "Modbus_TCP")
                CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageOnlySelect2..."),
                    LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
            else
            {
                    // Asks for confirmation first; answering No leaves without opening a
                    // connection.
                    if (CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageThisAction_1...")+"\n"+
                        LanguageTool.LangFuncs.GetString("S_ShowMessageThisAction_2..."),
                        LanguageTool.LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Information) == DialogResult.No)
                        return;

                    // The three request frames are sent unchanged except for byte 11 of
                    // SetClockCommand, which is filled in below.
                    Byte[] SynClockCommand = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, 0xff, 0x03, 0x75, 0x33, 0x00, 0x01, };
                    Byte[] GetClockCommand = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, 0xff, 0x03, 0x75, 0x3d, 0x00, 0x01, };
                    Byte[] SetClockCommand = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, 0xff, 0x10, 0x75, 0x38, 0x00, 0x00 };
                    Byte[] GetBuffer = new byte[100];
                    String DllId = RecorderGlobal.m_SourcePath;
                    // Querycommand refers to the same array as SynClockCommand, so the Read below
                    // overwrites that request with the reply. The array is created again on every
                    // click.
                    Byte[] Querycommand = SynClockCommand;
                    TcpClient Client = new TcpClient();
                    Client.SendTimeout = 10;
                    // The host comes from RecorderGlobal.m_SourcePath. The port is the UTF-8 text
                    // in RecorderGlobal.m_DllSetBuffer parsed as an integer; text that is not a
                    // number makes Convert.ToInt32 throw.
                    int nDataLen = 0, PortNum = System.Convert.ToInt32(System.Text.Encoding.UTF8.GetString(RecorderGlobal.m_DllSetBuffer));

                    // The connect attempt waits at most 3000 ms. If it has not finished, or
                    // finished without connecting, the client is closed and a connection error is
                    // shown.
                    IAsyncResult ConnectResult = Client.BeginConnect(DllId, PortNum, null, null);
                    ConnectResult.AsyncWaitHandle.WaitOne(3000, true);

                    if (!ConnectResult.IsCompleted || !Client.Connected)
                    {
                        Client.Close();

                        CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageConnectDevice..."),
                            LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    }
                    else
                    {
                        Stream ClientStream = Client.GetStream();
                        // Reads and writes on the stream wait up to
                        // RecorderGlobal.MAX_WAIT_TIMEOUT before they fail with an exception.
                        ClientStream.ReadTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;
                        ClientStream.WriteTimeout = RecorderGlobal.MAX_WAIT_TIMEOUT;

                        ClientStream.Write(Querycommand, 0, Querycommand.Length);
                        nDataLen = ClientStream.Read(Querycommand, 0, Querycommand.Length);

                        // The reply must hold 1 at index 9 to continue. Any other value shows the
                        // no-response error, closes the connection and sends no time.
                        if (Querycommand[9] == 1)
                        {
                            DateTime dTime = DateTime.Now;

                            // From version 105 the time to send is worked out from a value read
                            // from the device and the PC's local UTC offset. Older versions send
                            // the plain local time.
                            if (GlobalFunctions.Instrument.m_Ver >= 105)    // UTC Time
                            {
                                ClientStream.Write(GetClockCommand, 0, GetClockCommand.Length);
                                nDataLen = ClientStream.Read(GetBuffer, 0, 18);

                                int len = GetBuffer[8] / 2;
                                byte[] Byte = new byte[len];
                                Buffer.BlockCopy(GetBuffer, 9, Byte, 0, len);
                                double UtcBeginTime = BitConverter.ToDouble(Byte, 0);
                                TimeZone localZone = TimeZone.CurrentTimeZone;
                                //Update the timezone value with UTC time & timezone setting
                                TimeSpan currentOffset = localZone.GetUtcOffset(DateTime.Now);
                                // The device value is treated as hours, and the PC's current UTC
                                // offset in hours is subtracted. For example, a device value of 0
                                // with a +8 hour local offset gives -8, and a value of 8 gives 0,
                                // which leaves the PC time unchanged.
                                double tempsp = UtcBeginTime - Convert.ToDouble(currentOffset.TotalHours);
                                ulong UtcTimespan = DateTimeToUnixTime(DateTime.Now);
                                // 36,000,000,000 is the number of .NET ticks in one hour
                                // (10,000,000 per second times 3600). A difference of -8 therefore
                                // subtracts 288,000,000,000 ticks from the current time. The long
                                // casts let a negative difference move the time backward.
                                UtcTimespan = (ulong)((long)UtcTimespan + (long)(tempsp * 36000000000.0));
                                dTime = UnixTimeToDateTime(UtcTimespan);
                            }

                            // The time travels as an OLE Automation date, a double counting days
                            // from the OLE base. BitConverter turns it into 8 bytes in the
                            // machine's byte order.
                            double SynClockData = dTime.ToOADate();
                            byte[] bytes = BitConverter.GetBytes(SynClockData);

                            // Byte 11 of the set frame carries the payload length, which is 8 for
                            // a double, and the payload follows as a separate write.
                            SetClockCommand[11] = (byte)bytes.Length;
                            ClientStream.Write(SetClockCommand, 0, SetClockCommand.Length);
                            ClientStream.Write(bytes, 0, bytes.Length);
                            // The reply is read but not checked; the success message further down
                            // is shown whatever it contains.
                            ClientStream.Read(GetBuffer, 0, GetBuffer.Length);
                        }
                        else
                        {
                            CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageNoResponse..."),
                                LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                            Client.Close();

                            return;
                        }

                        Client.Close();

                        CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageData/Time2..."),
                            LanguageTool.LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Asterisk);
                    }
            }
        }

        /// <summary>
        /// Adds the given tick count to the fixed start instant that DateTimeToUnixTime also uses,
        /// so the two methods undo each other.
        /// </summary>
        private DateTime UnixTimeToDateTime(ulong unixTime)
        {
            DateTime dtStart = new DateTime(1601, 1, 1, 0, 0, 0, 0);
            dtStart = dtStart.AddTicks((long)unixTime);
            return dtStart;
        }

        /// <summary>
        /// Returns the ticks from that shared start instant to dt. The cast to ulong assumes dt is
        /// not earlier than that start.
        /// </summary>
        private ulong DateTimeToUnixTime(DateTime dt)
        {
            DateTime dtStart = new DateTime(1601, 1, 1, 0, 0, 0, 0);

            return (ulong)(dt - dtStart).Ticks;
        }

        /// <summary>
        /// Runs on every timer tick. Its Interval is not set, so the Windows Forms default of 100
        /// ms applies, and it redraws the PC date and time in the selected date style.
        /// </summary>
        private void SynTimer_Tick(object sender, EventArgs e)
        {
            string ShowDate = "", ShowTime = "";
            DateTime Now = System.DateTime.Now;

            DateTimeFormat(Now, ref ShowDate, ref ShowTime);

            SynDate.Text = ShowDate;
            SynTime.Text = ShowTime;
        }

        /// <summary>
        /// Only style index 0 puts the month first. Every other index, including yyyy/MM/dd,
        /// dd/MM/yyyy and -1 with nothing selected, shows day/month/two-digit year. The invariant
        /// culture keeps the digits the same on every locale.
        /// </summary>
        private void DateTimeFormat(DateTime _DateTime, ref String ShowDate, ref String ShowTime)
        {
            if (ClockDateStyle.SelectedIndex == 0)     // MM/dd/yy
                ShowDate = _DateTime.ToString("MM", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "/" +
                    _DateTime.ToString("dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "/" +
                    _DateTime.ToString("yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            else
                ShowDate = _DateTime.ToString("dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "/" +
                  _DateTime.ToString("MM", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "/" +
                  _DateTime.ToString("yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            // Each part is padded to two digits, so 8 h 5 min 3 s shows as "08:05:03".
            ShowTime = _DateTime.Hour.ToString("00") + ":" + _DateTime.Minute.ToString("00") + ":" + _DateTime.Second.ToString("00");

        }

        private void ClockForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SynTimer.Enabled = false;
        }

        

        /// <summary>
        /// Rebuilds the start-day list for the new month using the current year for February. The
        /// old day index is kept when it still fits; otherwise the last day is chosen. For example,
        /// index 30 (day 31) moved to April, which has indexes 0 to 29, becomes 29. An index of -1,
        /// with nothing selected, also picks the last day.
        /// </summary>
        private void FormMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            int temp = FormDay.SelectedIndex;
            CalculateDay(ref FormDay, DateTime.Now.Year, FormMonth.SelectedIndex + 1);
            if (FormDay.Items.Count > temp && temp != -1)
                FormDay.SelectedIndex = temp;
            else
                FormDay.SelectedIndex = FormDay.Items.Count - 1;
        }

        /// <summary>
        /// Same rebuild and clamping for the end day, driven by ToMonth.
        /// </summary>
        private void ToMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            int temp = ToDay.SelectedIndex;
            CalculateDay(ref ToDay, DateTime.Now.Year, ToMonth.SelectedIndex + 1);
            if (ToDay.Items.Count > temp && temp != -1)
                ToDay.SelectedIndex = temp;
            else
                ToDay.SelectedIndex = ToDay.Items.Count - 1;
        }

        /// <summary>
        /// Enables or shows the schedule fields that fit the chosen synchronization type and
        /// rebuilds SynDay's entries to match. Only versions above 139 get the Daily, Weekly,
        /// Monthly and Yearly layouts; older versions get a single "Every Day" group.
        /// </summary>
        private void SynType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int temp = 0;

            // Disabled: every schedule box is greyed out. Above version 139 the day and month
            // boxes stay visible, only disabled.
            if (SynType.SelectedIndex == 0)
            {
                SynMonth.Enabled = false;
                SynDay.Enabled = false;
                SynHour.Enabled = false;
                SynMin.Enabled = false;
                SynSec.Enabled = false;
                if (GlobalFunctions.Instrument.m_Ver > 139) // MX3048
                {
                    label18.Visible = true;
                    SynMonth.Visible = true;
                    label19.Visible = true;
                    SynDay.Visible = true;
                }
                else
                {
                    label18.Visible = false;
                    SynMonth.Visible = false;
                    label19.Visible = false;
                    SynDay.Visible = false;
                }
            }
            else
            {
                SynHour.Enabled = true;
                SynMin.Enabled = true;
                SynSec.Enabled = true;

                // The day boxes are rebuilt each time the type changes. The old index is kept when
                // it fits, otherwise the last entry is chosen, and an index of -1 stays
                // unselected.
                if (GlobalFunctions.Instrument.m_Ver > 139) // MX3048
                {
                    switch (SynType.SelectedIndex)
                    {
                        case 0:
                            SynMonth.Enabled = false;
                            SynDay.Enabled = false;
                            SynHour.Enabled = false;
                            SynMin.Enabled = false;
                            SynSec.Enabled = false;
                            break;
                        case 1:
                            SynMonth.Enabled = false;
                            SynMonth.Visible = false;
                            label19.Visible = false;
                            SynDay.Enabled = false;
                            SynDay.Visible = false;
                            label18.Visible = false;
                            SynHour.Enabled = true;
                            SynMin.Enabled = true;
                            SynSec.Enabled = true;
                            groupBox4.Text = LanguageTool.LangFuncs.GetString("Daily");
                            break;
                        case 2:
                            SynMonth.Enabled = false;
                            SynMonth.Visible = false;
                            label19.Visible = false;
                            SynDay.Enabled = true;
                            SynDay.Visible = true;
                            label18.Visible = true;
                            SynHour.Enabled = true;
                            SynMin.Enabled = true;
                            SynSec.Enabled = true;
                            groupBox4.Text = LanguageTool.LangFuncs.GetString("Weekly");

                            // Weekly: seven localized day names from S_DayList_0 to S_DayList_6,
                            // so SynDay.SelectedIndex is the weekday number stored in
                            // m_SNTP_DayOfWeek.
                            temp = SynDay.SelectedIndex;
                            SynDay.Items.Clear();
                            for (int i = 0; i < 7; i++)
                                SynDay.Items.Add(LanguageTool.LangFuncs.GetString("S_DayList_" + i.ToString()));

                            if (temp < SynDay.Items.Count)
                                SynDay.SelectedIndex = temp;
                            else
                                SynDay.SelectedIndex = SynDay.Items.Count - 1;

                            break;
                        case 3:
                            SynMonth.Enabled = false;
                            SynMonth.Visible = false;
                            label19.Visible = false;
                            SynDay.Enabled = true;
                            SynDay.Visible = true;
                            label18.Visible = true;
                            SynHour.Enabled = true;
                            SynMin.Enabled = true;
                            SynSec.Enabled = true;
                            groupBox4.Text = LanguageTool.LangFuncs.GetString("Monthly");

                            temp = SynDay.SelectedIndex;
                            SynDay.Items.Clear();
                            // Monthly: entry 0 is the "last day of month" choice and entries 1 to
                            // 31 are the day numbers, so index n means day n and there are 32
                            // entries.
                            SynDay.Items.Add(LanguageTool.LangFuncs.GetString("S_FormMessageLastDayOfMonth"));
                            for (int i = 1; i <= 31; i++)
                                SynDay.Items.Add(i.ToString());

                            if (temp < SynDay.Items.Count)
                                SynDay.SelectedIndex = temp;
                            else
                                SynDay.SelectedIndex = SynDay.Items.Count - 1;
                            break;
                        case 4:
                            SynMonth.Enabled = true;
                            SynMonth.Visible = true;
                            label19.Visible = true;
                            SynDay.Enabled = true;
                            SynDay.Visible = true;
                            label18.Visible = true;
                            SynHour.Enabled = true;
                            SynMin.Enabled = true;
                            SynSec.Enabled = true;
                            groupBox4.Text = LanguageTool.LangFuncs.GetString("Yearly");

                            temp = SynDay.SelectedIndex;
                            SynDay.Items.Clear();
                            SynDay.Items.Add(LanguageTool.LangFuncs.GetString("S_FormMessageLastDayOfMonth"));
                            // Yearly: SynMonth indexes 0, 2, 4, 6, 7, 9 and 11 (months 1, 3, 5, 7,
                            // 8, 10, 12) get 31 days. Index 1 gets a fixed 28 with no leap-year
                            // check. Any other index, including -1, gets 30.
                            if (SynMonth.SelectedIndex == 0 || SynMonth.SelectedIndex == 2 
                                || SynMonth.SelectedIndex == 4 || SynMonth.SelectedIndex == 6 
                                || SynMonth.SelectedIndex == 7 || SynMonth.SelectedIndex == 9 
                                || SynMonth.SelectedIndex == 11)
                            {
                                for (int i = 1; i <= 31; i++)
                                    SynDay.Items.Add(i.ToString());
                            }
                            else if (SynMonth.SelectedIndex == 1)
                            {
                                for (int i = 1; i <= 28; i++)
                                    SynDay.Items.Add(i.ToString());
                            }
                            else
                            {
                                for (int i = 1; i <= 30; i++)
                                    SynDay.Items.Add(i.ToString());
                            }

                            // For example, day index 31 moved to a 30-day month (31 entries,
                            // indexes 0 to 30) becomes 30, that month's last numbered day.
                            if (temp < SynDay.Items.Count)
                                SynDay.SelectedIndex = temp;
                            else
                                SynDay.SelectedIndex = SynDay.Items.Count - 1;
                            break;
                    }
                }
                else
                {
                    // Versions up to 139 show only hour, minute and second, under the "Every Day"
                    // caption.
                    groupBox4.Text = LanguageTool.LangFuncs.GetString("S_FormMessageEveryDay");
                    label18.Visible = false;
                    SynMonth.Visible = false;
                    label19.Visible = false;
                    SynDay.Visible = false;
                }
            }
        }

        /// <summary>
        /// Index 0 (Disable) greys out all eight summer-time boxes, and any other index enables
        /// them; the stored values are kept either way.
        /// </summary>
        private void ClockType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ClockType.SelectedIndex == 0)
            {
                FormMonth.Enabled = false;
                FormDay.Enabled = false;
                FormHour.Enabled = false;
                FormMin.Enabled = false;

                ToMonth.Enabled = false;
                ToDay.Enabled = false;
                ToHour.Enabled = false;
                ToMin.Enabled = false;
            }
            else
            {
                FormMonth.Enabled = true;
                FormDay.Enabled = true;
                FormHour.Enabled = true;
                FormMin.Enabled = true;

                ToMonth.Enabled = true;
                ToDay.Enabled = true;
                ToHour.Enabled = true;
                ToMin.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds SynDay for the chosen month with the same day counts and clamping as the Yearly
        /// case above. It acts only while the type is Yearly.
        /// </summary>
        private void SynMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            int temp = 0;

            // For other types SynDay holds weekday names or a fixed 1 to 31 list, which a month
            // change must not replace.
            if (SynType.SelectedIndex != 4)
                return;

            temp = SynDay.SelectedIndex;
            SynDay.Items.Clear();
            SynDay.Items.Add(LanguageTool.LangFuncs.GetString("S_FormMessageLastDayOfMonth"));
            if (SynMonth.SelectedIndex == 0 || SynMonth.SelectedIndex == 2
                || SynMonth.SelectedIndex == 4 || SynMonth.SelectedIndex == 6
                || SynMonth.SelectedIndex == 7 || SynMonth.SelectedIndex == 9
                || SynMonth.SelectedIndex == 11)
            {
                for (int i = 1; i <= 31; i++)
                    SynDay.Items.Add(i.ToString());
            }
            else if (SynMonth.SelectedIndex == 1)
            {
                for (int i = 1; i <= 28; i++)
                    SynDay.Items.Add(i.ToString());
            }
            else
            {
                for (int i = 1; i <= 30; i++)
                    SynDay.Items.Add(i.ToString());
            }
            if (temp < SynDay.Items.Count)
                SynDay.SelectedIndex = temp;
            else
                SynDay.SelectedIndex = SynDay.Items.Count - 1;
        }
    }
}
