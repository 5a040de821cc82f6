using System;
using System.IO;
using System.Text;
using LanguageTool;
using Xunit;

namespace Tests
{
    public class LanguageToolTests
    {
        // A fresh folder under the temp path, without "Debug" (that would make MyLanguage open C:\WINDOWS\BCFile.ini),
        // holding the given language files, each translating Cancel.
        private static string NewDir(params string[] langFiles)
        {
            string dir = Path.Combine(Path.GetTempPath(), "lt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in langFiles)
                File.WriteAllText(Path.Combine(dir, f), "[Cancel]\r\nString=Qapla\r\n", Encoding.Unicode);
            return dir;
        }

        [Fact]
        public void CreateLanguageWritesEnglishAndKeepsEditedText()
        {
            string dir = NewDir();
            string en = Path.Combine(dir, "English.txt");
            LangFuncs.CreateLanguage(dir, exceptionCallback: null, syncType: 0);
            byte[] bytes = File.ReadAllBytes(en);
            // FF FE is the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
            IniFile ini = new IniFile(en);
            string[] secs = ini.GetAllSections();
            Assert.Equal(new[] { "Readme", "Infor", "SecurityMsg" }, new[] { secs[0], secs[1], secs[2] });
            Assert.Equal(1, ini.ReadInteger("Infor", "Version"));
            Assert.Equal("Cancel", ini.ReadString("Cancel", "String"));
            // A second CreateLanguage must keep this edited translation rather than write the
            // English text back.
            ini.WriteString("Cancel", "String", "Abbrechen");
            ini.UpdateFile();
            LangFuncs.CreateLanguage(dir, exceptionCallback: null, syncType: 0);
            Assert.Equal("Abbrechen", new IniFile(en).ReadString("Cancel", "String"));
        }

        [Fact]
        public void LanguageListPutsDefaultLanguagesFirst()
        {
            LangFuncs.CreateLanguage(NewDir("Aaa.txt", "French.txt"), exceptionCallback: null, syncType: 0);
            // English and French come first, and other files follow, so "Aaa" is last despite
            // sorting first by name.
            Assert.Equal(new[] { "English", "French", "Aaa" }, LangFuncs.GetLanguageList());
        }

        [Fact]
        public void SetLanguageTranslatesAndStripsUnknownKeys()
        {
            LangFuncs.CreateLanguage(NewDir("Klingon.txt"), exceptionCallback: null, syncType: 0);
            string[] list = LangFuncs.GetLanguageList();
            // No language is current until SetLanguage is called.
            Assert.Equal("", LangFuncs.m_LangCtrl.GetCurLang());
            LangFuncs.SetLanguage(index: Array.IndexOf(list, "Klingon"));
            Assert.Equal("Klingon", LangFuncs.m_LangCtrl.GetCurLang());
            Assert.Equal("Qapla", LangFuncs.GetString(Language.String.Cancel));
            // Klingon.txt only translates Cancel, so OK falls back to its English text.
            Assert.Equal("OK", LangFuncs.GetString(Language.String.OK));
            // An unknown key comes back as its name without the "S_" prefix.
            Assert.Equal("NoSuchKey", LangFuncs.GetString("S_NoSuchKey"));
            // Index -1 selects English.
            LangFuncs.SetLanguage(index: -1);
            Assert.Equal("English", LangFuncs.m_LangCtrl.GetCurLang());
        }

        [Fact]
        public void IniFileWritesReopensReadsAndDeletes()
        {
            string path = Path.Combine(NewDir(), "Project.daq");
            IniFile ini = new IniFile(path);
            ini.WriteString("General", "Name", "P1");
            ini.WriteInteger("General", "TimeOut", 5);
            ini.WriteString("Other", "K", "V");
            ini.UpdateFile();
            ini.CloseFile();
            // Sections and keys are written in the order of their first write, with CRLF line
            // ends.
            Assert.Equal("[General]\r\nName=P1\r\nTimeOut=5\r\n[Other]\r\nK=V\r\n", File.ReadAllText(path));

            ini = new IniFile(path);
            Assert.Equal("P1", ini.ReadString("General", "Name"));
            Assert.Equal(5, ini.ReadInteger("General", "TimeOut"));
            // A missing key gives the supplied default.
            Assert.Equal(7, ini.ReadInteger("General", "Missing", 7));
            ini.DeleteString("General", "Name");
            ini.WriteString("Other", "K", "W");
            ini.UpdateFile();

            ini = new IniFile(path);
            Assert.False(ini.IsKeyExists("General", "Name"));
            // A deleted key reads as an empty string.
            Assert.Equal("", ini.ReadString("General", "Name"));
            Assert.Equal("W", ini.ReadString("Other", "K"));
        }
    }
}
