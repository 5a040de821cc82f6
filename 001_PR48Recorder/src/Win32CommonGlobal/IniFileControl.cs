/*
 * Reads single values from INI-format files through the Win32 private-profile API, and counts how
 * many consecutive numbered keys a section holds. CalculateIniList builds on ContentReader: it
 * reads the keys StartIndex, StartIndex+1 and so on until one comes back empty.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Win32CommonGlobal
{
	public static class IniFileControl
	{
		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)]		//取得INI檔key值
		private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, 
			string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode, SetLastError = true)]			//寫入INI檔
		public static extern long WritePrivateProfileString(string mpAppName, string mpKeyName, string mpDefault, string mpFileName);

		/**********************************************************************
   		 * 目的	：	讀取 INI 格式檔案指定區段中特定關鍵字內容
		 * 參數	：	Section		=>	讀取之區段名稱 
		 *		：	Selectkey	=>	讀取之關鍵字名稱
		 * 傳回值：		INI 檔案中指定區段、特定關鍵字對應之字串
		 * 例外處理 ：	無
		**********************************************************************/
		public static string ContentReader(string Section, string Selectkey, string DefaultValue, string FilePath)
		{
			string result = "";
			// The 255-character buffer is also the size passed to GetPrivateProfileString, so
			// longer values come back cut to fit it.
			StringBuilder outputSection = new StringBuilder(255);

			// A null path skips the lookup and yields an empty string, not DefaultValue.
			if (FilePath != null)
			{
				GetPrivateProfileString(Section, Selectkey, DefaultValue, outputSection, 255, FilePath);

				result = outputSection.ToString();
				outputSection = null;
			}
			return result;
		}//end of function

		public static int CalculateIniList(string sectionName, string iniFilePath, int StartIndex)
		{
			string tmpWriteHead;				//移動DIAGNOSTIC SETTING位置用的暫存字串index

			int i = StartIndex;
			int counter = 0;

			// Example: with keys 1, 2 and 3 filled and StartIndex 1, the loop reads 1, 2, 3 and
			// then an empty 4, and returns 3. A key that exists with an empty value ends the count
			// like a missing one.
			do
			{
				tmpWriteHead = IniFileControl.ContentReader(sectionName, i.ToString(), "", iniFilePath);
                
                if( tmpWriteHead != "")
				{
					i++;
					counter++;
				}
			}while(tmpWriteHead != "");

			return counter;
		}
	}
}
