using System;
using System.IO;
using DataStore;
using Xunit;

namespace Tests
{
    public class DataStoreConfigTests
    {
        /// <summary>
        /// A new GUID folder per call keeps the files of separate runs apart.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dscfg" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Fills every table the two saves write, with non-default values, so a field lost on the
        /// way shows as a mismatch.
        /// </summary>
        static void BuildConfig()
        {
            GlobalFunctions.Header = new CfgHeader();
            GlobalFunctions.Header.Version = 170;
            GlobalFunctions.Header.AlarmDataCnt = 2;
            GlobalFunctions.Instrument = new TInstrumentCfg();
            GlobalFunctions.Instrument.m_Name = "Boiler";
            GlobalFunctions.Instrument.m_Ver = 170;
            // An element past the first shows that the whole fixed array is carried.
            GlobalFunctions.Instrument.m_SecurityLevels[11] = 4;
            GlobalFunctions.Instrument.m_SMTPPort = 25;
            GlobalFunctions.TagHeader = new TagCfgHeader();
            GlobalFunctions.TagHeader.UserTagCnt = 1;
            GlobalFunctions.Tags = new TagData[] { new TagData(), new TagData() };
            GlobalFunctions.Tags[0].m_Name = "AI1";
            GlobalFunctions.Tags[1].m_Name = "Math1";
            GlobalFunctions.Tags[1].m_MathExpr = "AI1*2";
            GlobalFunctions.Tags[1].m_Period = 3600;
            GlobalFunctions.Alarms = new AlarmData[] { new AlarmData(), new AlarmData() };
            GlobalFunctions.Alarms[0].m_Tag = 0;
            GlobalFunctions.Alarms[0].m_SetpointValue = 80.5;
            GlobalFunctions.Alarms[1].m_Tag = -1;
            GlobalFunctions.Alarms[1].m_Job1Parm1 = 3;
            GlobalFunctions.Pens = new PenData[] { new PenData() };
            GlobalFunctions.Pens[0].m_Source = 2;
            GlobalFunctions.Pens[0].m_RangeHi = 250;
            GlobalFunctions.Displays = new DispData[] { new DispData() };
            GlobalFunctions.Displays[0].m_Mode = 4;
            GlobalFunctions.Displays[0].m_StatusBar1[9] = 7;
            // Users is cleared so that NewUser's entry is the one read back as Users[0].
            GlobalFunctions.Users = null;
            GlobalFunctions.NewUser().m_User = "Administrator";
            GlobalFunctions.Users[0].m_SecurityLevel = 9;
            // DataLogData must be a value type: the element is written without new.
            GlobalFunctions.DataLogs = new DataLogData[1];
            GlobalFunctions.DataLogs[0].m_Tolerance = 0.25;
            // An empty table must load back empty.
            GlobalFunctions.Profiles = new ProfileCfg[0];
            GlobalFunctions.Segments = new SegmentData[] { new SegmentData() };
            // This and Alarms[1].m_Tag check that -1 survives the round trip.
            GlobalFunctions.Segments[0].m_Profile = -1;
        }

        [Fact]
        public void SavedConfigurationLoadsBack()
        {
            string dir = NewFolder();
            BuildConfig();
            // Writes PanelCfg.bin and TagCfg.bin. LoadPanelCfg reads the first and LoadTag the
            // second.
            GlobalFunctions.SaveCfgFile(dir);
            GlobalFunctions.SaveTagFile(dir);
            // The tables are cleared so each assert can only pass from what the loads read.
            GlobalFunctions.Header = null; GlobalFunctions.Instrument = null; GlobalFunctions.TagHeader = null;
            GlobalFunctions.Tags = null; GlobalFunctions.Alarms = null; GlobalFunctions.Pens = null;
            GlobalFunctions.Displays = null; GlobalFunctions.Users = null; GlobalFunctions.DataLogs = null;
            GlobalFunctions.Segments = null;

            Assert.True(GlobalFunctions.LoadPanelCfg(dir));
            GlobalFunctions.LoadTag(dir);

            Assert.Equal(170, GlobalFunctions.Header.Version);
            Assert.Equal("Boiler", GlobalFunctions.Instrument.m_Name);
            Assert.Equal(4, GlobalFunctions.Instrument.m_SecurityLevels[11]);
            Assert.Equal(25, GlobalFunctions.Instrument.m_SMTPPort);
            Assert.Equal(1, GlobalFunctions.TagHeader.UserTagCnt);
            Assert.Equal("AI1*2", GlobalFunctions.Tags[1].m_MathExpr);
            Assert.Equal(3600, GlobalFunctions.Tags[1].m_Period);
            // LoadTag also rebuilds both name lists, indexed like Tags.
            Assert.Equal(1, GlobalFunctions.TagDictionary.IndexOf("Math1"));
            Assert.Equal(1, GlobalFunctions.TagAliasLst.IndexOf("Math1"));
            Assert.Equal(80.5, GlobalFunctions.Alarms[0].m_SetpointValue);
            Assert.Equal(-1, GlobalFunctions.Alarms[1].m_Tag);
            Assert.Equal(3, GlobalFunctions.Alarms[1].m_Job1Parm1);
            Assert.Equal(2, GlobalFunctions.Pens[0].m_Source);
            Assert.Equal(250, GlobalFunctions.Pens[0].m_RangeHi);
            Assert.Equal(7, GlobalFunctions.Displays[0].m_StatusBar1[9]);
            Assert.Equal("Administrator", GlobalFunctions.Users[0].m_User);
            Assert.Equal(9, GlobalFunctions.Users[0].m_SecurityLevel);
            Assert.Equal(0.25, GlobalFunctions.DataLogs[0].m_Tolerance);
            Assert.Empty(GlobalFunctions.Profiles);
            Assert.Equal(-1, GlobalFunctions.Segments[0].m_Profile);
        }

        [Fact]
        public void LoadPanelCfgRefusesMissingOrForeignFile()
        {
            string dir = NewFolder();
            BuildConfig();
            // References are kept so Assert.Same can prove a refused load replaces nothing.
            TInstrumentCfg instrument = GlobalFunctions.Instrument;
            AlarmData[] alarms = GlobalFunctions.Alarms;

            // An empty folder has no PanelCfg.bin, so the load is refused.
            Assert.False(GlobalFunctions.LoadPanelCfg(dir));
            File.WriteAllText(Path.Combine(dir, "PanelCfg.bin"), "not a configuration");
            Assert.False(GlobalFunctions.LoadPanelCfg(dir));
            // A tag file is well-formed but is not a panel configuration.
            GlobalFunctions.SaveTagFile(dir);
            File.Copy(Path.Combine(dir, "TagCfg.bin"), Path.Combine(dir, "PanelCfg.bin"), true);
            Assert.False(GlobalFunctions.LoadPanelCfg(dir));

            Assert.Same(instrument, GlobalFunctions.Instrument);
            Assert.Same(alarms, GlobalFunctions.Alarms);
        }

        [Fact]
        public void ValueToStringFormatsDecimalsAndSentinels()
        {
            // The third argument caps the length. At 3 decimals, 12345.678 needs 9 characters, and
            // a cap of 7 leaves one decimal: 12345.7.
            Assert.Equal("3.14", GlobalFunctions.ValueToString(3.14159, 2, 9));
            Assert.Equal("12345.7", GlobalFunctions.ValueToString(12345.678, 3, 7));
            Assert.Equal("", GlobalFunctions.ValueToString(GlobalFunctions.NULL_DATA, 2, 9));
            // The error text depends on the static IsPR20, which is reset at the end because other
            // tests share it.
            GlobalFunctions.IsPR20 = false;
            Assert.Equal("Comm. Error", GlobalFunctions.ValueToString(GlobalFunctions.ERROR_DATA, 2, 9));
            GlobalFunctions.IsPR20 = true;
            Assert.Equal("Error", GlobalFunctions.ValueToString(GlobalFunctions.ERROR_DATA, 2, 9));
            GlobalFunctions.IsPR20 = false;
        }
    }
}
