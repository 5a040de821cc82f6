namespace ControlsLib
{
    /// <summary>
    /// Title-bar status numbers for TitleBar.ShowStatus (the same numbers as PR20_Lib's
    /// StatusID.MT_DI and MT_DISP).
    /// </summary>
    public class StringDictionary_Caption
    {
        public class Caption
        {
            public const int SYSM_RD_DIGITAL = 8;
            public const int SYSM_RD_DISPLAY = 15;
        }
    }

    /// <summary>
    /// Named by PR20_Lib's using aliases only.
    /// </summary>
    public class StringDictionary_Options
    {
    }

    /// <summary>
    /// Named by PR20_Lib's using aliases only.
    /// </summary>
    public class StringDictionary_Messages
    {
    }
}
