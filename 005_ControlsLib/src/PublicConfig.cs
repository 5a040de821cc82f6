namespace MoveFlashElementLib
{
    /// <summary>
    /// Modes of MultiBarBox.SetBounds. REC_BAR_MULTIMODE and REC_BAR_TREND are the page modes
    /// PR20_Lib passes (PageListMode.BarAV = 2, TrendAV_Bar = 4); the directions are the
    /// display's m_direction (0 horizontal, 1 vertical). UI_MoveCAN is the m_UI value of the
    /// small-screen UI that SetTextDlg also tests for (20).
    /// </summary>
    public static class PublicConfig
    {
        public const int REC_BAR_HORIZENTAL = 0;
        public const int REC_BAR_VERTICAL = 1;
        public const int REC_BAR_MULTIMODE = 2;
        public const int REC_BAR_TREND = 4;
        public const int UI_MoveCAN = 20;
    }
}
