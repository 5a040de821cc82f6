/*
 * Builds and drives a vertical bar of seven buttons with a pop-up submenu for pages and page
 * modes. A bar click is not acted on directly: it stores the button index and posts a mouse-move
 * message to the main form. The main form's MouseMove handler then runs the action only when X
 * equals that index and Y is 0. The submenu is shared: GetPageInfo fills it with pages and
 * GetPageModeInfo with modes, and m_BtnIdx tells the submenu handler which list it shows. ScanPage
 * walks the same page list that GetPageInfo builds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStore;
using ControlsLib;
using System.Drawing;

namespace PR20_Lib
{
    public class VertBar
    {
        /// <summary>
        /// Button labels in bar order; the MouseMove switch and UpdateBtns rely on these positions.
        /// </summary>
        public static string[] BtnStr = new string[7] { "Page", "Mode", "Alarm", "Status", "History", "Menu", "Exit" };
        public static List<MyButton> VertBtns = new List<MyButton>();
        public static bool Visible = true;
        public static bool Inited = false;
        public static bool LoadHist = false;
        public static VertMenu m_SubMenu = null;
        public static List<string> SubStrs = new List<string>();
        public static VertMenu m_VertMenu = null;
        static bool CanShow = false;
        static int CurStatus = 0;

        public static void SetBtns(ControlsLib.Button[] Btns)
        {
            // Only the first call builds the menus and attaches the handlers.
            if (Inited) return;
            Inited = true;
            ControlsLib.GlobalFunctions.m_MainForm.MouseMove += new MouseEventHandler(m_MainForm_MouseMove);
            m_VertMenu = new VertMenu(false);
            m_VertMenu.SetData(BtnStr);
            m_VertMenu.Show();
            m_VertMenu.TopMost = true;
            // The bar sits at the left edge just below the title bar, which must exist before this
            // call.
            m_VertMenu.Location = new Point(0, RealtimePageCtrl.m_TitleBar.Bottom);
            m_VertMenu.OnBtnClick += new VertMenu.BtnClickDelegate(m_VertMenu_OnBtnClick);
            VertBtns.Clear();
            VertBtns.AddRange(m_VertMenu.Btns);
            m_VertMenu.m_SubMenu = new VertMenu(true);
            m_SubMenu = m_VertMenu.m_SubMenu;
            m_SubMenu.OnBtnClick += new VertMenu.BtnClickDelegate(m_SubMenu_OnBtnClick);
            m_SubMenu.HideMenu();
        }

        static void m_TitleBar_OnChange(int Status)
        {
            CurStatus = Status;
            CanShow = false;
            switch (Status)
            {
                case (int)PanelFuncMode.LOCKED:
                case (int)PanelFuncMode.HOME:
                    CanShow = true;
                    break;
            }
        }

        #region Btn Func
        static int ScanIdx = -1;
        /// <summary>
        /// PgIdxes holds page numbers as int and extra screen forms as objects, kept in step with
        /// SubStrs.
        /// </summary>
        public static List<object> PgIdxes = new List<object>();
        public static List<string> PgMds = new List<string>();
        static int m_BtnIdx = 0;
        static int m_PendingBtn = -1;
        static void m_MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            int i = e.X;
            int j = e.Y;
            // Ignores real mouse moves and posted ones meant for another button. m_PendingBtn is
            // cleared before acting, so the same posted move runs at most once.
            if (i != m_PendingBtn || j != 0) return;
            m_PendingBtn = -1;
            m_BtnIdx = i;
            switch (i)
            {
                case 0://VertBtns[0]
                    GetPageInfo();
                    m_SubMenu.ShowMenu(m_VertMenu.Right, m_VertMenu.Top);
                    break;
                case 1://VertBtns[1]
                    // Page mode choices are offered only on a single page; on the All page, whose
                    // index is m_nPage, the button pages the all-digital box instead.
                    if (RealtimePageCtrl.PageIdx < PR20_Global.m_nPage)
                    {
                        GetPageModeInfo();
                        // The submenu opens one button height lower, next to the second bar
                        // button.
                        m_SubMenu.ShowMenu(m_VertMenu.Right, m_VertMenu.Top + VertBtns[0].Height);
                    }
                    else
                        RealtimePageCtrl.AllDigitalBox.PageUpDn();
                    break;
                case 2://VertBtns[2]
                    SystemUICtrl.GotoFuncPage(SystemUICtrl.FuncPages.Alarm);
                    break;
                case 3://VertBtns[3]
                    SystemUICtrl.GotoFuncPage(SystemUICtrl.FuncPages.Status);
                    break;
                case 4://VertBtns[4]
                    LoadHist = true;
                    SystemUICtrl.GotoFuncPage(SystemUICtrl.FuncPages.History);
                    break;
                case 5://VertBtns[5]
                    RealtimePageCtrl.ShowMenu();
                    break;
                case 6://VertBtns[6]
                    SystemUICtrl.ShowVertBar(false);
                    break;
            }
        }

        public static void UpdateBtns(int PgIdx)
        {
            for (int i = 0; i < VertBtns.Count; i++)
            {
                if (i == 1 || i == 4)
                {
                    // Buttons 1 and 4 are enabled only for a page index of 0 or more that is not
                    // the All page; disabled buttons show no text.
                    VertBtns[i].Enable = PgIdx >= 0 && PgIdx != PR20_Global.m_nPage; // Realtime's = History's allpages
                    if (VertBtns[i].Enable)
                        VertBtns[i].SetText(BtnStr[i]);
                    else
                        VertBtns[i].SetText("");
                }
            }
        }

        public static void ResetScanPage()
        {
            ScanIdx = -1;
        }

        public static bool IsScaningPage()
        {
            return ScanIdx >= 0;
        }
        public static void ScanPage()
        {
            // The first scan step rebuilds the list and finds the current position. It looks first
            // for the active screen form, then for the realtime page number, which matches the
            // boxed int by value.
            if (ScanIdx < 0)
            {
                GetPageInfo();
                ScreenFm s = DataStore.GlobalFunctions.ActivePage as ScreenFm;
                ScanIdx = PgIdxes.IndexOf(s);
                if (ScanIdx < 0)
                    ScanIdx = PgIdxes.IndexOf(RealtimePageCtrl.PageIdx);
            }
            ScanIdx++;
            if (ScanIdx >= PgIdxes.Count)
            {
                ScanIdx = 0;
            }
            // ChangePage gets the position in PgIdxes, not a page number. Example: with m_nPage 4
            // and pages 0 and 2 shown, PgIdxes starts [0, 2, 4]; from page 2 at position 1, the
            // scan moves to position 2, the All page.
            RealtimePageCtrl.ChangePage(ScanIdx);
        }

        public static void GetPageInfo()
        {
            PgIdxes.Clear();
            SubStrs.Clear();
            int nPage = PR20_Global.m_nPage;
            for (int i = 0; i < nPage; i++)
            {
                if (DataStore.GlobalFunctions.Displays[i].m_Mode > 0)
                {
                    PgIdxes.Add(i);
                    SubStrs.Add("Page" + (i + 1).ToString());
                }
            }
            // The All entry always follows the shown pages and carries index m_nPage.
            PgIdxes.Add(nPage);
            SubStrs.Add("All");
            ScreenFm f;

            for (int i = 0; i < PR_Control.ScreenFmList.Count; i++)
            {
                f = PR_Control.ScreenFmList[i];
                // Forms at list positions 0 to 3 are left out; later forms are added by reference
                // under their Name.
                if (i >= 4)
                {
                    PgIdxes.Add(f);
                    SubStrs.Add(f.Name);
                }
            }
            m_SubMenu.SetData(SubStrs.ToArray());
        }

        static void GetPageModeInfo()
        {
            PgMds.Clear();
            for (int i = 0; i < Cfg_Base.PageModeTable.Length; i++)
            {
                // Only mode table entries 1 to 4 are offered, so submenu position 0 is mode 1.
                if (i >= 1 && i <= 4)
                    PgMds.Add(Cfg_Base.PageModeTable[i]);
            }
            m_SubMenu.SetData(PgMds.ToArray());
        }

        static void m_SubMenu_OnBtnClick(int BtnIdx)
        {
            if (m_BtnIdx == 0)
            {
                    RealtimePageCtrl.ChangePage(BtnIdx);
            }
            else
            {
                // Adds 1 to turn the submenu position back into the mode table index.
                RealtimePageCtrl.ChangeMode(BtnIdx + 1);
            }
        }
        // send event to core when someone click the vert bar buttons
        static void m_VertMenu_OnBtnClick(int BtnIdx)
        {
            //send MouseMove event to the main form to sign that user input
            m_PendingBtn = BtnIdx;
            // X carries the button index and Y is 0, which m_MainForm_MouseMove checks for.
            DataStore.WinMsgAPI.PostMouseMove(ControlsLib.GlobalFunctions.m_MainForm, BtnIdx, 0);
        }

        static void VertBar_ButtonClicked(Control sender)
        {
        }
        #endregion

        public static void ShowBar(bool flg)
        {
            Visible = flg;
            if (Visible)
            {
                m_VertMenu.Left = 0;
                m_VertMenu.TopMost = true;
            }
            else
            {
                // Hiding moves the bar one width left of the screen edge and closes the submenu.
                m_VertMenu.Left = -1 * m_VertMenu.Width;
                m_SubMenu.HideMenu();
            }
        }

    }
}
