using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using CGlobal = ControlsLib.GlobalFunctions;
using DGlobal = DataStore.GlobalFunctions;

namespace ControlsLibExample
{
    /// <summary>
    /// The host's part, as the recorder sets a custom page going: the language files, the tags in
    /// DataStore.GlobalFunctions.Tags, UpdateTagNames, SystemFunc taking the controls' writes,
    /// and a scan timer that changes a few tags and pushes every tag value through BindingValue.
    /// Each write is printed on the console.
    /// </summary>
    public class HostForm : Form
    {
        /// <summary> The alarm list that AlarmBanner reads from the main form by reflection. </summary>
        public List<TAlmList> GetAlmList { get; set; }

        ExamplePage Page;
        Timer ScanTimer = new Timer();
        int ScanCnt = 0;

        [STAThread]
        static void Main()
        {
            DGlobal.Tags = new TagData[] {
                Tag("Temp", 2, 1), Tag("Level", 2, 1), Tag("Pump", 1, 0), Tag("Valve", 1, 0),
                Tag("SetPoint", 2, 1), Tag("Batch", 11, 0), Tag("Product", 11, 0), Tag("CurrentSecurityLevel", 2, 0),
                Tag("X1", 2, 0), Tag("Y1", 2, 0), Tag("X2", 2, 0), Tag("Y2", 2, 0), Tag("X3", 2, 0), Tag("Y3", 2, 0) };
            DGlobal.Tags[5].ValueString = "B-001";
            DGlobal.Tags[6].ValueString = "Bread";
            DGlobal.Tags[7].ValueDouble = 9;
            CGlobal.UpdateTagNames();
            // The default names, which the controls bind to: the first names, as the recorder
            // takes them without a Tag.def (PR_Control.LoadDefaultTagNames).
            DGlobal.DefaultTagDic.AddRange(DGlobal.TagDictionary);
            CGlobal.UpdateTagList(CGlobal.TagList, CGlobal.TagTypeList);
            DGlobal.Header = new CfgHeader();
            DGlobal.Users = new SecurityData[] { User("admin", 9), User("operator", 5) };
            DGlobal.LCDStatus = 1;
            DGlobal.NoDialog = 1;
            NetToolKit.ResourceManager.ResourceFolder = DGlobal.ResourceFolder;
            LanguageTool.LangFuncs.CreateLanguage(Application.StartupPath + "\\Language", null, 0);
            LanguageTool.LangFuncs.SetLanguage(Array.IndexOf(LanguageTool.LangFuncs.GetLanguageList(), LanguageTool.LangFuncs.DetermineDefaultLanguage()));
            WriteFiles();
            CGlobal.SystemFunc = SystemFunc;
            Application.Run(new HostForm());
        }

        HostForm()
        {
            Text = "ControlsLib example";
            ClientSize = new Size(1270, 990);
            GetAlmList = new List<TAlmList>();
            CGlobal.m_MainForm = this;
            CGlobal.InitialGlobalObjects();
            Page = new ExamplePage();
            Controls.Add(Page);
            foreach (Control c in Page.FormControls)
            {
                BcBase b = c as BcBase;
                if (b != null)
                {
                    b.GetTagIndex();
                    b.SetBandsCtrl();
                    b.PropertiesInited();
                    b.InitialControl();
                    // The charts start their one-second redraw there.
                    if (b is XYChart || b is ProfileView)
                        b.SetParent(Page);
                }
                else if (c is StandardControl)
                {
                    ((StandardControl)c).GetTagIndex();
                    ((StandardControl)c).SetParent(Page);
                }
                else
                {
                    ((CutawayControl)c).GetTagIndex();
                    ((CutawayControl)c).SetParent(Page);
                }
            }
            ScanTimer.Interval = 500;
            ScanTimer.Tick += delegate { Scan(); };
            ScanTimer.Start();
        }

        /// <summary>
        /// Every 500 ms: Temp and Level move, Pump changes every 4 s, the XY points follow Temp;
        /// then every control gets its tag's value and moves, and the alarm banner reads the list.
        /// (The page itself feeds the symbol every 400 ms.)
        /// </summary>
        void Scan()
        {
            ScanCnt++;
            double t = ScanCnt * 0.5;
            DGlobal.Tags[0].ValueDouble = Math.Round(50 + 45 * Math.Sin(t / 4), 1);
            DGlobal.Tags[1].ValueDouble = Math.Abs((ScanCnt * 2) % 200 - 100);
            if (ScanCnt % 8 == 0)
                DGlobal.Tags[2].ValueDouble = 1 - DGlobal.Tags[2].ValueDouble;
            for (int i = 0; i < 3; i++)
            {
                DGlobal.Tags[8 + 2 * i].ValueDouble = 20 * (i + 1);
                DGlobal.Tags[9 + 2 * i].ValueDouble = Math.Round(DGlobal.Tags[0].ValueDouble * (i + 1) / 3, 1);
            }
            CheckAlarm();
            foreach (Control c in Page.FormControls)
            {
                BcBase b = c as BcBase;
                if (b != null && b.ValueTagIdx >= 0)
                {
                    b.BindingValue = CGlobal.GetBindingValues(b, b.ValueTagIdx);
                    b.UpdateAnimation();
                }
                else if (c is CutawayControl)
                    ((CutawayControl)c).UpdateBindings(ScanCnt);
                if (c is AlarmBase)
                    ((AlarmBase)c).UpdateAlarm();
            }
        }

        /// <summary> Temp above 80 raises a high alarm; back under 80 it is cleared. </summary>
        void CheckAlarm()
        {
            double Temp = DGlobal.Tags[0].ValueDouble;
            TAlmList Last = GetAlmList.Count > 0 ? GetAlmList[GetAlmList.Count - 1] : null;
            bool Active = Last != null && Last.Status != 0;
            if (Temp > 80 && !Active)
            {
                TAlmList a = new TAlmList();
                a.m_Name = "Temp";
                a.m_Type = 1;
                a.m_Value = Temp;
                a.m_Decimal = 1;
                a.m_Msg = "Hot";
                a.Status = 1;
                a.m_ActTime = DataStore.DataStore.DateTimeToUnixTime(DateTime.Now);
                lock (DGlobal.AlmListLock)
                    GetAlmList.Add(a);
                CGlobal.AlmChangeFlg++;
            }
            else if (Temp <= 80 && Active)
            {
                Last.Status = 0;
                CGlobal.AlmChangeFlg++;
            }
        }

        /// <summary> The host's system functions: WriteTag stores the value in the tag. </summary>
        static void SystemFunc(string FuncName, object Param1, object Param2)
        {
            Console.WriteLine(FuncName + " " + Param1 + " " + Param2);
            if (FuncName != "WriteTag" || (int)Param1 < 0)
                return;
            TagData Tag = DGlobal.Tags[(int)Param1];
            if (Tag.m_Type == 11)
                Tag.ValueString = Param2.ToString();
            else
                Tag.ValueDouble = Convert.ToDouble(Param2);
            Console.WriteLine("  " + Tag.m_Name + " = " + (Tag.m_Type == 11 ? Tag.ValueString : Tag.ValueDouble.ToString()));
        }

        /// <summary> A button's tap: its tag goes to the other state, through the host. </summary>
        public static void Toggle(BcBase Btn)
        {
            CGlobal.CallSysFunc(Btn, "WriteTag", Btn.ValueTagIdx, 1 - DGlobal.Tags[Btn.ValueTagIdx].ValueDouble);
        }

        static TagData Tag(string Name, byte Type, byte Decimal)
        {
            TagData t = new TagData();
            t.m_Name = Name;
            t.m_Type = Type;
            t.m_Decimal = Decimal;
            t.m_ScanRate = 1;
            return t;
        }

        static SecurityData User(string Name, short Level)
        {
            SecurityData u = new SecurityData();
            u.m_User = Name;
            u.m_SecurityLevel = Level;
            return u;
        }

        /// <summary>
        /// The files the page reads beside the program: the recipe list and the recipe "Curve"
        /// (its elements are the XY points' tags), the picture's two band bitmaps, and the
        /// symbol's shapes in SymbolFactory's DebugData text (a circle and an outlet, in grey).
        /// </summary>
        static void WriteFiles()
        {
            string Dir = Application.StartupPath + "\\Recipe";
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Dir + "\\Recipe.lst", "<RecipeTree><Recipe Title=\"Curve\" /></RecipeTree>");
            DataSet Rcp = new DataSet("Recipe");
            DataTable Elements = Rcp.Tables.Add("RecipeElement");
            Elements.Columns.Add("Name");
            Elements.Columns.Add("Tag");
            DataTable Records = Rcp.Tables.Add("RecipeData");
            Records.Columns.Add("Name");
            string[] Tags = { "X1", "Y1", "X2", "Y2", "X3", "Y3" };
            foreach (string t in Tags)
            {
                Elements.Rows.Add(t, t);
                Records.Columns.Add(t);
            }
            Records.Rows.Add("Low", "30", "10", "30", "20", "30", "30");
            Records.Rows.Add("High", "30", "60", "30", "80", "30", "90");
            Rcp.WriteXml(Dir + "\\Curve.Rcp", XmlWriteMode.WriteSchema);

            Directory.CreateDirectory(DGlobal.ResourceFolder);
            File.WriteAllText(DGlobal.ResourceFolder + "\\Page1Symbol1_DebugInfo", "001,100,100,"
                + "3,255,128,128,128,255,0,0,0,2,1,1,2,5,5,90,90,,"
                + "1,255,160,160,160,255,0,0,0,2,1,1,4,50,5,98,5,98,35,50,35,");
            Color[] Colors = { Color.SteelBlue, Color.Orange };
            for (int i = 0; i < 2; i++)
                using (Bitmap Bmp = new Bitmap(100, 100))
                {
                    using (Graphics g = Graphics.FromImage(Bmp))
                    {
                        g.Clear(Colors[i]);
                        g.DrawString(i == 0 ? "Pump off" : "Pump on", SystemFonts.DefaultFont, Brushes.White, 10, 40);
                    }
                    MemoryStream Ms = new MemoryStream();
                    Bmp.Save(Ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    File.WriteAllBytes(DGlobal.ResourceFolder + "\\Page1Picture1_" + i + "_BmpFile", Ms.ToArray());
                }
        }
    }
}
