using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// A column of keys at the screen's left edge: the side bar (VertBar), or, as a sub-menu, the
    /// page or mode list opened beside it. A key reports its index through OnBtnClick; a sub-menu
    /// hides itself after a choice.
    /// </summary>
    public class VertMenu : Form
    {
        public delegate void BtnClickDelegate(int BtnIdx);
        public event BtnClickDelegate OnBtnClick;
        public VertMenu m_SubMenu = null;
        private List<MyButton> m_Btns = new List<MyButton>();
        private bool m_IsSubMenu = false;

        public VertMenu(bool isSubMenu)
        {
            m_IsSubMenu = isSubMenu;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            if (RealtimePageCtrl.m_StrFont != null) Font = RealtimePageCtrl.m_StrFont;
        }

        public IEnumerable<MyButton> Btns
        {
            get { return m_Btns; }
        }

        /// <summary>
        /// One key per text, stacked from the top; the menu is sized to fit them. Keys that would
        /// run below the screen from under the title bar are made lower, so that all of them fit.
        /// </summary>
        public void SetData(string[] Strs)
        {
            int w = RealtimePageCtrl.Btn_Width, h = RealtimePageCtrl.BtnV_Height;
            int Room = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Title_Height;
            if (Strs.Length * h > Room) h = Room / Strs.Length;
            while (m_Btns.Count < Strs.Length)
            {
                MyButton Btn = new MyButton();
                Btn.BackColor = Color.Silver;
                Btn.Font = Font;
                Btn.ButtonClicked += new ControlsLib.Button.MyClickDelegate(Btn_ButtonClicked);
                Controls.Add(Btn);
                m_Btns.Add(Btn);
            }
            for (int i = 0; i < m_Btns.Count; i++)
            {
                m_Btns[i].Bounds = new Rectangle(0, i * h, w, h);
                m_Btns[i].Visible = i < Strs.Length;
                if (i < Strs.Length) m_Btns[i].SetText(Strs[i]);
            }
            ClientSize = new Size(w, h * Strs.Length);
        }

        void Btn_ButtonClicked(Control sender)
        {
            int Idx = m_Btns.IndexOf(sender as MyButton);
            if (m_IsSubMenu) HideMenu();
            else if (m_SubMenu != null) m_SubMenu.HideMenu();
            if (OnBtnClick != null) OnBtnClick(Idx);
        }

        public void HideMenu()
        {
            Hide();
        }

        public void ShowMenu(int x, int y)
        {
            Location = new Point(x, y);
            Show();
            TopMost = true;
        }
    }
}
