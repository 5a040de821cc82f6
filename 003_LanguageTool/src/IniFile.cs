using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LanguageTool
{
    /// <summary>
    /// A Windows INI file ([Section] lines, Key=Value lines) held in memory. The constructor reads
    /// the whole file, the other members work on the text in memory and UpdateFile writes it back
    /// as UTF-16 with a BOM. Section and key names match case-sensitively, so terms such as
    /// "1 Sec" and "1 sec" stay apart. Lines that are not keys are kept as they are.
    /// </summary>
    public class IniFile
    {
        private class Section
        {
            public String Name;
            public List<String> Lines = new List<String>();
        }

        private String m_Path;
        // The first entry holds the lines before the first [Section] and has no name.
        private List<Section> m_Sections = new List<Section>();
        private Dictionary<String, Section> m_Index = new Dictionary<String, Section>();

        public IniFile(String Path)
        {
            m_Path = Path;
            m_Sections.Add(new Section());

            if (File.Exists(m_Path))
                WriteText(File.ReadAllText(m_Path));
        }

        /// <summary>
        /// Nothing is held open: the data stays readable and UpdateFile still writes it.
        /// </summary>
        public void CloseFile()
        {
        }

        /// <summary>
        /// Writes the text to the file. Like WritePrivateProfileString, a file that cannot be
        /// written gives false (under Mono, C:\WINDOWS\BCFile.ini of MyLanguage.AddIniFlag has no
        /// folder).
        /// </summary>
        public bool UpdateFile()
        {
            try
            {
                File.WriteAllText(m_Path, GetText(), Encoding.Unicode);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public String GetText()
        {
            StringBuilder sb = new StringBuilder();

            foreach (Section sec in m_Sections)
            {
                if (sec.Name != null)
                    sb.Append("[" + sec.Name + "]\r\n");
                foreach (String line in sec.Lines)
                    sb.Append(line + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the whole text.
        /// </summary>
        public void WriteText(String Text)
        {
            m_Sections.Clear();
            m_Index.Clear();

            Section sec = new Section();
            m_Sections.Add(sec);

            String[] lines = Text.Replace("\r\n", "\n").Split('\n');
            // The line break ending the last line does not start another line.
            int count = (Text == "" || Text.EndsWith("\n")) ? lines.Length - 1 : lines.Length;

            for (int i = 0; i < count; i++)
            {
                String s = lines[i].Trim();
                if (s.Length > 1 && s.StartsWith("[") && s.EndsWith("]"))
                    sec = AddSection(s.Substring(1, s.Length - 2), m_Sections.Count);
                else
                    sec.Lines.Add(lines[i]);
            }
        }

        public String[] GetAllSections()
        {
            List<String> names = new List<String>();

            foreach (Section sec in m_Sections)
                if (sec.Name != null)
                    names.Add(sec.Name);
            return names.ToArray();
        }

        /// <summary>
        /// The value of each section's first key ("" when it has none), parallel to GetAllSections.
        /// </summary>
        public String[] GetAllValues()
        {
            List<String> values = new List<String>();

            foreach (Section sec in m_Sections)
            {
                if (sec.Name == null)
                    continue;

                String value = "";
                foreach (String line in sec.Lines)
                {
                    if (line.IndexOf('=') > 0)
                    {
                        value = line.Substring(line.IndexOf('=') + 1);
                        break;
                    }
                }
                values.Add(value);
            }
            return values.ToArray();
        }

        public bool IsSecExists(String Sec)
        {
            return m_Index.ContainsKey(Sec);
        }

        public bool IsKeyExists(String Sec, String Key)
        {
            return IsSecExists(Sec) && FindKey(m_Index[Sec], Key) >= 0;
        }

        /// <summary>
        /// Adds Sec with Key=Val just before the section RefSec, or at the end when RefSec is not
        /// in the file (""). If Sec exists, only the key is written.
        /// </summary>
        public void InsertSection(String Sec, String Key, String Val, String RefSec)
        {
            if (!IsSecExists(Sec))
                AddSection(Sec, IsSecExists(RefSec) ? m_Sections.IndexOf(m_Index[RefSec]) : m_Sections.Count);

            WriteString(Sec, Key, Val);
        }

        /// <summary>
        /// "" when the section or key is missing.
        /// </summary>
        public String ReadString(String Sec, String Key)
        {
            if (!IsKeyExists(Sec, Key))
                return "";

            String line = m_Index[Sec].Lines[FindKey(m_Index[Sec], Key)];
            return line.Substring(line.IndexOf('=') + 1);
        }

        public int ReadInteger(String Sec, String Key)
        {
            return ReadInteger(Sec, Key, 0);
        }

        /// <summary>
        /// Default when the key is missing or its value is not a whole number.
        /// </summary>
        public int ReadInteger(String Sec, String Key, int Default)
        {
            int value;
            return Int32.TryParse(ReadString(Sec, Key).Trim(), out value) ? value : Default;
        }

        /// <summary>
        /// Replaces the key's value, or adds the key after the section's last non-blank line; a
        /// missing section is added at the end.
        /// </summary>
        public void WriteString(String Sec, String Key, String Val)
        {
            Section sec = IsSecExists(Sec) ? m_Index[Sec] : AddSection(Sec, m_Sections.Count);
            int idx = FindKey(sec, Key);

            if (idx >= 0)
            {
                sec.Lines[idx] = Key + "=" + Val;
                return;
            }

            idx = sec.Lines.Count;
            while (idx > 0 && sec.Lines[idx - 1].Trim() == "")
                idx--;
            sec.Lines.Insert(idx, Key + "=" + Val);
        }

        public void WriteInteger(String Sec, String Key, int Val)
        {
            WriteString(Sec, Key, Val.ToString());
        }

        public void DeleteString(String Sec, String Key)
        {
            if (IsKeyExists(Sec, Key))
                m_Index[Sec].Lines.RemoveAt(FindKey(m_Index[Sec], Key));
        }

        /// <summary>
        /// The first section of a name is the one read and written.
        /// </summary>
        private Section AddSection(String Name, int Pos)
        {
            Section sec = new Section();
            sec.Name = Name;
            m_Sections.Insert(Pos, sec);

            if (!m_Index.ContainsKey(Name))
                m_Index.Add(Name, sec);
            return sec;
        }

        private int FindKey(Section Sec, String Key)
        {
            for (int i = 0; i < Sec.Lines.Count; i++)
            {
                int eq = Sec.Lines[i].IndexOf('=');
                if (eq > 0 && Sec.Lines[i].Substring(0, eq).Trim() == Key)
                    return i;
            }
            return -1;
        }
    }
}
