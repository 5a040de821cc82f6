using System;
using System.IO;

namespace DataStore
{
    /// <summary>
    /// Records the tags' values and decodes them back. Pen i (m_Pens[i], set up with Init) records
    /// RTV[TagNo] into Path\DataLog\DataLog&lt;TagNo+1&gt;.dat (format: CPenData). Times are kept
    /// in normal time; NTtoDST/DSTtoNT convert to and from the clock's summer time, and the Unix
    /// time helpers convert the seconds since 1970-01-01 (the clock's time, no time zone) of the
    /// alarm and report records.
    /// </summary>
    public class DataStore
    {
        public static string UsbNotReadyMsg = "Storage media is not ready!";
        static DateTime UnixEpoch = new DateTime(1970, 1, 1);
        public CPenData[] m_Pens = null;
        public MyMsgDlg dlg = new MyMsgDlg();
        private double[] m_RTV = null;
        private bool m_Logging = false;

        /// <summary>
        /// Logging false gives a store that only decodes. ExtPath (the removable storage) and the
        /// last flag are not used here.
        /// </summary>
        public DataStore(string Path, string ExtPath, int nTags, double[] RTV, bool Logging, bool Reserved)
        {
            string Folder = Path + "\\DataLog";
            m_RTV = RTV;
            m_Logging = Logging;
            m_Pens = new CPenData[nTags];
            for (int i = 0; i < nTags; i++)
            {
                m_Pens[i] = new CPenData();
                m_Pens[i].m_Path = Folder;
                m_Pens[i].m_DecodePath = Folder;
            }
            if (Logging)
                Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Takes one sample of RTV at the clock time Time: every recording pen whose interval has
        /// passed appends the value of its tag.
        /// </summary>
        public void Record(DateTime Time)
        {
            if (!m_Logging)
                return;
            long Ticks = DSTtoNT(Time.Ticks).Ticks;
            for (int i = 0; i < m_Pens.Length; i++)
            {
                if (m_Pens[i].TagNo >= 0 && m_Pens[i].TagNo < m_RTV.Length)
                    m_Pens[i].Store(Ticks, m_RTV[m_Pens[i].TagNo]);
            }
        }

        /// <summary> Decodes from the files in Path (e.g. a batch copy) from now on. </summary>
        public void ChangeDecodePath(string Path)
        {
            for (int i = 0; i < m_Pens.Length; i++)
                m_Pens[i].m_DecodePath = Path;
        }

        /// <summary>
        /// Reads the time range of the pens' files and returns the latest sample time of them
        /// all, or the time of FILETIME 0 when none has data.
        /// </summary>
        public DateTime FixPageData(CPenData[] Pens)
        {
            long Last = 0;
            for (int i = 0; i < Pens.Length; i++)
            {
                if (Pens[i] == null)
                    continue;
                Pens[i].Fix();
                if (Pens[i].LastTicks > Last)
                    Last = Pens[i].LastTicks;
            }
            if (Last == 0)
                return DateTime.FromFileTimeUtc(0);
            return new DateTime(Last);
        }

        /// <summary>
        /// The summer time window of GlobalFunctions.Instrument in the year of Ticks, built as 007
        /// SummerTimeCtrl builds it; false when summer time is off.
        /// </summary>
        static bool GetDSTWindow(long Ticks, ref long ST, ref long ET)
        {
            TInstrumentCfg Cfg = GlobalFunctions.Instrument;
            if (Cfg == null || Cfg.m_SummmerEnable == 0)
                return false;
            int Year = new DateTime(Ticks).Year;
            ST = new DateTime(Year, Cfg.m_SummmerMonthStart, Cfg.m_SummmerDayStart, Cfg.m_SummmerHourStart, Cfg.m_SummmerMinStart, 0).Ticks;
            ET = new DateTime(Year, Cfg.m_SummmerMonthEnd, Cfg.m_SummmerDayEnd, Cfg.m_SummmerHourEnd, Cfg.m_SummmerMinEnd, 0).Ticks;
            return true;
        }

        /// <summary>
        /// Normal time to the clock's time: the clock runs one hour ahead from the window start
        /// until it reaches the window end, that is for normal times from ST to ET - 1 h.
        /// </summary>
        public static DateTime NTtoDST(long Ticks)
        {
            long ST = 0, ET = 0;
            if (GetDSTWindow(Ticks, ref ST, ref ET) && Ticks >= ST && Ticks < ET - TimeSpan.TicksPerHour)
                Ticks += TimeSpan.TicksPerHour;
            return new DateTime(Ticks);
        }

        public static ulong NTtoDST(ulong Time)
        {
            return DateTimeToUnixTime(NTtoDST(UnixTimeToDateTime(Time).Ticks));
        }

        public static DateTime DSTtoNT(long Ticks)
        {
            long ST = 0, ET = 0;
            if (GetDSTWindow(Ticks, ref ST, ref ET) && Ticks >= ST + TimeSpan.TicksPerHour && Ticks < ET)
                Ticks -= TimeSpan.TicksPerHour;
            return new DateTime(Ticks);
        }

        public static DateTime UnixTimeToDateTime(ulong Time)
        {
            return UnixEpoch.AddSeconds(Time);
        }

        public static ulong DateTimeToUnixTime(DateTime Time)
        {
            return (ulong)((Time.Ticks - UnixEpoch.Ticks) / TimeSpan.TicksPerSecond);
        }
    }
}
