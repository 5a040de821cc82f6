/*
 * Runs idle timers that act once a configured period passes with no reset: one hides the vertical
 * toolbar, one pages the scan view, and one logs out the current user. IdleCtrl reads its period
 * from the instrument config in ApplyCfg and sets a deadline in Reset. CheckIdle is polled and
 * calls CtrlIdle once the deadline has passed. AllIdleCtrl holds one static instance per handled
 * type, and Initial must run before its other methods. Initial also hooks every screen's OnReset,
 * so a reset on any screen restarts all three deadlines.
 */
using System;
using System.Windows.Forms;
using DataStore;
using ControlsLib;
using GlobalFunctions = DataStore.GlobalFunctions;

namespace PR20_Lib
{
    public class IdleCtrl
    {
        public enum IdleTypes
        {
            ToolBar = 0,
            Logout,
            ScanPage,
            ScreenSaver,
        }
        public void Init(IdleTypes IdleType)
        {
            m_Type = IdleType;
            ApplyCfg();
        }
        /// <summary>
        /// m_Idx also acts as the on/off switch, because CheckIdle ignores an index of zero. The
        /// toolbar maps its setting through AutoHideTable, so m_AutoHide 2 gives 20 seconds. The
        /// scan page and logout timers take their setting directly as minutes.
        /// </summary>
        public void ApplyCfg()
        {
            Tag = GlobalFunctions.Instrument;
            switch (m_Type)
            {
                case IdleTypes.ToolBar:
                    m_Idx = Tag.m_AutoHide;
                    // A value of m_AutoHide outside 0 to 4 throws IndexOutOfRangeException here.
                    m_Period = (long)TimeSpan.TicksPerSecond * AutoHideTable[m_Idx];
                    break;
                case IdleTypes.ScanPage:
                    m_Idx = Tag.m_ScanPage;
                    m_Period = (long)TimeSpan.TicksPerMinute *  m_Idx;
                    break;
                case IdleTypes.Logout:
                    m_Idx = Tag.m_Logout;
                    m_Period = (long)TimeSpan.TicksPerMinute * m_Idx;
                    m_CurUser = GlobalFunctions.Tags[GlobalFunctions.TagDictionary.IndexOf("CurrentUser")];
                    break ;
            }
            Reset();
        }
        public void Reset()
        {
            // Besides setting a new deadline, this shows the toolbar again for the ToolBar timer
            // and restarts the page sequence for the ScanPage timer.
            m_DestTime = DateTime.Now.Ticks + m_Period;
            switch (m_Type)
            {
                case IdleTypes.ToolBar:
                    SystemUICtrl.ShowVertBar(true);
                    break;
                case IdleTypes.ScanPage:
                    VertBar.ResetScanPage();
                    break;
            }
        }
        public void CheckIdle()
        {
            if (m_Pause || m_Idx == 0) return;
            // Only the Logout branch moves the deadline after firing. Once expired, the ToolBar
            // and ScanPage timers call CtrlIdle on every poll until something calls Reset.
            if (DateTime.Now.Ticks >= m_DestTime)
                CtrlIdle();
        }
        private void CtrlIdle()
        {
            switch (m_Type)
            {
                case IdleTypes.ToolBar:
                    if (PR_Control.m_TitleBar.m_CurIdx == 0)
                    {
                        if (VertBar.Visible)
                            SystemUICtrl.ShowVertBar(false);
                    }
                    break;
                case IdleTypes.ScanPage:
                    // ScanIntvl counts polls after expiry and wraps at m_ScanRate + 5. With
                    // m_ScanRate 3, a page change is attempted on every 8th poll.
                    if (ScanIntvl == 0)
                    {
                        // The page changes only on title bar pages 0 or 21 while LCDStatus is
                        // nonzero. The poll counter still advances when it does not.
                        if ((PR_Control.m_TitleBar.m_CurIdx == 0 ||
                             PR_Control.m_TitleBar.m_CurIdx == 21) &&
                            GlobalFunctions.LCDStatus != 0 )
                        VertBar.ScanPage();
                    }
                    ScanIntvl++;
                    if (ScanIntvl >= Tag.m_ScanRate + 5)
                        ScanIntvl = 0;
                    break;
                case IdleTypes.Logout:
                    // Nothing happens and nothing resets while no user is logged in. The dialogs
                    // close from the top of the modal stack down, using the count taken before the
                    // loop, with either dialog base type accepted.
                    if (m_CurUser.ValueString != "")
                    {
                        int Cnt = GlobalFunctions.ModalDlgs.Count;
                        for (int i = 0; i < Cnt; i++)
                        {
                            DlgBase pBase = GlobalFunctions.ModalDlgs[Cnt - i - 1] as DlgBase;
                            DataStore.DlgBase pBase2 = GlobalFunctions.ModalDlgs[Cnt - i - 1] as DataStore.DlgBase;
                            if (pBase != null) pBase.LeaveDlg();
                            else if (pBase2 != null) pBase2.LeaveDlg();
                        }
                        WinMsgAPI.PostMouseDown(PR_Control.m_TitleBar);
                        Reset();
                    }

                    break;
            }

        }
        /// <summary>
        /// Tags[1] is read as the current user name. The method logs out any user, then keeps
        /// calling Login for as long as that tag stays empty.
        /// </summary>
        public static void Logout()
        {
            if (GlobalFunctions.Tags[1].ValueString != "")
                HorzBar.FuncCall("Logout");
            while (GlobalFunctions.Tags[1].ValueString == "")
                HorzBar.FuncCall("Login");
        }
        public void Pause()
        {
            m_Pause = true;
        }
        public void Resume()
        {
            m_Pause = false;
        }

        /// <summary>
        /// Seconds for each toolbar auto-hide setting. Entry 0 pairs with m_Idx 0, which disables
        /// the timer.
        /// </summary>
        private int[] AutoHideTable = new int[] { 0, 10, 20, 30, 60 };
        private int ScanIntvl = 0;
        private TagData m_CurUser = null;
        private IdleTypes m_Type = IdleTypes.ToolBar ;
        private long m_Period = 0;
        private long m_DestTime = 0;
        private int m_Idx = 0;
        private TInstrumentCfg Tag = null;
        private bool m_Pause = false; 
    }

    public class AllIdleCtrl
    {
        public static void Initial()
        {
            ToolBar_Idle = new IdleCtrl();
            ScanPage_Idle = new IdleCtrl();
            Logout_Idle = new IdleCtrl();
            ToolBar_Idle.Init ( IdleCtrl.IdleTypes.ToolBar);
            ScanPage_Idle.Init (IdleCtrl.IdleTypes.ScanPage);
            Logout_Idle.Init(IdleCtrl.IdleTypes.Logout);
            // The handler is attached once per screen, so any screen's reset calls Reset on all
            // three timers.
            for (int i = 0; i < PR_Control.ScreenFmList.Count; i++)
                PR_Control.ScreenFmList[i].OnReset += new ControlsLib.ScreenFm.ResetDelegate(AllIdleCtrl_OnReset);
        }

        static void AllIdleCtrl_OnReset()
        {
            Reset();
        }
        public static void Apply()
        {
            ToolBar_Idle.ApplyCfg();
            ScanPage_Idle.ApplyCfg();
            Logout_Idle.ApplyCfg();
        }
        public static void Logout()
        {
            IdleCtrl.Logout();
            // The timer restarts after an explicit logout, so the new session gets a full idle
            // period.
            Logout_Idle.Reset();
        }
        public static void CheckIdle()
        {
            ToolBar_Idle.CheckIdle();
            ScanPage_Idle.CheckIdle();
            Logout_Idle.CheckIdle();
        }

        public static void Reset()
        {
            ScanPage_Idle.Reset();
            ToolBar_Idle.Reset();
            Logout_Idle.Reset();
        }
        public static void Pause()
        {
            ToolBar_Idle.Pause();
            ScanPage_Idle.Pause();
            Logout_Idle.Pause();
        }
        public static void Resume()
        {
            ToolBar_Idle.Resume();
            ScanPage_Idle.Resume();
            Logout_Idle.Resume();
        }
        private static IdleCtrl ToolBar_Idle = null;
        private static IdleCtrl ScanPage_Idle = null;
        private static IdleCtrl Logout_Idle = null;
    }
}
