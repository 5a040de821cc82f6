using System;
using System.Collections.Generic;
using System.IO;

namespace LanguageTool
{
    public partial class MyLanguage
    {
        private static String[,] ExtTerms = null;

        private IniFile m_CurINI = null;
        public int m_CurIdx = -1;
        private String m_Path = "";
        private String m_CurLang = "";
        private String m_TmpFile = "";

        private String[] m_ExtList = null;

        public List<String> m_List = new List<String>();
        public int SoftWareVer = 0;

        public List<String> KeyList = new List<String>();
        public List<String> TermList = new List<String>();

        public MyLanguage(String Path, int Ver)
        {
            // Terms is static, so the merged table is shared by every instance and stays in place
            // for the next construction.
            String[,] tmp_str = LangFuncs.MergeStringArray(InitialStringsForINI, PR_Terms);
            Terms = LangFuncs.MergeStringArray(Terms, tmp_str);
            Construct(Path, Ver, Terms, null);
        }

        public MyLanguage(String Path, int Ver, String[,] _Terms, String[] LangLst)
        {
            Construct(Path, Ver, _Terms, LangLst);
        }

        public void Construct(String Path, int Ver, String[,] _Terms, String[] LangLst)
        {
            m_Path = Path;
            m_TmpFile = m_Path + "\\_Language.tmp";

            // Arrays compare by reference, so any other array replaces the shared table. Terms
            // must already be non-null here.
            if (!Terms.Equals(_Terms)) Terms = _Terms;			//設定 Language Strings

            SoftWareVer = Ver;
            m_ExtList = LangLst;

            if (!Directory.Exists(m_Path))						//語言檔目錄
                Directory.CreateDirectory(m_Path);

            //方便Debug用的，在實際機器執行時，以下兩個變數會是False	
            if (m_Path.IndexOf("Debug") >= 0 && Environment.OSVersion.Platform != PlatformID.WinCE)
                AddIniFlag();

            UpdateLanguages();
        }

        private void AddIniFlag()
        {
            IniFile m_ini = new IniFile(@"C:\WINDOWS\BCFile.ini");

            // Missing keys are created with 0, and the file is written only if a key was added.
            Boolean NewUpdateTermsKey = (!m_ini.IsKeyExists("PanelStudio", "Language_UpdateTerms"));
            Boolean NewArrangeTermsKey = (!m_ini.IsKeyExists("PanelStudio", "Language_ArrangeTerms"));

            if (NewUpdateTermsKey)
                m_ini.WriteInteger("PanelStudio", "Language_UpdateTerms", 0);

            if (NewArrangeTermsKey)
                m_ini.WriteInteger("PanelStudio", "Language_ArrangeTerms", 0);

            if (NewUpdateTermsKey || NewArrangeTermsKey)
                m_ini.UpdateFile();

            // Only the value 1 turns a flag on.
            m_DebugUpdate = (m_ini.ReadInteger("PanelStudio", "Language_UpdateTerms", 0) == 1);
            m_ArrangeTerms = (m_ini.ReadInteger("PanelStudio", "Language_ArrangeTerms", 0) == 1);

            m_ini.CloseFile();
        }

        /// <summary>
        /// The finalizer closes the currently selected language file.
        /// </summary>
        ~MyLanguage()
        {
            DeSelectLanguage();
        }

        public void DeSelectLanguage()
        {
            if (m_CurINI != null)
                m_CurINI.CloseFile();
        }

        public void CheckForDuplicate()
        {
            String Origin = "";
            String Comp = "";
            int len = Terms.GetLength(0);

            for (int i = 0; i < len; i++)
            {
                Origin += "[";
                Origin += Terms[i, 0];
                Origin += "]";
            }

            for (int i = 0; i < len; i++)
            {
                Comp = "[";
                Comp += Terms[i, 0];
                Comp += "]";

                int idx = Origin.IndexOf(Comp);

                Origin = Origin.Remove(idx, Comp.Length);
            }
        }

        public void UpdateLanguages()
        {
            DeSelectLanguage();
            String en = m_Path + "\\English.txt";
            // English.txt is created first, so a directory scan finds at least that file.
            if (!File.Exists(en)) SaveLangFile(en);

            if (m_ExtList != null)
            {
                m_List.Clear();
                m_List.AddRange(m_ExtList);
            }
            else
                GetLangList(m_Path, ref m_List);

            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                if (m_List.Count > 0)
                {
                    for (int i = 0; i < m_List.Count; i++)
                    {
                        en = "\\" + m_List[i] + ".txt";
                        // Every listed language goes through SaveLangFile, which only rewrites
                        // when the version rules allow it.
                        SaveLangFile(m_Path + en);

                        if (m_ArrangeTerms)
                            ArrangeTerms(m_Path + en);
                    }
                }
            }
        }

        private void ArrangeTerms(String strFile)
        {
            String TmpFile = strFile + ".new";

            // A fresh file laid out in Terms order is built, each term's String is copied from the
            // existing file into it, and that text replaces the source. Translations are kept, but
            // the order follows Terms.
            SaveLangFile(TmpFile);

            IniFile Src = new IniFile(strFile);
            IniFile Tmp = new IniFile(TmpFile);

            String[,] _Terms = Terms;

            int index = _Terms.GetLength(0);

            String _Str = "";

            for (int Idx = 0; Idx < index; Idx++)
            {
                _Str = Src.ReadString(_Terms[Idx, 0], "String");

                Tmp.WriteString(_Terms[Idx, 0], "String", _Str);
            }

            Src.WriteText(Tmp.GetText());
            Src.UpdateFile();
            Src.CloseFile();

            Tmp.CloseFile();

            // The temporary ".new" file is only needed while copying.
            File.Delete(TmpFile);
        }

        private void DuplicateTerms(String strFile)
        {
            IniFile Src = new IniFile(strFile);

            int index = DupTerms.GetLength(0);
            String _Str = "";

            for (int Idx = 0; Idx < index; Idx++)
            {
                // Column 1 names the section to copy from and column 0 the section that receives
                // the text.
                _Str = Src.ReadString(DupTerms[Idx, 1], "String");
                Src.WriteString(DupTerms[Idx, 0], "String", _Str);
            }

            Src.UpdateFile();
            Src.CloseFile();
        }

        public String GetString(String strTerm)
        {
            // _Index is static and shared by all instances.
            _Index = KeyList.IndexOf(strTerm);
            //IndexOf於找不到strTerm時會回傳-1
            if (_Index < 0)
            {
                // Unknown keys come back as given, without a leading "S_": "S_Save" returns
                // "Save". A key of two characters or fewer is returned unchanged.
                if (strTerm.Length > 2)
                {
                    if (strTerm.Substring(0, 2) == "S_")
                        strTerm = strTerm.Substring(2, strTerm.Length - 2);
                }
                return strTerm;
            }
            else
            {
                return TermList[_Index];
            }
        }

        public String _GetString(String strTerm)
        {
            if (m_CurINI == null)
                return "";

            return m_CurINI.ReadString(strTerm, "String");
        }

        public String[] GetAllKeys()
        {
            if (m_CurINI == null)
                return null;

            return m_CurINI.GetAllSections();
        }

        public String[] GetAllValues()
        {
            if (m_CurINI == null)
                return null;

            return m_CurINI.GetAllValues();
        }

        public void SaveLangFile(String strFile)
        {
            SaveLangFile(strFile, Terms);
        }

        public void SaveLangFile(String strFile, String[,] _Terms)
        {
            IniFile ini = new IniFile(strFile);
            UInt16 OldVerion = (UInt16)ini.ReadInteger("Infor", "Version");
            // The stored version is cut to 16 bits, so 65537 reads as 1. Updating needs a positive
            // SoftWareVer above the stored one: stored 3 with Ver 5 rewrites, while Ver 0 never
            // does.
            bool LangCanUpdate = (SoftWareVer > 0 && OldVerion < SoftWareVer);

            // m_DebugUpdate forces a rewrite. On WinCE only a file with no stored version (0) is
            // filled in.
            if (m_DebugUpdate ||
                (Environment.OSVersion.Platform != PlatformID.WinCE && LangCanUpdate) ||
                (Environment.OSVersion.Platform == PlatformID.WinCE && OldVerion == 0))
            {
                String lastsec = "Readme";
                ini.InsertSection(lastsec, "1", Notes[0], "Infor");
                ini.WriteString(lastsec, "2", Notes[1]);
                // The new version is stored so a later call with the same Ver skips this block.
                ini.WriteInteger("Infor", "Version", SoftWareVer);
                SaveTerms(ini, _Terms);

                ini.UpdateFile();
            }

            ini.CloseFile();
        }

        private void SaveTerms(IniFile iniFile, String[,] terms)
        {
            if (terms == null)
                return;

            String _Section;
            String _Key, _Value;
            String _LastSec = "";

			int SIdx = 0;

			int len  = terms.GetLength(0);

            for (int i = 0; i < len; i++)
            {
                // Terms are walked from the last row to the first; with 3 rows SIdx goes 2, 1, 0.
                // _LastSec is the section inserted just before, so each new section is placed
                // relative to it, starting from "".
                SIdx = len - i - 1;

                _Section = terms[SIdx, 0];
                _Key = "String";
                _Value = terms[SIdx, 1];
				
                String _Hide =terms[SIdx, 2];

                if (!iniFile.IsSecExists(_Section))
                {
                    iniFile.InsertSection(_Section, _Key, _Value, _LastSec);
                    _LastSec = _Section;
                }

                // A String value is only written when the file's value is empty, so an existing
                // translation is kept when the file is regenerated.
                if (iniFile.ReadString(_Section, _Key) == "")
                    iniFile.WriteString(_Section, _Key, _Value);

                _Key = "Hide";
                // Hide is added only when the term defines one and the section has no Hide key
                // yet; an edited Hide value is kept.
                if (_Hide != "" && !iniFile.IsKeyExists(_Section, _Key))
                    iniFile.WriteString(_Section, _Key, _Hide);
            }
        }

        private void CopyTermsFromExtFile(String DstFileName, IniFile Dst_IniFile, String[,] terms)
        {
            if (terms == null)
                return;

            String _FileName = (new FileInfo(DstFileName)).Name;
            _FileName = "D:\\C#\\Translation(1024)\\" + _FileName;

            // Only files of the same name in the external directory are used. Only sections that
            // exist there are copied.
            if (!File.Exists(_FileName)) return;

            IniFile ExtIniFile = new IniFile(_FileName);
            String _Section, _Key, _Value;
            String _LastSec = "";
            String _Hide;
            int SIdx = 0;
            int len = terms.GetLength(0);

            for (int i = 0; i < len; i++)
            {
                SIdx = len - i - 1;

                _Section = terms[SIdx, 0];
                _Key = "String";
                _Value = terms[SIdx, 1];
                _Hide = terms[SIdx, 2];

                if (ExtIniFile.IsSecExists(_Section))
                {
                    _Value = ExtIniFile.ReadString(_Section, _Key);
                    Dst_IniFile.WriteString(_Section, _Key, _Value);
                }
            }
        }

        public void CollectKeyTermList(Boolean LoadFile)
        {
            KeyList.Clear();
            TermList.Clear();
			
            // Keys and values are added in the same order, so TermList[i] is the text for
            // KeyList[i]. GetString relies on this.
            KeyList.AddRange(GetAllKeys());
            TermList.AddRange(GetAllValues());
        }

        public void TestForPR(String[,] terms)
        {
            List<string> PR_DupSec = new List<String>(PR_Dup_Terms);

            String _Str = "";
            String _Tm = "";

            int len = terms.GetLength(0);

            for (int Idx = 0; Idx < len; Idx++)
            {
                _Tm = terms[Idx, 0];

                // Sections listed in PR_Dup_Terms are written with a "PR_" prefix.
                if (PR_DupSec.Contains(_Tm))
                    _Str += "[PR_" + _Tm + "]\r\nString=" + GetString(_Tm) + "\r\n";
                else
                    _Str += "[" + _Tm + "]\r\nString=" + GetString(_Tm) + "\r\n";
            }
        }

        public void SaveTerms(List<String> _Terms)
        {
            // BinaryWriter stores each string with a length prefix, which LoadTerms reads back in
            // the same order.
            using (FileStream fs = new FileStream(m_TmpFile, FileMode.Create))
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                for (int index = 0; index < _Terms.Count; index++)
                    bw.Write(_Terms[index]);

                bw.Close();
            }
        }

        public void LoadTerms(List<String> _Terms)
        {
            using (FileStream fs = new FileStream(m_TmpFile, FileMode.Open))
            using (BinaryReader br = new BinaryReader(fs))
            {
                _Terms.Clear();

                // Reading stops at the end of the stream, so an empty file gives an empty list.
                while (fs.Position < fs.Length)
                    _Terms.Add(br.ReadString());

                br.Close();
            }
        }

        public void SetLanguage(int index)
        {
            SetLanguage(index, false);
        }

        public void SetLanguage(int index, Boolean bforce)
        {
            // Any index outside m_List (negative or not below m_List.Count) falls back to 0, the first language.
            if (index < 0 || !(index < m_List.Count))
                index = 0;

            // Selecting the current language again does nothing unless bforce is set.
            if ((!bforce) && (m_CurIdx == index))
                return;

            // This is computed before m_CurIdx changes, because it is true only on the first
            // selection (-1) when the temporary file exists.
            Boolean IfLoadFile = ((m_CurIdx == -1) && File.Exists(m_TmpFile));
            
            m_CurIdx = index;
            DeSelectLanguage();
            if (m_List.Count == 0) return;
            m_CurLang = m_List[index];
            m_CurINI = new IniFile(m_Path + "\\" + m_CurLang + ".txt");
            m_CurINI.CloseFile();
            CollectKeyTermList(IfLoadFile);
        }

        public String[] GetLangList()
        {
            if (m_ExtList == null)
                GetLangList(m_Path, ref m_List);

            return m_List.ToArray();
        }

        public String GetCurLang()
        {
            // m_CurIdx starts at -1: before a language is selected the name is "".
            return (m_CurIdx < 0) ? "" : m_List[m_CurIdx];
        }

        /// <summary>
        /// Default languages come first in DefaultLanguages order, then every other .txt name in
        /// the order the directory returns them.
        /// </summary>
        private void GetLangList(String SrcDir, ref List<String> LangList)
        {
            if (LangList != null)
                LangList.Clear();

            String _LangName;
            List<String> _OtherLang = new List<String>();
            DirectoryInfo dir = new DirectoryInfo(SrcDir);

            FileInfo[] fi = null;

            fi = dir.GetFiles("*.txt");

            for (int i = 0; i < fi.Length; i++)
            {
                _LangName = Path.GetFileNameWithoutExtension(fi[i].FullName);

                if (DefaultLanguages.Contains(_LangName))
                    LangList.Add(_LangName);
                else
                    _OtherLang.Add(_LangName);
            }

            SortLangList(ref LangList);
            LangList.AddRange(_OtherLang.ToArray());
        }

        private void SortLangList(ref List<String> LangLst)
        {
            List<String> _LangLst = new List<String>(LangLst);
            LangLst.Clear();

            for (int Idx = 0; Idx < DefaultLanguages.Count; Idx++)
            {
                if (_LangLst.Contains(DefaultLanguages[Idx]))
                    LangLst.Add(DefaultLanguages[Idx]);
            }
        }

        public void SaveReadMeFile(String Path, String Product)
        {
            string InfoStr = "";
            InfoStr += "Please follow the steps below for maintaining languages:\r\n";
            InfoStr += "\r\nAbout the language files:\r\n";
            InfoStr += " 1.The language files downloaded from recorder always be with file extention name '.txt' and unicode format.\r\n";
            InfoStr += " 2.It is recommended to use a plain text editor supporting unicode format to modify the recorder language files.\r\n";
            InfoStr += "\r\nHow to create a new language file: \r\n";
            InfoStr += " 1.Assume that you want to create ABC language string file for recorder.\r\n";
            InfoStr += " 2.Please copy from the existing file 'English.txt' to a new file 'ABC.lng'.\r\n";
            InfoStr += " 3.Open the file 'ABC.txt' with a plain text editor.\r\n";
            InfoStr += " 4.Translate all the strings reside on the right side of 'String=' from English into ABC language.\r\n";
            InfoStr += " 5.If there is any string like 'Width=|--~--|' in the next line of the string you are to translate, it means your ABC language string length is limited by the width of '|--~--|'!\r\n";
            InfoStr += " 6.Save all your modifications.\r\n";
            InfoStr += "\r\nHow to update language files of " + Product + ":\r\n";
            InfoStr += " 1.Update your new language files by using the function 'Update Language' of " + Product + ".\r\n";

            // The guide is written as Description.txt in the given directory.
            String file = Path + "\\Description.txt";
            IniFile ini = new IniFile(file);
            ini.WriteText(InfoStr);
            ini.UpdateFile();
        }
    }
}
