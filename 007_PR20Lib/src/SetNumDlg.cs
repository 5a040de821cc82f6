using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Edits a number, an IP address or a phone number (CfgDef.TYPE_VALUE, TYPE_IP,
    /// TYPE_PHONENUMBER), and for a rate of change (TYPE_ROC) also its time base. OK refuses text
    /// of the wrong form.
    /// </summary>
    public class SetNumDlg : DlgBase
    {
        private System.Windows.Forms.TextBox m_Edit;
        private ComboBox m_Items;
        private System.Windows.Forms.Label m_Msg;
        private MyButton BtnOK;
        private CfgData m_Data = null;

        public SetNumDlg()
        {
            ClientSize = new Size(340, 170);
            m_Edit = new System.Windows.Forms.TextBox();
            m_Edit.Location = new Point(10, 10);
            m_Edit.Width = 200;
            Controls.Add(m_Edit);
            m_Items = new ComboBox();
            m_Items.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Items.Location = new Point(220, 10);
            m_Items.Width = 110;
            Controls.Add(m_Items);
            m_Msg = new System.Windows.Forms.Label();
            m_Msg.Location = new Point(10, 50);
            m_Msg.Size = new Size(320, 50);
            Controls.Add(m_Msg);
            BtnOK = AddBtn("OK", 10, 110, Btn_Clicked);
            BtnCancel = AddBtn("Cancel", 230, 110, Btn_Clicked);
        }

        public void SetData(CfgData cfg)
        {
            m_Data = cfg;
            Text = cfg.GetTitle();
            m_Edit.Text = cfg.GetTextData();
            m_Msg.Text = "";
            bool IsROC = cfg.GetCfgType() == CfgDef.TYPE_ROC;
            m_Items.Visible = IsROC;
            m_Items.Items.Clear();
            if (IsROC)
            {
                for (int i = 0; i < cfg.m_Items.Count; i++) m_Items.Items.Add(cfg.m_Items[i]);
                if (cfg.GetSelect() < m_Items.Items.Count) m_Items.SelectedIndex = cfg.GetSelect();
            }
            m_Edit.Focus();
            m_Edit.SelectAll();
        }

        /// <summary>
        /// Numbers must parse, IP addresses need four dotted parts, phone numbers take digits with
        /// an optional leading '+'.
        /// </summary>
        bool IsValid(string Str)
        {
            IPAddress Addr;
            switch (m_Data.GetCfgType())
            {
                case CfgDef.TYPE_IP:
                    return Str.Split('.').Length == 4 && IPAddress.TryParse(Str, out Addr);
                case CfgDef.TYPE_PHONENUMBER:
                    if (Str.Length == 0 || Str.Length > PR20_Global.MAX_PHONENUMBER) return false;
                    for (int i = 0; i < Str.Length; i++)
                        if (!Char.IsDigit(Str[i]) && !(i == 0 && Str[i] == '+')) return false;
                    return true;
                default:
                    return PR20_Global.IsNumber(Str);
            }
        }

        void Btn_Clicked(Control sender)
        {
            if (sender == BtnOK)
            {
                string Str = m_Edit.Text.Trim();
                if (!IsValid(Str))
                {
                    m_Msg.Text = "Invalid value!";
                    m_Edit.Focus();
                    return;
                }
                bool SelChg = false;
                if (m_Items.Visible && m_Items.SelectedIndex >= 0)
                {
                    m_Data.SetSelectData(m_Items.SelectedIndex);
                    SelChg = CfgData.s_Modified;
                }
                m_Data.SetTextData(Str);
                CfgData.s_Modified |= SelChg;
                DialogResult = DialogResult.OK;
            }
            else if (sender == BtnCancel)
                DialogResult = DialogResult.Cancel;
        }
    }
}
