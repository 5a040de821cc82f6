/*
 * Holds installer-wide state in static fields and offers two helpers that use it. CreateFolder
 * makes a directory within a bounded number of attempts. SetupShowMessage shows message boxes with
 * a title, icon and buttons chosen by a numeric type. When languageName is set, both read their
 * text from the language INI file at languagePath through IniFileControl.ContentReader; otherwise
 * they use fixed English strings. CreateFolder reports its final failure through SetupShowMessage,
 * using subStringList as a shared buffer for the pieces of the split localized message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;							//需求 DllImport
using System.IO;												//需求 FileInfo
using System.Management;										//取得Mac address需求

namespace Win32CommonGlobal
{
	public static class SetupClass
	{
		public static IntPtr hWnd = IntPtr.Zero;
		public static string defaultSourcePath = "";							//預設來源檔絕對路徑(安裝檔所在路徑)
		public static string logoPath = "";
		public static string productFile = "";

		public static string setupPath = "";									//使用者安裝功能元件後所寫進CD-Recorder32.dll的路徑

		public static string localFile = "";									//使用者設定安裝程式後，欲輸出結果的檔案絕對路徑

		public static string iniBCFile = "";									//文字檔絕對路徑

		public static string ParentIndex = "";									//某樹狀結構的父代索引值

		public static string languagePath = "";									//語系檔

		public static string shortCutFolder = "";								//Program Folder名稱

		public static string clientPath = "";									//指定做Copy，檔案Copy至何處

		public static string displaySoftwareName = "";							//Control Panel中可刪除的應用程式名稱

		public static string clientPathName = "";								//指定做Copy，檔案Copy至何處

		/// <summary>
		/// Any non-empty value switches CreateFolder and SetupShowMessage to localized text read
		/// from languagePath; the content itself is only compared with the empty string.
		/// </summary>
		public static string languageName = "";									//選擇安裝程序時的語系

		public static string customizationFlag = "";

		public static string setupSoftware = "";								//目標軟體名稱

		public static string fullCompany = "";									//公司全名

		public static string shortCompany = "";									//公司簡稱

		public static string version = "";										//版本名稱

		public static IntPtr hUnInstall;										//UnInstall Data Form Handle

		public static int showFinishDialog = 0;									//Show安裝結束訊息或是不Show(1,0)

		public static string getDefaultPath = "";								//讀取使用者指定刪除檔案通配號處理時的預設路徑

		public static string copyFolderName = "";								//安裝過程中複製檔案時的暫存資料夾名稱

		public static string determinePath = "";								//指定指定作業系統時的安裝根目錄

		public static string currentProductName = "";

		public static int flag = 0;												//是否是主程式

		public static bool showCheckMessage = true;								//初始檢查錯誤時，是否要顯示訊息

		public static bool showPrepareForm = false;

		/// <summary>
		/// The array below is sized once when the class is initialized, so changing MAX_SUB_PARAM
		/// afterwards does not resize subStringList.
		/// </summary>
		public static int MAX_SUB_PARAM = 30;
		/// <summary>
		/// Shared by all callers through the static field; CreateFolder reads its first two entries
		/// right after passing it by ref to CutSubString.
		/// </summary>
		public static string[] subStringList = new string[MAX_SUB_PARAM];

		/*---------------------------------------------------------------
		* CreateFolder:
		* Function:		建立資料夾且assert檢查
		* Input:		
		*				checkPath:		要檢查的資料夾名稱
		*				CreateCount:	最多嘗試建立資料夾的次數
		* Output:
		*				None
		* Return:		True:	成功
		*				False:	失敗
		*--------------------------------------------------------------
		*/
		public static bool CreateFolder(string checkPath, int CreateCount)
		{
			string ErrorMesage = "";

			//check $checkPath path exists?
			int i;
			// Each pass either finds the folder and stops, or creates it and checks again; only a
			// failed check on the last pass returns false. With CreateCount 3 and a folder that
			// never appears, passes 0 and 1 continue and pass 2 reports the error. A CreateCount
			// of 0 or less skips the loop and returns true without creating anything.
			for (i = 0; i < CreateCount; i++)
			{
				if (Directory.Exists(checkPath) == false)
				{
					// Exceptions thrown by CreateDirectory are not caught here and leave the
					// method; the retry only covers a call that returns while the folder is still
					// missing.
					Directory.CreateDirectory(checkPath);

					//After "CreateDirectory", check again
					if (Directory.Exists(checkPath) == false)
					{
						//If the last attempt has failed, the setup process is stopped
						if (i == CreateCount - 1)
						{
							if (SetupClass.languageName != "")
							{
								ErrorMesage = IniFileControl.ContentReader("S_FormMessageCanNot...", "String", "", SetupClass.languagePath);
								// The localized template is passed to CutSubString with "^" as
								// separator, and entries 0 and 1 of subStringList are joined
								// around checkPath to build the message.
								CommonGlobal.CCommonGlobal.CutSubString(ErrorMesage, "^", ref SetupClass.subStringList);
								ErrorMesage = SetupClass.subStringList[0] + checkPath + SetupClass.subStringList[1];
								SetupClass.SetupShowMessage(ErrorMesage, 16);			//顯示此目錄無法建立的訊息
							}
							else
								MessageBox.Show("Can not create " + checkPath + " directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

							//每次均無法建立資料夾時，離開安裝程序
							return false;
						}
						continue;
					}
					else		//如果此資料夾已經存在時則不用在繼續Create Directory的動作，故jump出該for迴圈
					{
						break;
					}
				}
				else		//如果此資料夾已經存在時則不用在繼續Create Directory的動作，故jump出該for迴圈
				{
					break;
				}
			}
			return true;
		}
		/*---------------------------------------------------------------
		*Function Name:			SetupShowMessage() 
		*Function Overview:		決定顯示訊息框的標題及使用圖示(Error、Information)，
		*						及顯示訊息框(除了CopyFile之外，所有訊息框都由此函數顯示，以統一管理)
		*Input Data List:		myMessageContent		要顯示的訊息內容
		*						myMessageType			要顯示的訊息類型
		*Output Data List:		None
		*Return Value:			displayMessageResult:	顯示訊息框的結果
		*Exception Description: None
		*--------------------------------------------------------------
		*/
		public static DialogResult SetupShowMessage(string myMessageContent,int myMessageType)
		{
			string messageTitle = "";				//顯示訊息框的標題
			MessageBoxIcon myMessageIcon = MessageBoxIcon.Warning;					//顯示訊息框的圖示
			MessageBoxButtons displayMessageOption = MessageBoxButtons.OK;			//訊息框中的按鈕顯示的選項
			// Type 16 gives an error icon with OK, 36 a warning icon with Yes and No, and 64 a
			// warning icon with OK. Any other value keeps the defaults above: an empty title, a
			// warning icon and OK.
			switch (myMessageType)
			{
				case 16:
					if (SetupClass.languageName != "")
					{
						messageTitle = IniFileControl.ContentReader("S_FormMessageError", "String", "", SetupClass.languagePath);
					}
					else
					{
						messageTitle = "Error";
					}
					myMessageIcon = MessageBoxIcon.Error;
					break;
				case 36:				//Question-Message is YN
					if (SetupClass.languageName != "")
					{
						messageTitle = IniFileControl.ContentReader("S_FormMessageInformation", "String", "", SetupClass.languagePath);
					}
					else
					{
						messageTitle = "Information";
					}
					myMessageIcon = MessageBoxIcon.Warning;
					displayMessageOption = MessageBoxButtons.YesNo;
					break;
				case 64:
					if (SetupClass.languageName != "")
					{
						messageTitle = IniFileControl.ContentReader("S_FormMessageInformation", "String", "", SetupClass.languagePath);
					}
					else
					{
						messageTitle = "Information";
					}
					myMessageIcon = MessageBoxIcon.Warning;
					break;
			}
			// Callers using type 36 read Yes or No from the returned result; the other types offer
			// only an OK button.
			DialogResult displayMessageResult = MessageBox.Show(myMessageContent, messageTitle, displayMessageOption, myMessageIcon, MessageBoxDefaultButton.Button1);
			return displayMessageResult;
		}
	}
}
