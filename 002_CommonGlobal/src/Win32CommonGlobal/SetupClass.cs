/*
 * Holds setup settings as static fields and offers helpers that create folders, show setup
 * messages and read INI files through the Win32 profile API. When languageName is set, titles and
 * message texts come from the INI file at languagePath through IniFileControl.ContentReader;
 * otherwise fixed English strings are used. CreateFolder builds its localized error by splitting
 * the INI text on "^" with CCommonGlobal.CutSubString into the shared subStringList, then passes
 * it to SetupShowMessage. Because all state is static, these fields must be filled before the
 * helpers run, and every caller shares the same values.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;//DLL IMPORT

namespace Win32CommonGlobal
{
    public static class  SetupClass
    {
        public static IntPtr hWnd = (IntPtr)0;
        public static IntPtr hUnInstall = (IntPtr)0;

        public static string  defaultSourcePath = "";
        public static string logoPath = "";
        public static string productFile = "";
        public static string setupPath = "";
        public static string localFile = "";
        public static string iniBCFile = "";
        public static string ParentIndex = "";
        public static string languagePath = "";
        public static string shortCutFolder = "";
        public static string clientPath = "";
        public static string displaySoftwareName = "";
        public static string clientPathName = "";
        public static string languageName = "";
        public static string customizationFlag = "";
        public static string setupSoftware = "";
        public static string fullCompany = "";
        public static string shortCompany = "";
        public static string version = "";
        public static string getDefaultPath = "";
        public static string copyFolderName = "";
        public static string determinePath = "";
        public static string currentProductName = "";

        public static int showFinishDialog = 0;
        public static int flag = 0;
        public static bool showCheckMessage = true;
        public static bool showPrepareForm = false;
        
        public static int MAX_SUB_PARAM = 30;
        /// <summary>
        /// Shared scratch buffer for CutSubString, overwritten by each call. CutSubString clears
        /// CCommonGlobal.MAX_SUB_PARAM slots, so this array must be at least that long.
        /// </summary>
        public static string[] subStringList = new string[MAX_SUB_PARAM];

        /// <summary>
        /// Tries up to CreateCount times and stops as soon as the folder exists. It returns false
        /// only after the final attempt fails and the error has been shown. With a CreateCount of
        /// zero or less the loop never runs and the result is true. Exceptions from
        /// Directory.CreateDirectory are not caught here and reach the caller.
        /// </summary>
        public static bool CreateFolder(string checkPath, int CreateCount)
        {
            string message = "";
            for (int checkOpen = 0; checkOpen < CreateCount; checkOpen++)
            {
                if (Directory.Exists(checkPath))
                    break;
                else
                {
                    Directory.CreateDirectory(checkPath);
                    if (Directory.Exists(checkPath))
                        break;
                    else
                    {
                        if (checkOpen == CreateCount - 1)
                        {
                            if (languageName != "")
                            {
                                message = IniFileControl.ContentReader("S_FormMessageCanNot...", "String", "", languagePath);
                                // The INI text holds a "^" where the path goes. A text such as
                                // "Cannot create ^ folder" splits into two pieces, and the path is
                                // placed between them.
                                CommonGlobal.CCommonGlobal.CutSubString(message, "^", ref subStringList);
                                message = (subStringList[0] + checkPath + subStringList[1]);
                                SetupShowMessage(message, 16);
                            }
                            else//English
                                MessageBox.Show("Can not create " + checkPath + " directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Type 16 shows an error title with the hand icon. Type 36 shows an information title with
        /// Yes and No buttons, and type 64 shows an information title with OK. Any other value
        /// keeps the defaults: an empty title, the exclamation icon and OK.
        /// </summary>
        public static DialogResult SetupShowMessage(string myMessageContent, int myMessageType)
        {
            string showTitle = "";
            MessageBoxIcon showIcon = MessageBoxIcon.Exclamation;
            MessageBoxButtons showButtons = MessageBoxButtons.OK;

            switch (myMessageType)
            {
                case 16:
                    {
                        if (languageName != "")
                            showTitle = IniFileControl.ContentReader("S_FormMessageError", "String", "", languagePath);
                        else
                            showTitle = "Error";
                        showIcon = MessageBoxIcon.Hand;
                        break;
                    }
                case 36:
                    {
                        if (languageName != "")
                            showTitle = IniFileControl.ContentReader("S_FormMessageInformation", "String", "", languagePath);
                        else
                            showTitle = "Information";
                        showIcon = MessageBoxIcon.Exclamation;
                        showButtons = MessageBoxButtons.YesNo;
                        break;
                    }
                case 64:
                    {
                        if (languageName != "")
                            showTitle = IniFileControl.ContentReader("S_FormMessageInformation", "String", "", languagePath);
                        else
                            showTitle = "Information";
                        showIcon = MessageBoxIcon.Exclamation;
                        break;
                    }
            }
            return MessageBox.Show(myMessageContent, showTitle, showButtons, showIcon, MessageBoxDefaultButton.Button1);
        }

    }

    public static class IniFileControl
    {
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileString(

            string lpAppName,   // points to section name 
            string lpKeyName,   // points to key name
            string lpDefault,   // points to default string
            System.Text.StringBuilder lpReturnedString,	// points to destination buffer
            int nSize,          // size of destination buffer
            string lpFileName   // points to initialization filename
            );

        /// <summary>
        /// Public, so callers write keys directly. Values written here are what ContentReader and
        /// CalculateIniList later read back.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern long WritePrivateProfileString(
            string mpAppName,
            string mpKeyName,
            string mpDefault,
            string mpFileName
            );

        /// <summary>
        /// Reads into a 255-character buffer, so longer values come back cut short. A missing key
        /// yields DefaultValue, and a null FilePath returns "" without touching the file.
        /// </summary>
        public static string ContentReader(string Section, string Selectkey, string DefaultValue, string FilePath)
        {
            string content = "";
            System.Text.StringBuilder sbText = new StringBuilder(255);
            if (FilePath != null)
            {
                // The length the API returns is ignored, and the buffer text is the result.
                GetPrivateProfileString(Section, Selectkey, DefaultValue, sbText, 255, FilePath);
                content = sbText.ToString();
                sbText = null;
            }

            return content;
        }

        /// <summary>
        /// Counts consecutive numbered keys in a section, starting at StartIndex. With keys 1, 2
        /// and 3 present and StartIndex 1, the result is 3. Counting stops at the first missing or
        /// empty key, so entries after a gap are not counted.
        /// </summary>
        public static int CalculateIniList(string sectionName, string iniFilePath, int StartIndex)
        {
            string listStr;
            int startLine = StartIndex;
            int userCount = 0;

            do
            {
                listStr = ContentReader(sectionName, startLine.ToString(), "", iniFilePath);
                if (listStr != "")
                {
                    startLine++;
                    userCount++;
                }

            } while (listStr != "");

            return userCount;
        }
    }
}
