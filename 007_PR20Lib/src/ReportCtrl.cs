/*
 * Records channel readings as fixed-size report records, appends them to a binary list file, and
 * reads them back to build reports. LogReport and LogOneReport snapshot tags into the in-memory
 * GlobalFunctions.RtReports queue. SaveReport writes a header when the file is empty, appends the
 * queued records and empties the queue. GetDetailData pages through the file with LoadPartOfReport
 * and keeps records whose time lies in a range. GetPeriodData then folds such a list into one
 * total per counter and totalizer tag and one max/min/average per measured tag, through Summarize
 * and CompareData. Both use the shared TmpLst buffer, which only GetDetailData allocates, so
 * GetDetailData must run before GetPeriodData.
 */
using System;
using System.Collections.Generic;
using DataStore;
using PR20_Lib;
using System.IO;
using System.Runtime.InteropServices;
namespace PR20_Lib
{
    public class ReportCtrl
    {
        /// <summary>
        /// Records read per chunk and the length of TmpLst. It therefore also caps how many summary
        /// rows GetPeriodData can write.
        /// </summary>
        private static int Max_Rpt = 1024;
        public static List<TReportLst> ReportList = new List<TReportLst>();
        private static TReportLst[] TmpLst = null;
        /// <summary>
        /// A nonnegative entry in ReportIdxList names one tag. Entries -1, -2 and -3 expand to
        /// every configured max/min/average, counter or totalizer tag. Any other negative value
        /// logs nothing.
        /// </summary>
        public static void LogReport(int Param)
        {
            int TagIdx = Cfg_Base.ReportIdxList[Param];
            if (TagIdx >= 0)
                LogOneReport(TagIdx);
            else
            switch (TagIdx)
            {
                    case -1:
                        for (int i = 0; i < Cfg_Base.MaxMinAveIdxList.Count; i++)
                            LogOneReport(Cfg_Base.MaxMinAveIdxList[i]);
                        break;
                    case -2:
                        for (int i = 0; i < Cfg_Base.ContIdxList.Count; i++)
                            LogOneReport(Cfg_Base.ContIdxList[i]);
                        break;
                    case -3:
                        for (int i = 0; i < Cfg_Base.TolzIdxList.Count; i++)
                            LogOneReport(Cfg_Base.TolzIdxList[i]);
                        break;
                }
        }
        /// <summary>
        /// Type 1 stores the calculator's max, min, average and sample count, while types 2 and 3
        /// store the tag's current value. Every record is stamped with the current Unix time.
        /// </summary>
        public static void LogOneReport(int TagIdx)
        {
            if (TagIdx < 0) return;
            DataStore.TagData pTag = PR20_Global.TagCfg[TagIdx].m_Tag;
            TReportLst pRpt = new TReportLst();
            pRpt.m_Type = pTag.m_ChType; 
            pRpt.m_TagNo = (short)GlobalFunctions.TagDictionary.IndexOf(pTag.m_Name);
            pRpt.m_ActiveTime = DataStore.DataStore.DateTimeToUnixTime(DateTime.Now);
            pRpt.m_Decimal = pTag.m_Decimal;
            pRpt.m_Unit = pTag.m_Unit ;
            switch (pRpt.m_Type)
            {
                case 1:
                    pRpt.m_Val[0] = DataProcessor.Calculators[TagIdx].GetMaxVal();
                    pRpt.m_Val[1] = DataProcessor.Calculators[TagIdx].GetMinVal();
                    pRpt.m_Val[2] = DataProcessor.Calculators[TagIdx].GetAveVal();
                    pRpt.m_RngCnt = DataProcessor.Calculators[TagIdx].GetDataCnt();
                    break;
                case 2:
                case 3:
                    pRpt.m_Val[0] = pTag.ValueDouble ;
                    break ;
            }            
            GlobalFunctions.RtReports.Add(pRpt);
        }
        public static void SaveReport()
        {
            if (GlobalFunctions.RtReports.Count == 0) return ;
            string ReportDir = GlobalFunctions.DataStorePath + @"\Report";
            if (!Directory.Exists(ReportDir))
                Directory.CreateDirectory(ReportDir);
            string FileName = ReportDir + @"\Report.lst";
            FileStream pFile = File.Open(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // The header is written only into an empty file. Its ReportListSize is the marshaled
            // size of one record, which LoadPartOfReport later uses as the record stride.
            if (pFile.Length == 0)
            {
                TReportHead Head = new TReportHead ();
                Head.Hash = 0;
                Head.Version = 1000;
                Head.ReportListSize = Marshal.SizeOf(new TReportLst ());
                pFile.Seek(0, SeekOrigin.Begin);
                GlobalFunctions.SaveArrayToStream(pFile, new object[] { Head });  
            }
            pFile.Seek(0, SeekOrigin.End);
            // The count is captured before writing, so RemoveRange drops exactly the records that
            // were saved.
            int SaveCnt = GlobalFunctions.RtReports.Count;     
            GlobalFunctions.SaveArrayToStream(pFile, GlobalFunctions.RtReports.ToArray());
            GlobalFunctions.RtReports.RemoveRange(0, SaveCnt);
            pFile.Flush();
            pFile.Close();
        }
        /// <summary>
        /// The return value is 0 when no file exists. Otherwise the method reads up to Cnt records
        /// starting at record StIdx, and RptLst must have room for Cnt entries.
        /// </summary>
        public static int LoadPartOfReport(TReportLst[] RptLst, int StIdx, int Cnt)
        {
            string ReportDir = GlobalFunctions.DataStorePath + @"\Report";
            string FileName = ReportDir + @"\Report.lst";
            if (!File.Exists(FileName)) return 0;
            FileStream pFile = File.Open(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            BinaryReader pReader = new BinaryReader(pFile);
            TReportHead[] Head = new TReportHead[1];
            GlobalFunctions.LoadArrayfromStream(pReader,Head, new TReportHead(), 0, 1);
            // The offset is the header size plus StIdx whole records. With ReportListSize R and
            // StIdx 1024, reading starts 1024 R bytes past the header.
            uint SrcPos = (uint)(Marshal.SizeOf(Head[0])+ Head[0].ReportListSize * StIdx) ;
            pFile.Seek(SrcPos, SeekOrigin.Begin);
            byte[] bytes = pReader.ReadBytes(Cnt * Head[0].ReportListSize);
            System.Runtime.InteropServices.GCHandle pH;
            // The pinned buffer stays at a fixed address while PtrToStructure reads each record
            // from it, advancing ReportListSize bytes each time.
            pH = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            IntPtr pPtr = pH.AddrOfPinnedObject();
            // The count is recomputed from the bytes actually read, so a short read near the end
            // of the file returns fewer records. Integer division drops a trailing partial record:
            // 2.5 records' worth of bytes gives 2.
            Cnt = bytes.Length / Head[0].ReportListSize;
            for (int i =0;i< Cnt;i++)
            {
                RptLst[i] = (TReportLst)Marshal.PtrToStructure(pPtr, typeof(TReportLst));
                pPtr = new IntPtr(pPtr.ToInt64() + Head[0].ReportListSize) ;
            }
            pH.Free();
            pReader.Close ();
            pFile.Close();
            return Cnt;
        }
        /// <summary>
        /// The range is inclusive at both ends in Unix time. Chunks are loaded until one holds a
        /// record later than ET or returns fewer than Max_Rpt. With 2500 records, the chunks are
        /// 1024, 1024 and 452, and the short third chunk ends the loop.
        /// </summary>
        public static void GetDetailData(DateTime ST, DateTime ET, List<TReportLst> RptLst)
        {
            if (TmpLst == null) TmpLst = new TReportLst[Max_Rpt]; 
            ulong UT_st = DataStore.DataStore.DateTimeToUnixTime(ST);
            ulong UT_et = DataStore.DataStore.DateTimeToUnixTime(ET);
            RptLst.Clear();
            int StIdx = 0;
            int Cnt = Max_Rpt;
            bool End = false;
            while (!End)
            {
                Cnt = LoadPartOfReport(TmpLst, StIdx, Max_Rpt);
                StIdx += Cnt;
                for (int i = 0; i < Cnt; i++)
                {
                    // After a late record is seen, the rest of that chunk is still scanned, so
                    // in-range records behind it are kept.
                    if (TmpLst[i].m_ActiveTime >= UT_st && TmpLst[i].m_ActiveTime <= UT_et) 
                        RptLst.Add(TmpLst[i]);
                    else
                        End |= TmpLst[i].m_ActiveTime > UT_et;
                }

                End |= (Cnt < Max_Rpt);
            }
        }
        /// <summary>
        /// Replaces the list's contents with summary rows in this order: counters, totalizers, then
        /// max/min/average tags. m_ActiveTime is set to 0 on every summary row.
        /// </summary>
        public static void GetPeriodData(List<TReportLst> RptLst)
        {
            int Type = 0;
            int TagNo = 0;
            int Cnt = 0;
            int Dec = 0;
            double Val = 0;
            double Max = 0;
            double Min = 0;
            double Ave = 0;
            ulong AveCnt = 0;
            string Unit = "";
            #region Deal with "Cont"
            Type = 2;
            for (int i = 0; i < Cfg_Base.ContIdxList.Count; i++)
            {
                if (Cfg_Base.ContIdxList[i] < 0 ) continue;
                // Converts a configuration index into a tag number. With m_nAI 8 and m_StMath 40,
                // index 10 becomes tag 42.
                TagNo = Cfg_Base.ContIdxList[i] - PR20_Global.m_nAI + PR20_Global.m_StMath;
                Unit = GlobalFunctions.Tags[TagNo].m_Unit;
                if (Summarize(Type, TagNo, ref Val, ref Dec, RptLst))
                {
                    TmpLst[Cnt] = new TReportLst();
                    TmpLst[Cnt].m_Type = (byte )Type;
                    TmpLst[Cnt].m_TagNo = (short )TagNo;
                    TmpLst[Cnt].m_Decimal = (byte)Dec;
                    TmpLst[Cnt].m_Val[0] = Val;
                    TmpLst[Cnt].m_Unit = Unit;
                    TmpLst[Cnt].m_ActiveTime = 0;
                    Cnt++;
                }
            }
            #endregion
            #region Deal with "Tolz"
            Type = 3;
            for (int i = 0; i < Cfg_Base.TolzIdxList.Count; i++)
            {
                if (Cfg_Base.TolzIdxList[i] < 0 ) continue;
                TagNo = Cfg_Base.TolzIdxList[i] - PR20_Global.m_nAI + PR20_Global.m_StMath;
                Unit = GlobalFunctions.Tags[TagNo].m_Unit;
                if (Summarize(Type, TagNo, ref Val, ref Dec, RptLst))
                {
                    TmpLst[Cnt] = new TReportLst();
                    TmpLst[Cnt].m_Type = (byte)Type;
                    TmpLst[Cnt].m_TagNo = (short)TagNo;
                    TmpLst[Cnt].m_Decimal = (byte)Dec;
                    TmpLst[Cnt].m_Val[0] = Val;
                    TmpLst[Cnt].m_Unit = Unit;
                    TmpLst[Cnt].m_ActiveTime = 0;
                    Cnt++;
                }
            }
            #endregion
            #region Deal with "MAX/MIN/AVE"
            Type = 1;
            for (int i = 0; i < Cfg_Base.MaxMinAveIdxList.Count; i++)
            {
                if ( Cfg_Base.MaxMinAveIdxList[i] < 0 ) continue ;
                 // Indices below m_nAI are analog inputs shifted by m_StAI, so m_StAI 2 and index
                 // 3 give tag 5. Higher indices use the math channel mapping.
                 if (Cfg_Base.MaxMinAveIdxList[i] < PR20_Global.m_nAI)
                    TagNo =  Cfg_Base.MaxMinAveIdxList[i] + PR20_Global.m_StAI;
                 else
                    TagNo = Cfg_Base.MaxMinAveIdxList[i] - PR20_Global.m_nAI + PR20_Global.m_StMath;
                 Unit = GlobalFunctions.Tags[TagNo].m_Unit;
                 if (CompareData(Type, TagNo, ref Max, ref Min, ref Ave, ref AveCnt, ref Dec, RptLst))
                {
                    TmpLst[Cnt] = new TReportLst();
                    TmpLst[Cnt].m_Type = (byte)Type;
                    TmpLst[Cnt].m_TagNo = (short)TagNo;
                    TmpLst[Cnt].m_Decimal = (byte)Dec;
                    TmpLst[Cnt].m_Val[0] = Max;
                    TmpLst[Cnt].m_Val[1] = Min;
                    TmpLst[Cnt].m_Val[2] = Ave;
                    TmpLst[Cnt].m_RngCnt = AveCnt;
                    TmpLst[Cnt].m_ActiveTime = 0;
                    TmpLst[Cnt].m_Unit = Unit;
                    Cnt++;
                }
            }
            #endregion
            
            // The list is cleared only after every summary is built, because Summarize and
            // CompareData read from it.
            RptLst.Clear();
            for (int i = 0; i < Cnt; i++) RptLst.Add(TmpLst[i]);
            
        }

        /// <summary>
        /// Max is the largest maximum and Min the smallest minimum. Ave comes back as the
        /// count-weighted sum, not divided, and AveCnt is the total count. Records with averages 10
        /// over 3 samples and 20 over 1 sample give Ave 50 and AveCnt 4. Dec takes the last match,
        /// and all outputs stay 0 with a false return when nothing matches.
        /// </summary>
        public static bool CompareData(int Type, int TagNo, ref double Max, ref double Min, ref double Ave, ref ulong AveCnt, ref int Dec, List<TReportLst> RptLst)
        {
            Max = 0;
            Min = 0;
            Ave = 0;
            AveCnt = 0;
            bool Ret = false;
            for (int i = 0; i < RptLst.Count; i++)
            {
                if (RptLst[i].m_Type == Type && RptLst[i].m_TagNo == TagNo)
                {
                    #region Cal Max/Min/Ave
                    if (!Ret)
                    {
                        // Seeding from the first match, rather than comparing with the zero start
                        // values, stops all-negative data from reporting a maximum of 0.
                        Max = RptLst[i].m_Val[0];
                        Min = RptLst[i].m_Val[1];
                        Ave = RptLst[i].m_Val[2] * RptLst[i].m_RngCnt;
                    }
                    else
                    {
                        if (Max < RptLst[i].m_Val[0]) Max = RptLst[i].m_Val[0];
                        if (Min > RptLst[i].m_Val[1]) Min = RptLst[i].m_Val[1];
                        Ave += (RptLst[i].m_Val[2]*RptLst[i].m_RngCnt);
                    }
                    #endregion
                    Dec = RptLst[i].m_Decimal;
                    Ret = true;
                    AveCnt +=  RptLst[i].m_RngCnt;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Adds m_Val[0] over all matching records, so values 5 and 7 give 12. Dec comes from the
        /// last match, and Val stays 0 with a false return when none match.
        /// </summary>
        public static bool Summarize(int Type, int TagNo, ref double Val, ref int Dec, List<TReportLst> RptLst)
        {
            bool Ret = false;
            Val = 0;
            for (int i = 0; i < RptLst.Count; i++)
            {
                if (RptLst[i].m_Type == Type && RptLst[i].m_TagNo == TagNo)
                {
                    Val += RptLst[i].m_Val[0];
                    Dec = RptLst[i].m_Decimal;
                    Ret = true;
                }
            }
            return Ret;
        }
    }
}
