using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DataStore
{
    /// <summary>
    /// The recorder's configuration, shared by the whole program, and the functions that load and
    /// save it. The recorded-data members are in GlobalFunctions.RecordedData.cs.
    /// </summary>
    public static partial class GlobalFunctions
    {
        /// <summary>
        /// Values of m_Model: 6 is the 480-pixel model, 48 the 1024-pixel one (007 PR20_Global.GetModelData).
        /// </summary>
        public enum ModelCode
        {
            PR20_A1_6Cn = 6,
            PR20_W_16Cn = 48,
        }

        /// <summary>
        /// Sentinel values, the same as 007 PR20_Global's: NULL_DATA marks no data, ERROR_DATA a
        /// failed reading. DEC_ERROR_DATA is the error mark of the controls whose value is a decimal.
        /// </summary>
        public const double NULL_DATA = 1E+14;
        public const double ERROR_DATA = 1.7E+308;
        public const decimal DEC_ERROR_DATA = decimal.MaxValue;

        public static bool IsPR20 = false;
        public static int m_Model = 0;
        /// <summary>
        /// The host ("core") object; callers look up AppStop, AppStart and AcknowledgeAlarm on it
        /// by reflection.
        /// </summary>
        public static object m_Core = null;
        public static int MemorySetpoint = 0;

        // Panel configuration (PanelCfg.bin)
        public static CfgHeader Header = null;
        public static TInstrumentCfg Instrument = null;
        public static AlarmData[] Alarms = null;
        public static PenData[] Pens = null;
        public static DispData[] Displays = null;
        public static SecurityData[] Users = null;
        public static ScheduleData[] Schedulers = null;
        public static TScaleTable[] Scales = null;
        public static DataLogData[] DataLogs = null;
        public static ProfileCfg[] Profiles = null;
        public static SegmentData[] Segments = null;
        public static BatchCfgData[] Batches = null;
        public static MarkerData[] MarkerDatas = null;
        public static CtrlData[] Ctrls = null;
        public static PRConnectionData[] PRConnections = null;
        public static PRCommandData[] PRCommands = null;
        // Tag configuration (TagCfg.bin)
        public static TagCfgHeader TagHeader = null;
        public static TagData[] Tags = null;
        // Collections that callers only clear; they are not in the configuration files.
        public static object Project = null;
        public static object[] Connects = null;
        public static object[] UserScrips = null;
        public static object[] Converts = null;
        /// <summary>
        /// Tag names and aliases in Tags order, so an index into either list is an index into Tags.
        /// </summary>
        public static List<string> TagDictionary = new List<string>();
        public static List<string> TagAliasLst = new List<string>();
        public static List<string> DefaultTagDic = new List<string>();

        /// <summary>
        /// Reads Folder\PanelCfg.bin. Returns false, and changes nothing, when the file is missing
        /// or is not a panel configuration.
        /// </summary>
        public static bool LoadPanelCfg(string Folder)
        {
            string FileName = Folder + "\\PanelCfg.bin";
            if (File.Exists(FileName) == false) return false;
            PanelCfgFile Cfg;
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                    Cfg = (PanelCfgFile)new XmlSerializer(typeof(PanelCfgFile)).Deserialize(fs);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            if (Cfg.Header == null || Cfg.Instrument == null) return false;
            Header = Cfg.Header;
            Instrument = Cfg.Instrument;
            Alarms = Cfg.Alarms;
            Pens = Cfg.Pens;
            Displays = Cfg.Displays;
            Users = Cfg.Users;
            Schedulers = Cfg.Schedulers;
            Scales = Cfg.Scales;
            DataLogs = Cfg.DataLogs;
            Profiles = Cfg.Profiles;
            Segments = Cfg.Segments;
            Batches = Cfg.Batches;
            MarkerDatas = Cfg.MarkerDatas;
            Ctrls = Cfg.Ctrls;
            PRConnections = Cfg.PRConnections;
            PRCommands = Cfg.PRCommands;
            return true;
        }

        /// <summary>
        /// Reads Folder\TagCfg.bin into TagHeader and Tags, and rebuilds the tag lists from the
        /// tags (UpdateTagDictionary).
        /// </summary>
        public static void LoadTag(string Folder)
        {
            TagCfgFile Cfg;
            using (FileStream fs = new FileStream(Folder + "\\TagCfg.bin", FileMode.Open, FileAccess.Read))
                Cfg = (TagCfgFile)new XmlSerializer(typeof(TagCfgFile)).Deserialize(fs);
            TagHeader = Cfg.TagHeader;
            Tags = Cfg.Tags;
            ControlsLib.GlobalFunctions.UpdateTagDictionary();
        }

        public static void SaveCfgFile(string Folder)
        {
            PanelCfgFile Cfg = new PanelCfgFile();
            Cfg.Header = Header;
            Cfg.Instrument = Instrument;
            Cfg.Alarms = Alarms;
            Cfg.Pens = Pens;
            Cfg.Displays = Displays;
            Cfg.Users = Users;
            Cfg.Schedulers = Schedulers;
            Cfg.Scales = Scales;
            Cfg.DataLogs = DataLogs;
            Cfg.Profiles = Profiles;
            Cfg.Segments = Segments;
            Cfg.Batches = Batches;
            Cfg.MarkerDatas = MarkerDatas;
            Cfg.Ctrls = Ctrls;
            Cfg.PRConnections = PRConnections;
            Cfg.PRCommands = PRCommands;
            using (FileStream fs = new FileStream(Folder + "\\PanelCfg.bin", FileMode.Create))
                new XmlSerializer(typeof(PanelCfgFile)).Serialize(fs, Cfg);
        }

        public static void SaveTagFile(string Folder)
        {
            TagCfgFile Cfg = new TagCfgFile();
            Cfg.TagHeader = TagHeader;
            Cfg.Tags = Tags;
            using (FileStream fs = new FileStream(Folder + "\\TagCfg.bin", FileMode.Create))
                new XmlSerializer(typeof(TagCfgFile)).Serialize(fs, Cfg);
        }

        /// <summary>
        /// Formats Value with Dec decimals, dropping decimals while the text is longer than
        /// MaxDigits characters. ERROR_DATA gives the error text the alarm lists show, NULL_DATA
        /// an empty string.
        /// </summary>
        public static string ValueToString(double Value, int Dec, int MaxDigits)
        {
            if (Value == ERROR_DATA) return IsPR20 ? "Error" : "Comm. Error";
            if (Value == NULL_DATA) return "";
            string Str = Value.ToString("F" + Dec.ToString());
            while (Str.Length > MaxDigits && Dec > 0)
            {
                Dec--;
                Str = Value.ToString("F" + Dec.ToString());
            }
            return Str;
        }

        /// <summary>
        /// The ControlsLib.GlobalFunctions.TagTypes name for TagData.m_Type: 1 is digital, 11 a
        /// string (the type ControlsLib reads through ValueString), anything else analog.
        /// </summary>
        public static string GetTagType(byte Type)
        {
            if (Type == 1) return "Digital";
            if (Type == 11) return "String";
            return "Analog";
        }

        /// <summary>
        /// The languages are the names of the .txt files in the Language folder beside the program.
        /// </summary>
        public static List<string> GetLanguages()
        {
            List<string> Langs = new List<string>();
            string Dir = Application.StartupPath + "\\Language";
            if (Directory.Exists(Dir))
                foreach (string f in Directory.GetFiles(Dir, "*.txt"))
                    Langs.Add(Path.GetFileNameWithoutExtension(f));
            return Langs;
        }

        /// <summary>
        /// Key is the full key name, e.g. "HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\StartUp". Default is
        /// returned when the key or the value does not exist.
        /// </summary>
        public static int GetRegistryValue(string Key, string Name, int Default)
        {
            object Val = Registry.GetValue(Key, Name, Default);
            if (Val == null) return Default;
            return Convert.ToInt32(Val);
        }

        public static DialogResult ShowMsg(string Msg, string Title, MessageBoxButtons MsgBtn)
        {
            return MessageBox.Show(Msg, Title, MsgBtn);
        }

        /// <summary>
        /// Appends a user to Users and returns it; DeleteNewUser takes it off again.
        /// </summary>
        public static SecurityData NewUser()
        {
            SecurityData User = new SecurityData();
            if (Users == null) Users = new SecurityData[0];
            Array.Resize(ref Users, Users.Length + 1);
            Users[Users.Length - 1] = User;
            return User;
        }

        public static void DeleteNewUser()
        {
            Array.Resize(ref Users, Users.Length - 1);
        }

        public static void RemoveUser(ref SecurityData[] UserList, int Idx)
        {
            List<SecurityData> Lst = new List<SecurityData>(UserList);
            Lst.RemoveAt(Idx);
            UserList = Lst.ToArray();
        }
    }

    /// <summary>
    /// The content of PanelCfg.bin, written and read with XmlSerializer.
    /// </summary>
    public class PanelCfgFile
    {
        public CfgHeader Header;
        public TInstrumentCfg Instrument;
        public AlarmData[] Alarms;
        public PenData[] Pens;
        public DispData[] Displays;
        public SecurityData[] Users;
        public ScheduleData[] Schedulers;
        public TScaleTable[] Scales;
        public DataLogData[] DataLogs;
        public ProfileCfg[] Profiles;
        public SegmentData[] Segments;
        public BatchCfgData[] Batches;
        public MarkerData[] MarkerDatas;
        public CtrlData[] Ctrls;
        public PRConnectionData[] PRConnections;
        public PRCommandData[] PRCommands;
    }

    /// <summary>
    /// The content of TagCfg.bin, written and read with XmlSerializer.
    /// </summary>
    public class TagCfgFile
    {
        public TagCfgHeader TagHeader;
        public TagData[] Tags;
    }
}
