using System;

namespace PR20_Lib
{
	/// <summary>
	/// The entry kinds the pages create entries with, by the names each page uses. Every name is
	/// one of the CfgDef.TYPE_* codes, which EditData and ShowAllText switch on.
	/// </summary>
	public partial class CfgData
	{
		public static class CfgEditing
		{
			public const int None = CfgDef.TYPE_NONE;
			public const int MText = CfgDef.TYPE_TEXT;
			public const int LText = CfgDef.TYPE_EXPRESS;
			public const int Number = CfgDef.TYPE_VALUE;
			public const int Fixed = CfgDef.TYPE_STATICTEXT;
			public const int Options = CfgDef.TYPE_SELECT;
			public const int Table = CfgDef.TYPE_TABLE;
			public const int MenuAI = CfgDef.TYPE_AI;
			public const int MenuDI = CfgDef.TYPE_DI;
			public const int MenuMath = CfgDef.TYPE_MATH;
			public const int MenuAO = CfgDef.TYPE_AO;
			public const int MenuDO = CfgDef.TYPE_DO;
			public const int MenuTimer = CfgDef.TYPE_TIMER;
			public const int MenuClock = CfgDef.TYPE_CLOCK;
			public const int MenuMessage = CfgDef.TYPE_MSG;
			public const int MenuDisplay = CfgDef.TYPE_DISP;
			public const int MenuInstrument = CfgDef.TYPE_INSTRU;
			public const int MenuSecurity = CfgDef.TYPE_SECURITY;
			public const int MenuSystemInfo = CfgDef.TYPE_SYSINFOR;
		}
		public static class CfgDataKind
		{
			public const int Tree = CfgDef.TYPE_NONE;
			public const int ListType = CfgDef.TYPE_SELECT;
		}
		public static class DataType
		{
			public const int SUBTITLE = CfgDef.TYPE_NONE;
			public const int String = CfgDef.TYPE_NONE;
			public const int STRING = CfgDef.TYPE_TEXT;
			public const int Text = CfgDef.TYPE_TEXT;
			public const int INTEGER = CfgDef.TYPE_VALUE;
			public const int Value = CfgDef.TYPE_VALUE;
			public const int ITEM = CfgDef.TYPE_SELECT;
			public const int Select = CfgDef.TYPE_SELECT;
			public const int Check = CfgDef.TYPE_SETJOB;
			public const int STATUS = CfgDef.TYPE_SETSTATUS;
			public const int IPAddress = CfgDef.TYPE_IP;
			public const int Phone = CfgDef.TYPE_PHONENUMBER;
			public const int Email = CfgDef.TYPE_WEBADDR;
		}
		public static class CfgDataTypes
		{
			public const int Text = CfgDef.TYPE_TEXT;
			public const int Value = CfgDef.TYPE_STATICTEXT;
			public const int Number = CfgDef.TYPE_VALUE;
			public const int Select = CfgDef.TYPE_SELECT;
			public const int Expression = CfgDef.TYPE_EXPRESS;
		}
		/// <summary>
		/// The CfgType argument of ChangeNotify.
		/// </summary>
		public static class ChangeNotificationCode
		{
			public const int DISPMODE = CfgDef.CFG_DISP;
			public const int SINGLE_PEN = CfgDef.CFG_PEN;
		}
		public static class MessageType
		{
			public const int RtCfgChanged = CfgDef.CFG_INSTRU;
		}
	}
}
