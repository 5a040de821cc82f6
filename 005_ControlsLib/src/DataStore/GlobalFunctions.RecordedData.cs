using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// The recorded data, alarm list and report part of GlobalFunctions: where the data lives, the
    /// time formats of the screens, and the record files written with Marshal.
    /// </summary>
    public static partial class GlobalFunctions
    {
        /// <summary> Folder of the recorded data (DataLog\), the alarm list and the reports. </summary>
        public static string DataStorePath = Application.StartupPath + "\\DataStore";
        /// <summary> The removable storage (USB) the configuration is saved to and loaded from. </summary>
        public static string ExternalStorage = Application.StartupPath + "\\ExternalStorage";
        public static TimeSpan m_100ms = new TimeSpan(0, 0, 0, 0, 100);
        public static string TimeFormat = "HH:mm:ss";
        public static string DateFormat = "yyyy/MM/dd";
        public static DateTimeFormatInfo DateTimeInfo = CultureInfo.InvariantCulture.DateTimeFormat;
        /// <summary> True while the historical trend decodes. </summary>
        public static bool IsDumping = false;
        /// <summary> Set when the clock is set back; the historical trend clears it. </summary>
        public static bool TimeChangedBack = false;
        public static object AlmListLock = new object();
        /// <summary> Report rows waiting to be appended to Report.lst (007 ReportCtrl). </summary>
        public static List<TReportLst> RtReports = new List<TReportLst>();
        /// <summary> Number of PausePage(true) calls not yet matched by PausePage(false). </summary>
        public static int PauseCnt = 0;
        /// <summary> The dialogs shown now, oldest first (DlgBase of DataStore and of 007 add themselves). </summary>
        public static List<Form> ModalDlgs = new List<Form>();

        /// <summary>
        /// Sets the recorder's clock. Setting the clock back makes recorded times repeat, so the
        /// historical trend is told with TimeChangedBack. The operating system's clock is left as it
        /// is: the program does not own it on a desktop.
        /// </summary>
        public static void SetClockAndProcessDataLog(DateTime Time)
        {
            if (Time < DateTime.Now)
                TimeChangedBack = true;
        }

        /// <summary> Names the data logs DataLog1..DataLogN; index i is DataStore.m_Pens[i]. </summary>
        public static void UpdateDataLogList(DataLogData[] DataLogs, List<string> List)
        {
            List.Clear();
            for (int i = 0; i < DataLogs.Length; i++)
                List.Add("DataLog" + (i + 1).ToString());
        }

        /// <summary> Pauses (true) or resumes (false) the page updates; the calls nest. </summary>
        public static void PausePage(bool Pause)
        {
            if (Pause)
                PauseCnt++;
            else if (PauseCnt > 0)
                PauseCnt--;
        }

        public static void ShowProgressDlg(int Cur, int Total, MyMsgDlg Dlg)
        {
            int Percent = Total > 0 ? Cur * 100 / Total : 100;
            Dlg.SetText("", "Loading Data.... " + Percent.ToString() + "%");
            Dlg.ShowDlg();
        }

        /// <summary> Writes each item as its marshalled bytes, one after the other. </summary>
        public static void SaveArrayToStream(Stream s, object[] Items)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                int size = Marshal.SizeOf(Items[i]);
                byte[] buf = new byte[size];
                IntPtr p = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(Items[i], p, false);
                Marshal.Copy(p, buf, 0, size);
                Marshal.FreeHGlobal(p);
                s.Write(buf, 0, size);
            }
        }

        /// <summary>
        /// Reads Count records of the type and size of Proto from the reader's position into
        /// Items[Start..]; stops early at the end of the stream.
        /// </summary>
        public static void LoadArrayfromStream(BinaryReader Reader, Array Items, object Proto, int Start, int Count)
        {
            int size = Marshal.SizeOf(Proto);
            for (int i = 0; i < Count; i++)
            {
                byte[] buf = Reader.ReadBytes(size);
                if (buf.Length < size)
                    break;
                GCHandle h = GCHandle.Alloc(buf, GCHandleType.Pinned);
                Items.SetValue(Marshal.PtrToStructure(h.AddrOfPinnedObject(), Proto.GetType()), Start + i);
                h.Free();
            }
        }
    }
}
