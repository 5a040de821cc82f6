using System;

namespace PR20_Lib
{
    /// <summary>
    /// DispData.m_Mode values; the same numbers as PR20_Global.MD_DISABLE..MD_ALL.
    /// </summary>
    public enum PageListMode { NoDisplay = 0, TrendOnly = 1, BarAV = 2, DigitalOnly = 3, TrendAV_Bar = 4, AllDigital = 6 }
    /// <summary>
    /// Title-bar status codes (StatusID.MT_*): the realtime page, alarm, history, custom page.
    /// </summary>
    public enum PanelFuncMode { LOCKED = 0, ALARM = 1, HSTR = 3, HOME = 21 }
    /// <summary>
    /// TInstrumentCfg.m_Security: an index into Cfg_Base.SecurityTable ("Normal", "CFR-21").
    /// </summary>
    public enum Login_Mode { Normal = 0, FDA = 1 }
    /// <summary>
    /// TagData.m_ChType values (Cfg_Base.MathTypes for the math channels).
    /// </summary>
    public enum TagChannelTypes { Disable = 0, Math = 1, Counter = 2, Totalizer = 3, Input = 1, DInput = 1 }
    public enum TagTypes { Tag = 0, Digital = 1 }
    /// <summary>
    /// Index into PR_Control.DataByteTable (2, 4 or 8 bytes).
    /// </summary>
    public enum TagDataTypes { Unknown = 0, Float = 1, Double = 2 }
    /// <summary>
    /// Index into Cfg_Base.TriggerTable.
    /// </summary>
    public enum TagTriggerTypes { Disable = 0, Period = 1, Change = 2 }
    /// <summary>
    /// Index into Cfg_Base.MethodTable.
    /// </summary>
    public enum TagRecordingMethodsTypes { Momentary = 0, Average, Minimum, Maximum }
    /// <summary>
    /// Index into PR_Control.SpeedTable and Cfg_Base.SpeedTable (1 s per dot).
    /// </summary>
    public enum TagRecordingSpeedTypes { Fast = 0, Normal = 1 }
    /// <summary>
    /// Index into Cfg_Base.ScaleTypeTable.
    /// </summary>
    public enum TagScaleTypes { Disable = 0, ScaleValue = 1, MathChannel = 2 }
    /// <summary>
    /// Index into Cfg_Base.DirectTable.
    /// </summary>
    public enum TrendDirectionTypes { LeftToRight = 0, TopToBottom = 1 }
    /// <summary>
    /// Index into Cfg_Base.BackColorTable, which has two entries.
    /// </summary>
    public enum BackgroundColorType { Gray = 0, White = 1 }
    /// <summary>
    /// Index into Cfg_Base.DateStyleTable.
    /// </summary>
    public enum DateStyleTypes { YearMonthDay = 0, DayMonthYear = 1 }
    /// <summary>
    /// Index into the language list; English comes first.
    /// </summary>
    public enum LanguageTypes { English = 0 }
    public enum SecurityTypes { Disable = 0, Enable = 1 }
    public enum BatchTypes { Disable = 0, Enable = 1 }
    /// <summary>
    /// TInstrumentCfg.m_Logout: minutes of idleness before logout, 0 keeps the user logged in.
    /// </summary>
    public enum LogoutTypes { ViewSecurityLevels = 0 }
    /// <summary>
    /// Index into Cfg_Base.IPTable: 0 is DHCP, 1 a fixed address.
    /// </summary>
    public enum IPTypes { Auto = 0, Manual = 1 }
    /// <summary>
    /// Index into Cfg_Base.ComTable; the port is idle until a protocol is chosen.
    /// </summary>
    public enum ComTypes { Disable = 0 }
    /// <summary>
    /// Index into Cfg_Base.FormatTable.
    /// </summary>
    public enum ComDataFormatTypes { MODBUSRTU = 0 }
    /// <summary>
    /// Index into Cfg_Base.BaudRateTable.
    /// </summary>
    public enum ComBaudRateTypes { BaudRate9600 = 0 }
    /// <summary>
    /// Index into Cfg_Base.SMSFormats.
    /// </summary>
    public enum SmsFormatTypes { Old = 0, Ascii = 1 }
    /// <summary>
    /// An alarm's primary m_Job (PR20_Global.JB_NONE..JB_LOGEVNT).
    /// </summary>
    public enum JobTypes { None = 0, LogAlarm = 1, LogAckAlarm = 2, LogEvent = 3 }
    /// <summary>
    /// Model codes as DataStore.GlobalFunctions.m_Model holds them (PR20_Global.GetModelData).
    /// </summary>
    public enum Model { PR6000 = 6, PR4000 = 48 }
    /// <summary>
    /// AlarmData.EventStatus at power-up.
    /// </summary>
    public enum AlarmStatus { inactive = 0 }
    /// <summary>
    /// Indexes of system tags in GlobalFunctions.Tags: LOGOUT is the current-user tag, empty while
    /// nobody is logged in (IdleCtrl reads Tags[1] the same way).
    /// </summary>
    public enum SystemTags { LOGOUT = 1 }
    /// <summary>
    /// TagData.m_ChType of an analog output: a voltage output (0..5 V, 1..5 V, 0..10 V); any other
    /// value is a current output.
    /// </summary>
    public static class AI_ChType
    {
        public const byte CH_TYPE_AO_V = 0;
    }
}
