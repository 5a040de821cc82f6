using System;
using System.Drawing;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Picks one item of a select entry (CfgDef.TYPE_SELECT); OK stores the index with
    /// SetSelectData.
    /// </summary>
    public class SelectDlg : DlgBase
    {
        private MyListBox m_List;
        private MyButton BtnOK;
        private CfgData m_Data = null;

        public SelectDlg()
        {
            ClientSize = new Size(340, 330);
            m_List = new MyListBox();
            m_List.Location = new Point(10, 10);
            m_List.Size = new Size(320, 250);
            m_List.DoubleClick += new EventHandler(m_List_DoubleClick);
            Controls.Add(m_List);
            BtnOK = AddBtn("OK", 10, 270, Btn_Clicked);
            BtnCancel = AddBtn("Cancel", 230, 270, Btn_Clicked);
        }

        public void SetData(CfgData cfg)
        {
            m_Data = cfg;
            Text = cfg.GetTitle();
            cfg.GetItems(m_List.Items);
            if (cfg.GetSelect() < m_List.Items.Count) m_List.SelectedIndex = cfg.GetSelect();
            m_List.Focus();
        }

        void m_List_DoubleClick(object sender, EventArgs e)
        {
            Btn_Clicked(BtnOK);
        }

        void Btn_Clicked(Control sender)
        {
            if (sender == BtnOK && m_List.SelectedIndex >= 0)
            {
                m_Data.SetSelectData(m_List.SelectedIndex);
                DialogResult = DialogResult.OK;
            }
            else if (sender == BtnCancel)
                DialogResult = DialogResult.Cancel;
        }
    }
}
