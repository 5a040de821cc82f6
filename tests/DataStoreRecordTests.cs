using System;
using System.IO;
using System.Runtime.InteropServices;
using DataStore;
using Xunit;

namespace Tests
{
    public class DataStoreRecordTests
    {
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ds" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void RecordTwoTagsAndDecodeOnePen()
        {
            string dir = NewDir();
            double[] rtv = new double[2];
            // The store keeps rtv and reads it at each Record, so values are set before each call.
            DataStore.DataStore ds = new DataStore.DataStore(dir, "", 2, rtv, true, false);
            ds.m_Pens[0].Init(0, 1, 8, 1, 0.1, 10, 0, 1);      // both record every second
            ds.m_Pens[1].Init(1, 1, 8, 1, 0.1, 10, 0, 1);
            DateTime t0 = new DateTime(2024, 1, 10, 8, 0, 0);
            for (int k = 0; k < 10; k++)
            {
                rtv[0] = k; rtv[1] = 100 + k;
                ds.Record(t0.AddSeconds(k));
                rtv[1] = -1;                                    // too soon: not recorded
                ds.Record(t0.AddSeconds(k).AddMilliseconds(500));
            }
            // The last record taken is at t0 + 9 s.
            Assert.Equal(t0.AddSeconds(9), ds.FixPageData(new CPenData[] { ds.m_Pens[1] }));

            double[] v = new double[4], vi = new double[4];
            ulong[] t = new ulong[4];
            // Four one-second steps from t0 + 7 s reach past the last record at t0 + 9 s. The
            // fourth point is NULL_DATA with time 0.
            ds.m_Pens[1].Decode(t0.AddSeconds(7), v, vi, t, 4, TimeSpan.TicksPerSecond, false);
            Assert.Equal(new double[] { 107, 108, 109, GlobalFunctions.NULL_DATA }, v);
            Assert.Equal(v, vi);
            // t holds UTC file-time ticks. DateTime equality compares ticks only, so the differing
            // Kind does not matter.
            Assert.Equal(t0.AddSeconds(8), DateTime.FromFileTimeUtc((long)t[1]));
            Assert.Equal(0UL, t[3]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AlarmListFileReadsBackBothWays()
        {
            string dir = NewDir(), file = Path.Combine(dir, "Alarm.lst");
            TAlmHead head = new TAlmHead();
            // The loader steps through the file by this marshalled record size, not by a constant.
            head.AlmListSize = (ushort)Marshal.SizeOf(typeof(TAlmList));
            Assert.Equal(304, head.AlmListSize);
            TAlmList a1 = new TAlmList(), a2 = new TAlmList();
            a1.m_Name = "AI1"; a1.m_Type = 3; a1.m_Value = 12.5; a1.m_ActTime = 1700000000; a1.m_Group = 2;
            a2.m_Name = "AI2"; a2.m_Msg = "Low"; a2.m_Type = 2; a2.m_Source = 7;
            using (FileStream fs = File.Create(file))
                GlobalFunctions.SaveArrayToStream(fs, new object[] { head, a1, a2 });

            // As HistoricalAlarmBox.LoadEventList: a 20-byte header, then AlmListSize-byte records.
            byte[] bytes = File.ReadAllBytes(file);
            // The array is pinned so its address stays fixed while PtrToStructure reads it, and it
            // is freed after.
            GCHandle h = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            IntPtr p = h.AddrOfPinnedObject();
            TAlmHead rh = (TAlmHead)Marshal.PtrToStructure(p, typeof(TAlmHead));
            // The file is 20 + 2 × 304 = 628 bytes, so (628 − 20) / 304 gives 2 records.
            Assert.Equal(2, (bytes.Length - 20) / rh.AlmListSize);
            // The second record starts at 20 + 304 = 324 bytes.
            TAlmList r2 = (TAlmList)Marshal.PtrToStructure((IntPtr)(p.ToInt64() + 20 + rh.AlmListSize), typeof(TAlmList));
            h.Free();
            Assert.Equal("AI2", r2.m_Name);
            Assert.Equal("Low", r2.m_Msg);
            Assert.Equal(7, r2.m_Source);
            Assert.Equal("L", AlarmFunctions.GetAlarmType(r2));

            // DemoFunc has its own TAlmList type and reads the first record of the same file.
            FuncFactory.DemoFunc demo = new FuncFactory.DemoFunc();
            FuncFactory.DemoFunc.TAlmList f1 = demo.GetAlmList(file);
            Assert.Equal("AI1", f1.m_Name);
            Assert.Equal(12.5, f1.m_Value);
            Assert.Equal(1700000000UL, f1.m_ActTime);
            Assert.Equal(2, f1.m_Group);
            // A missing file gives a record with no name rather than an exception.
            Assert.Null(demo.GetAlmList(Path.Combine(dir, "none.lst")).m_Name);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReportRowsSaveAndLoadPart()
        {
            MemoryStream ms = new MemoryStream();
            TReportHead head = new TReportHead();
            head.Version = 1000;
            // The seek below skips rows by this size.
            head.ReportListSize = Marshal.SizeOf(new TReportLst());
            GlobalFunctions.SaveArrayToStream(ms, new object[] { head });
            TReportLst[] rows = new TReportLst[5];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new TReportLst();
                rows[i].m_Type = 1; rows[i].m_TagNo = (short)i; rows[i].m_Unit = "kg";
                rows[i].m_Val[2] = i * 1.5; rows[i].m_ActiveTime = 1000UL + (ulong)i;
            }
            GlobalFunctions.SaveArrayToStream(ms, rows);

            ms.Position = 0;
            BinaryReader r = new BinaryReader(ms);
            TReportHead[] h = new TReportHead[1];
            GlobalFunctions.LoadArrayfromStream(r, h, new TReportHead(), 0, 1);
            Assert.Equal(1000, h[0].Version);
            // Skips the header and two rows, so reading starts at row 2.
            ms.Seek(Marshal.SizeOf(h[0]) + h[0].ReportListSize * 2, SeekOrigin.Begin);
            TReportLst[] part = new TReportLst[5];
            // Filling starts at index 1 for up to 4 rows. Only rows 2–4 remain, so part[1..3] hold
            // tags 2–4, and running out of data is not an error. Row 4 has m_Val[2] = 4 × 1.5 =
            // 6.0 and an active time of 1000 + 4.
            GlobalFunctions.LoadArrayfromStream(r, part, new TReportLst(), 1, 4);   // only 3 are left
            Assert.Null(part[0]);
            Assert.Equal(2, part[1].m_TagNo);
            Assert.Equal(4, part[3].m_TagNo);
            Assert.Equal("kg", part[3].m_Unit);
            Assert.Equal(6.0, part[3].m_Val[2]);
            Assert.Equal(1004UL, part[3].m_ActiveTime);
            Assert.Null(part[4]);
        }

        [Fact]
        public void SummerAndUnixTimesConvertBack()
        {
            DateTime dt = new DateTime(2024, 7, 1, 12, 30, 15);
            // Midnight on 2024-07-01 UTC is 1719792000, plus 12:30:15 (45015 s) gives 1719837015.
            // No local offset is applied.
            Assert.Equal(1719837015UL, DataStore.DataStore.DateTimeToUnixTime(dt));
            Assert.Equal(dt, DataStore.DataStore.UnixTimeToDateTime(1719837015UL));

            // Instrument is a shared static, so it is restored in finally even if an assert fails.
            TInstrumentCfg old = GlobalFunctions.Instrument;
            TInstrumentCfg cfg = new TInstrumentCfg();
            // Summer time runs from 31 March 02:00 to 27 October 03:00. 1 July lies inside and
            // gains an hour; 5 January lies outside and is unchanged.
            cfg.m_SummmerEnable = 1;
            cfg.m_SummmerMonthStart = 3; cfg.m_SummmerDayStart = 31; cfg.m_SummmerHourStart = 2;
            cfg.m_SummmerMonthEnd = 10; cfg.m_SummmerDayEnd = 27; cfg.m_SummmerHourEnd = 3;
            GlobalFunctions.Instrument = cfg;
            try
            {
                Assert.Equal(dt.AddHours(1), DataStore.DataStore.NTtoDST(dt.Ticks));
                Assert.Equal(dt, DataStore.DataStore.DSTtoNT(dt.AddHours(1).Ticks));
                // The overload taking Unix seconds adds the same hour as 3600.
                Assert.Equal(1719837015UL + 3600, DataStore.DataStore.NTtoDST(1719837015UL));
                DateTime winter = new DateTime(2024, 1, 5, 9, 0, 0);
                Assert.Equal(winter, DataStore.DataStore.NTtoDST(winter.Ticks));
                Assert.Equal(winter, DataStore.DataStore.DSTtoNT(winter.Ticks));
            }
            finally
            {
                GlobalFunctions.Instrument = old;
            }
        }
    }
}
