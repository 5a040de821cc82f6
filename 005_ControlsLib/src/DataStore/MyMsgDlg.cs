using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// A small borderless message box shown while the program works (saving or loading the
    /// configuration, decoding history); it has no buttons and is closed with HideDlg.
    /// </summary>
    public class MyMsgDlg : Form
    {
        private Label m_Title = new Label();
        private Label m_Msg = new Label();

        public MyMsgDlg()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(320, 80);
            BackColor = Color.LightSteelBlue;
            m_Title.Dock = DockStyle.Top;
            m_Title.Height = 24;
            m_Title.Font = new Font("Tahoma", 10, FontStyle.Bold);
            m_Msg.Dock = DockStyle.Fill;
            m_Msg.TextAlign = ContentAlignment.MiddleCenter;
            m_Msg.Font = new Font("Tahoma", 12, FontStyle.Regular);
            Controls.Add(m_Msg);
            Controls.Add(m_Title);
        }

        public void SetText(string Title, string Msg)
        {
            m_Title.Text = Title;
            m_Msg.Text = Msg;
        }

        public void ShowDlg()
        {
            Show();
            BringToFront();
            Refresh();
        }

        public void HideDlg()
        {
            Hide();
        }
    }
}
