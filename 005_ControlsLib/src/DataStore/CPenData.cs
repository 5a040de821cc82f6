using System;
using System.IO;

namespace DataStore
{
    /// <summary>
    /// The recorded history of one tag (DataStore.m_Pens[i] is tag i). The samples are kept in the
    /// file DataLog&lt;TagNo+1&gt;.dat of the pen's folder: 16 bytes each, the time in ticks (Int64,
    /// normal time) then the value (Double), little-endian, in the order they were recorded.
    /// Decode reads the file of the decode folder, which ChangeDecodePath can point at a copy.
    /// </summary>
    public class CPenData
    {
        public const int RecSize = 16;
        public int TagNo = -1;
        /// <summary> 0: the tag is not recorded. </summary>
        public int Trigger = 0;
        /// <summary> Recording interval in units of 100 ms (1 = 0.1 s, 10 = 1 s). </summary>
        public int Speed = 0;
        internal string m_Path = "";
        internal string m_DecodePath = "";
        private long m_LastStored = 0;
        private long m_First = 0;
        private long m_Last = 0;
        private object m_Lock = new object();

        /// <summary>
        /// Channel type, value size, tolerance, method and decimals are accepted as the callers
        /// pass them; the samples are always stored as doubles.
        /// </summary>
        public void Init(int TagNo, byte ChType, int DataBytes, byte Trigger, double Tolerance, int Speed, byte Method, byte Decimal)
        {
            this.TagNo = TagNo;
            Reset(ChType, DataBytes, Trigger, Tolerance, Speed, Method, Decimal);
        }

        public void Reset(byte ChType, int DataBytes, byte Trigger, double Tolerance, int Speed, byte Method, byte Decimal)
        {
            this.Trigger = Trigger;
            this.Speed = Speed;
        }

        internal long LastTicks
        {
            get { return m_Last; }
        }

        string FileName(string Folder)
        {
            return Folder + "\\DataLog" + (TagNo + 1).ToString() + ".dat";
        }

        /// <summary>
        /// Appends a sample when the pen records and its interval has passed since the last one
        /// (or the clock was set back before it).
        /// </summary>
        internal void Store(long Ticks, double Value)
        {
            if (Trigger == 0 || TagNo < 0)
                return;
            if (m_LastStored != 0 && Ticks >= m_LastStored && Ticks - m_LastStored < Speed * GlobalFunctions.m_100ms.Ticks)
                return;
            lock (m_Lock)
            {
                using (FileStream fs = new FileStream(FileName(m_Path), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    BinaryWriter w = new BinaryWriter(fs);
                    w.Write(Ticks);
                    w.Write(Value);
                    w.Flush();
                }
            }
            m_LastStored = Ticks;
        }

        /// <summary> Reads the times of the first and the last sample of the decode file (0 when none). </summary>
        internal void Fix()
        {
            m_First = 0;
            m_Last = 0;
            string f = FileName(m_DecodePath);
            if (!File.Exists(f))
                return;
            lock (m_Lock)
            {
                using (FileStream fs = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    long n = fs.Length / RecSize;
                    if (n == 0)
                        return;
                    BinaryReader r = new BinaryReader(fs);
                    m_First = r.ReadInt64();
                    fs.Seek((n - 1) * RecSize, SeekOrigin.Begin);
                    m_Last = r.ReadInt64();
                }
            }
        }

        /// <summary> Times of the first and the last sample, as of the last FixPageData. </summary>
        public void GetTimeRange(ref DateTime ST, ref DateTime ET)
        {
            ST = new DateTime(m_First);
            ET = new DateTime(m_Last);
        }

        /// <summary>
        /// Moves a window that lies wholly after the recorded samples back to end one dot after the
        /// last one, and one wholly before them forward to start at the first; its length stays.
        /// </summary>
        public void CheckTime(ref DateTime ST, ref DateTime ET, long Zoom)
        {
            Fix();
            if (m_Last == 0)
                return;
            long Span = ET.Ticks - ST.Ticks;
            if (ST.Ticks > m_Last)
            {
                ET = new DateTime(m_Last + Zoom);
                ST = new DateTime(ET.Ticks - Span);
            }
            else if (ET.Ticks < m_First)
            {
                ST = new DateTime(m_First);
                ET = new DateTime(m_First + Span);
            }
        }

        public void Decode(DateTime Start, double[] Data, int Count, long Zoom, bool Reserved)
        {
            Decode(Start, Data, null, null, Count, Zoom, Reserved);
        }

        /// <summary>
        /// Fills Count dots from Start, Zoom ticks each: dot j gets the last sample recorded in
        /// [Start + j*Zoom, Start + (j+1)*Zoom) in Data and DataV, and its time as a FILETIME in
        /// Times; a dot without a sample gets NULL_DATA and time 0. (Both callers pass false as
        /// the last argument; it changes nothing.)
        /// </summary>
        public void Decode(DateTime Start, double[] Data, double[] DataV, ulong[] Times, int Count, long Zoom, bool Reserved)
        {
            for (int j = 0; j < Count; j++)
            {
                Data[j] = GlobalFunctions.NULL_DATA;
                if (DataV != null) DataV[j] = GlobalFunctions.NULL_DATA;
                if (Times != null) Times[j] = 0;
            }
            string f = FileName(m_DecodePath);
            if (Zoom <= 0 || !File.Exists(f))
                return;
            long st = Start.Ticks;
            long et = st + Zoom * Count;
            lock (m_Lock)
            {
                using (FileStream fs = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    BinaryReader r = new BinaryReader(new BufferedStream(fs));
                    long n = fs.Length / RecSize;
                    for (long i = 0; i < n; i++)
                    {
                        long t = r.ReadInt64();
                        double v = r.ReadDouble();
                        if (t < st || t >= et)
                            continue;
                        int j = (int)((t - st) / Zoom);
                        Data[j] = v;
                        if (DataV != null) DataV[j] = v;
                        if (Times != null) Times[j] = (ulong)new DateTime(t).ToFileTimeUtc();
                    }
                }
            }
        }
    }
}
