using System;
using System.IO;
using System.Runtime.InteropServices;
using FuncFactory;

namespace FuncFactoryExample
{
    /// <summary>
    /// Calls FuncFactory.DemoFunc as its C++ Builder caller does: Add, Sub, GetComInfo, then
    /// GetAlmList on an Alarm.lst written with DataStore's own alarm list code, and prints what
    /// comes back; last, ShowMsg shows its message box. The argument is the folder for Alarm.lst
    /// (default: the current folder).
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string Dir = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            DemoFunc Demo = new DemoFunc();
            Console.WriteLine("Add(12, 30) = " + Demo.Add(12, 30));
            Console.WriteLine("Sub(12, 30) = " + Demo.Sub(12, 30));
            Console.WriteLine("GetComInfo() = " + Demo.GetComInfo());

            // The alarm list as the recorder writes it: the 20-byte header, then one record per alarm.
            DataStore.TAlmHead Head = new DataStore.TAlmHead();
            Head.Ver = 1;
            Head.AlmListSize = (ushort)Marshal.SizeOf(typeof(DataStore.TAlmList));
            Head.NewAlmListCount = 2;
            DataStore.TAlmList First = new DataStore.TAlmList(), Second = new DataStore.TAlmList();
            First.m_Name = "TI101"; First.m_Msg = "Oven hot"; First.m_Type = 1; First.m_Value = 85.5;
            First.m_Decimal = 1; First.m_Group = 2; First.m_Source = 7; First.Status = 2;
            First.m_ActTime = DataStore.DataStore.DateTimeToUnixTime(new DateTime(2024, 7, 1, 12, 30, 0));
            Second.m_Name = "PI202"; Second.m_Type = 4; Second.m_Value = 0.25;
            string AlmFile = Path.Combine(Dir, "Alarm.lst");
            using (FileStream Fs = File.Create(AlmFile))
                DataStore.GlobalFunctions.SaveArrayToStream(Fs, new object[] { Head, First, Second });
            Console.WriteLine("Wrote " + AlmFile + ": " + new FileInfo(AlmFile).Length + " bytes, record size " + Head.AlmListSize);
            Console.WriteLine("written:     " + Fields(First));
            Console.WriteLine("written:     " + Fields(Second));

            // GetAlmList reads the first record back.
            DemoFunc.TAlmList Read = Demo.GetAlmList(AlmFile);
            Console.WriteLine("GetAlmList:  " + Fields(Read));
            Demo.ShowMsg("GetAlmList read " + Read.m_Name + " = " + Read.m_Value);
        }

        /// <summary> The record's fields as name=value pairs, in declaration order. </summary>
        static string Fields(object Record)
        {
            string s = "";
            foreach (System.Reflection.FieldInfo f in Record.GetType().GetFields())
                s += f.Name + "=" + f.GetValue(Record) + " ";
            return s;
        }
    }
}
