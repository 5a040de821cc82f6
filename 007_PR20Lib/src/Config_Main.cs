using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// The configuration dialog. It opens on the menu page (Cfg_Cfg); Enter on a menu entry opens
    /// that entry's page (SetCfg), and Back applies the page and returns to the menu, or closes
    /// the dialog from the menu. Eight soft keys on the right drive the page shown (Cfg_Base.Funcs:
    /// left, right, copy, paste, up, down, enter, back); on the menu page the first three are
    /// Save, Load and Default. SetStatus shows the status page instead.
    /// </summary>
    public class Config_Main : DlgBase
    {
        /// <summary>
        /// Set when the dialog was closed by the auto-logout.
        /// </summary>
        public bool m_Logout = false;
        static Cfg_Base.Funcs[] KeyFuncs = { Cfg_Base.Funcs.Left, Cfg_Base.Funcs.Right, Cfg_Base.Funcs.Copy, Cfg_Base.Funcs.Paste,
                                             Cfg_Base.Funcs.Up, Cfg_Base.Funcs.Down, Cfg_Base.Funcs.Enter };
        static Cfg_Base.Funcs[] MenuFuncs = { Cfg_Base.Funcs.Save, Cfg_Base.Funcs.Load, Cfg_Base.Funcs.Default };
        private MyButton[] m_Btns = new MyButton[8];
        private Cfg_Cfg m_Menu = null;
        private Cfg_Base m_CurPage = null;
        private Dictionary<int, Cfg_Base> m_Pages = new Dictionary<int, Cfg_Base>();
        private bool m_StatusMode = false;
        private Rectangle m_PageRect;

        public Config_Main()
        {
            Text = "Config";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            int w = RealtimePageCtrl.Btn_Width, h = RealtimePageCtrl.Btn_Height;
            Location = new Point(0, RealtimePageCtrl.Title_Height);
            ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Title_Height);
            m_PageRect = new Rectangle(0, 0, ClientSize.Width - 2 * w, ClientSize.Height);
            for (int i = 0; i < m_Btns.Length; i++)
            {
                m_Btns[i] = AddBtn("", m_PageRect.Right + (i % 2) * w, (i / 2) * h, Btn_Clicked);
                m_Btns[i].Size = new Size(w, h);
            }
            m_Menu = new Cfg_Cfg();
            m_Menu.pDlg = this;
        }

        /// <summary>
        /// Applies the stored instrument settings (title, language, sound, display, network) once
        /// at start-up. The instrument page is made first: its SetItems fills the language table
        /// ApplySystem reads.
        /// </summary>
        public void InitialSystem()
        {
            GetPage(CfgDef.TYPE_INSTRU);
            Cfg_Instrument.ApplySystem();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_Logout = false;
            if (!m_StatusMode) ShowPage(m_Menu);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            m_StatusMode = false;
            ShowPage(null);
        }

        public override void LeaveDlg()
        {
            m_Logout = true;
            base.LeaveDlg();
        }

        /// <summary>
        /// Shows the status page in the dialog.
        /// </summary>
        public void SetStatus()
        {
            m_StatusMode = true;
            ShowPage(GetPage(CfgDef.TYPE_NONE));
            ShowDialog();
        }

        /// <summary>
        /// Opens the page of the menu entry just entered (CfgData.s_CurCfg, set by EditData).
        /// </summary>
        public void SetCfg()
        {
            if (CfgData.s_CurCfg == null) return;
            Cfg_Base Page = GetPage(CfgData.s_CurCfg.GetCfgType());
            CfgData.s_CurCfg = null;
            if (Page != null) ShowPage(Page);
        }

        /// <summary>
        /// Pages are made on first use and kept. TYPE_NONE stands for the status page; security
        /// settings are part of the instrument page; digital outputs have no settings page.
        /// </summary>
        Cfg_Base GetPage(int CfgType)
        {
            Cfg_Base Page = null;
            if (m_Pages.TryGetValue(CfgType, out Page)) return Page;
            switch (CfgType)
            {
                case CfgDef.TYPE_NONE: Page = new RT_Status(); break;
                case CfgDef.TYPE_AI: Page = new Cfg_AI(); break;
                case CfgDef.TYPE_DI: Page = new Cfg_DI(); break;
                case CfgDef.TYPE_MATH: Page = new Cfg_Math(); break;
                case CfgDef.TYPE_AO: Page = new Cfg_AO(); break;
                case CfgDef.TYPE_TIMER: Page = new Cfg_Timer(); break;
                case CfgDef.TYPE_CLOCK: Page = new Cfg_Clock(); break;
                case CfgDef.TYPE_MSG: Page = new Cfg_Msg(); break;
                case CfgDef.TYPE_DISP: Page = new Cfg_Display(); break;
                case CfgDef.TYPE_INSTRU: Page = new Cfg_Instrument(); break;
                case CfgDef.TYPE_SECURITY: Page = GetPage(CfgDef.TYPE_INSTRU); break;
                case CfgDef.TYPE_SYSINFOR: Page = new Cfg_SysInfo(); break;
                default: return null;
            }
            m_Pages[CfgType] = Page;
            return Page;
        }

        /// <summary>
        /// Swaps the page in the page area. CfgData's tree and list are static, so they are pointed
        /// at the page shown; attaching the page reloads its data (Cfg_Base.OnParentChanged).
        /// </summary>
        void ShowPage(Cfg_Base Page)
        {
            if (m_CurPage != null) Controls.Remove(m_CurPage);
            m_CurPage = Page;
            if (Page == null) return;
            Page.SetTree();
            Page.Bounds = m_PageRect;
            Controls.Add(Page);
            Page.SetBtns(m_Btns);
            Page.SetEnterBtn(m_Btns[6]);
            if (Page == m_Menu)
            {
                m_Btns[0].SetText("Save");
                m_Btns[1].SetText("Load");
                m_Btns[2].SetText("Default");
                m_Btns[3].Hide();
            }
            Page.Focus();
        }

        void Btn_Clicked(Control sender)
        {
            int Idx = Array.IndexOf(m_Btns, sender as MyButton);
            if (Idx < 0 || m_CurPage == null) return;
            if (Idx == 7)
            {
                // Back: an invalid entry keeps the page open (IsSyntaxValid selects it).
                if (!m_CurPage.IsSyntaxValid()) return;
                m_CurPage.ApplyCfgData();
                if (m_CurPage == m_Menu || m_StatusMode) DialogResult = DialogResult.OK;
                else ShowPage(m_Menu);
            }
            else if (m_CurPage == m_Menu && Idx < MenuFuncs.Length)
                m_CurPage.KeyFunc(MenuFuncs[Idx]);
            else
                m_CurPage.KeyFunc(KeyFuncs[Idx]);
        }
    }
}
