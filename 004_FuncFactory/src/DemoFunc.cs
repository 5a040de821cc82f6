using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;



namespace FuncFactory
{
    public class DemoFunc
    {
        // Same layout as DataStore.TAlmList (ControlsLib), which reads the same alarm file: a
        // record of 304 bytes.
        [System.Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class TAlmList
        {
            //Alarm 狀態 00:Normal; 
            //Bit0 0:非異常狀態; 1:釋放狀態
            //Bit1 0;未確認; 1:已確認
            //Bit2 0:off; 1: On
            //Bit3 0:Normal Close; 1:Normal Open
            //Bit4 0:Auto Clear; 1:Manual Clear

            public byte m_Ack;          //異常是否已確認

            public byte m_Acked;        //Ack


            public ulong m_ActTime;      //Timestamp 發生及解除
            public ulong m_ClrTime;
            public ulong m_DataCnt;      //客戶自訂的資料,ex DI AI NA
            public byte m_Decimal;       //value 小數點位數
            public sbyte m_Group;        //群組ClientCenter 
            public short m_LotNo;        //批號
            public byte m_Mode;          //異常方式,Normal Open, Nomal Close
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string m_Msg;         //alarm help text
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string m_Name;        //異常名稱 name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string m_Rez;         //Reserved
            public short m_Source;       //Reference number of alarm input
            public byte m_SrcMode;       //Clear Mode
            public byte m_Type;          //呼叫型態, 連續(Toggle), Pulse
            public double m_Value;       //異常發生時的值 alarm value snap shot
            public double m_Value1;      //異常設定值1
            public double m_Value2;      //異常設定值2
            public byte Status;
        };

        [Serializable]
        public class TAlmHead
        {
            public uint AlmListLimit;    //Protection for accidental alarmlist delete for client-center; decreasing this will cause total loss of collected alarms
            public ushort AlmListSize;   //Size of each of the AlarmList record
            public uint AlmStartIdx;     //Next to be written with new Aux Table
            public uint Hash;               //Hash value  used to identify Gateway type
            public uint NewAlmListCount; //Number of AlmList are being added, staging area
            public ushort Ver;              //Version of the structure
        };

        public DemoFunc()
		{
		}

        public int Add(int x, int y)
        {
            return (x + y);
        }


        public int Sub(int x, int y)
        {
            return (x - y);
        }

        public string GetComInfo()
        {
            return ("測試於 BCB5 呼叫使用 C# .Net DLL。");
        }

        public void ShowMsg(string s)
        {
            MessageBox.Show(s);
        }

        public TAlmList GetAlmList(string AlarmFileName)
        {
            TAlmList a = new TAlmList();

            bool b;
            Int32 size;
            byte[] rawdatas;

            int iLen = 0;

            TAlmHead head;
            FileStream file = null;
            BinaryReader reader;

            b = !File.Exists(AlarmFileName);

            if (!b)
            {
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing.
                file = new FileStream(AlarmFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            else
            {
                // A missing file yields an empty alarm object rather than null or an exception.
                return a;
            }

            head = new TAlmHead();
            reader = new BinaryReader(file);

            // The record size is the marshalled layout of TAlmList, so field order and types there
            // define how the bytes are read.
            size = Marshal.SizeOf(typeof(TAlmList));
            rawdatas = new byte[size];

            // Header length is 4+2+2+4+4+4 = 20 bytes, matching the six reads below in order:
            // Hash, Ver, AlmListSize, NewAlmListCount, AlmStartIdx, AlmListLimit.
            iLen = Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(ushort)) + Marshal.SizeOf(typeof(ushort))
                + Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(uint)) + Marshal.SizeOf(typeof(uint));

            head.Hash = reader.ReadUInt32();
            head.Ver = reader.ReadUInt16();
            head.AlmListSize = reader.ReadUInt16();
            head.NewAlmListCount = reader.ReadUInt32();
            head.AlmStartIdx = reader.ReadUInt32();
            head.AlmListLimit = reader.ReadUInt32();

            b = (head.AlmListSize == 0);

            // A zero record size in the file is replaced by the marshalled size so the division
            // below never divides by zero.
            if (b) head.AlmListSize = Convert.ToUInt16(size);

            // Record count is the bytes after the header divided by the record size; with a
            // 20-byte header, a 1020-byte file and 100-byte records this gives 10. The value is
            // stored in the local header only.
            head.NewAlmListCount = Convert.ToUInt32((file.Length - iLen) / head.AlmListSize);

            // Only the first record is read; if the file holds fewer bytes, the missing bytes
            // read as zeros (an empty record).
            rawdatas = reader.ReadBytes(size);
            Array.Resize(ref rawdatas, size);

            // The buffer is pinned so its address stays fixed while PtrToStructure copies from it;
            // the handle must be freed afterwards.
            GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);

            a = (TAlmList)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(TAlmList));

            handle.Free();

            reader.Close();

            file.Close();

            return a;
        }
}
}
