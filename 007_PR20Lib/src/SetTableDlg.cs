using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// Edits a scale table (CfgDef.TYPE_TABLE) as rows of input and output. With m_Type 1 the
    /// outputs are values; with m_Type 2 ("Math Channel") each output is the number of the math
    /// channel whose value TagConverter reads as that point. OK stores the table with SetTableData.
    /// </summary>
    public class SetTableDlg : DlgBase
    {
        /// <summary>
        /// The transformation selected on the math page (Cfg_Base.ScaleTypeTable index).
        /// </summary>
        public int m_Type = 1;
        private DataGridView m_Grid;
        private ComboBox m_OutDec;
        private System.Windows.Forms.Label m_Msg;
        private MyButton BtnOK;
        private CfgData m_Data = null;

        public SetTableDlg()
        {
            ClientSize = new Size(460, 400);
            m_Grid = new DataGridView();
            m_Grid.Location = new Point(10, 10);
            m_Grid.Size = new Size(320, 320);
            m_Grid.AllowUserToAddRows = true;
            m_Grid.RowHeadersWidth = 50;
            m_Grid.Columns.Add("In", "Input");
            m_Grid.Columns.Add("Out", "Output");
            Controls.Add(m_Grid);
            m_OutDec = new ComboBox();
            m_OutDec.DropDownStyle = ComboBoxStyle.DropDownList;
            m_OutDec.Location = new Point(340, 10);
            m_OutDec.Width = 110;
            m_OutDec.Items.AddRange(Cfg_Base.DecTable);
            Controls.Add(m_OutDec);
            m_Msg = new System.Windows.Forms.Label();
            m_Msg.Location = new Point(340, 50);
            m_Msg.Size = new Size(110, 150);
            Controls.Add(m_Msg);
            BtnOK = AddBtn("OK", 10, 340, Btn_Clicked);
            BtnCancel = AddBtn("Cancel", 350, 340, Btn_Clicked);
        }

        public void SetData(CfgData cfg)
        {
            m_Data = cfg;
            Text = cfg.GetTitle();
            m_Msg.Text = "";
            m_Grid.Columns[1].HeaderText = m_Type == 2 ? "Math Channel" : "Output";
            m_OutDec.Visible = m_Type != 2;
            TScaleTable Tbl = cfg.GetTableData();
            m_OutDec.SelectedIndex = Math.Min((int)Tbl.m_OutDec, Cfg_Base.DecTable.Length - 1);
            m_Grid.Rows.Clear();
            for (int i = 0; i < Tbl.m_Count; i++)
            {
                if (m_Type == 2) m_Grid.Rows.Add(Tbl.m_In[i].ToString(), (Tbl.m_CH[i] + 1).ToString());
                else m_Grid.Rows.Add(Tbl.m_In[i].ToString(), Tbl.m_Out[i].ToString());
            }
        }

        /// <summary>
        /// Rows with both cells empty are skipped. The inputs must rise from row to row, since
        /// TagConverter takes the first and last as the table's range; 2 to MAX_TRANSFORM points.
        /// </summary>
        string ReadTable(TScaleTable Tbl)
        {
            int Cnt = 0;
            double In, Out;
            for (int i = 0; i < m_Grid.Rows.Count; i++)
            {
                object c0 = m_Grid.Rows[i].Cells[0].Value, c1 = m_Grid.Rows[i].Cells[1].Value;
                if (c0 == null && c1 == null) continue;
                if (c0 == null || c1 == null || !double.TryParse(c0.ToString(), out In) || !double.TryParse(c1.ToString(), out Out))
                    return "Row " + (i + 1).ToString() + " is not a number!";
                if (Cnt >= PR20_Global.MAX_TRANSFORM) return "Too many points!";
                if (Cnt > 0 && In <= Tbl.m_In[Cnt - 1]) return "Inputs must rise!";
                if (m_Type == 2)
                {
                    if (Out < 1 || Out > PR20_Global.m_nMath) return "No such math channel!";
                    Tbl.m_CH[Cnt] = (byte)(Out - 1);
                }
                else Tbl.m_Out[Cnt] = Out;
                Tbl.m_In[Cnt] = In;
                Cnt++;
            }
            if (Cnt < 2) return "At least 2 points!";
            Tbl.m_Count = Cnt;
            if (m_OutDec.SelectedIndex >= 0) Tbl.m_OutDec = (byte)m_OutDec.SelectedIndex;
            return "";
        }

        void Btn_Clicked(Control sender)
        {
            if (sender == BtnOK)
            {
                m_Grid.EndEdit();
                TScaleTable Tbl = new TScaleTable();
                string Err = ReadTable(Tbl);
                if (Err != "")
                {
                    m_Msg.Text = Err;
                    return;
                }
                m_Data.SetTableData(Tbl);
                DialogResult = DialogResult.OK;
            }
            else if (sender == BtnCancel)
                DialogResult = DialogResult.Cancel;
        }
    }
}
