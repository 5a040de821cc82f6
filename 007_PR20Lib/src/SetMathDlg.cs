using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Edits a math expression (CfgDef.TYPE_EXPRESS): the operand names and functions are picked
    /// from lists, and OK compiles the text with MathCtrl before it is stored.
    /// </summary>
    public class SetMathDlg : DlgBase
    {
        private System.Windows.Forms.TextBox m_Expr;
        private MyListBox m_TagList;
        private MyListBox m_FuncList;
        private System.Windows.Forms.Label m_Msg;
        private MyButton BtnOK, BtnInsert;
        private CfgData m_Data = null;
        private MyListBox m_LastList = null;
        private MathCtrl m_Math = new MathCtrl();

        /// <summary>
        /// Registers the names an expression may use: the default names (DefaultTagDic, which a
        /// rename leaves as they are) of the analog inputs, the digital inputs and the math
        /// channels, as MathCtrl finds a tag by its default name. The list is rebuilt, so calling
        /// it again adds nothing twice.
        /// </summary>
        public static void AddTags()
        {
            List<string> Names = DataStore.GlobalFunctions.DefaultTagDic;
            MathCtrl.Tags.Clear();
            for (int i = 0; i < PR20_Global.m_nAI; i++) MathCtrl.AddTag(Names[PR20_Global.m_StAI + i]);
            for (int i = 0; i < PR20_Global.m_nDI; i++) MathCtrl.AddTag(Names[PR20_Global.m_StDI + i]);
            for (int i = 0; i < PR20_Global.m_nMath; i++) MathCtrl.AddTag(Names[PR20_Global.m_StMath + i]);
        }

        public SetMathDlg()
        {
            ClientSize = new Size(560, 380);
            m_Expr = new System.Windows.Forms.TextBox();
            m_Expr.Location = new Point(10, 10);
            m_Expr.Width = 540;
            m_Expr.MaxLength = 80;
            Controls.Add(m_Expr);
            m_TagList = new MyListBox();
            m_TagList.Location = new Point(10, 50);
            m_TagList.Size = new Size(200, 250);
            m_TagList.DoubleClick += new EventHandler(List_DoubleClick);
            m_TagList.Enter += new EventHandler(List_Enter);
            Controls.Add(m_TagList);
            m_FuncList = new MyListBox();
            m_FuncList.Location = new Point(220, 50);
            m_FuncList.Size = new Size(150, 250);
            m_FuncList.DoubleClick += new EventHandler(List_DoubleClick);
            m_FuncList.Enter += new EventHandler(List_Enter);
            for (int i = 0; i < m_Math.FuncChar.Length; i++) m_FuncList.Items.Add(m_Math.FuncChar[i] + "(");
            Controls.Add(m_FuncList);
            m_Msg = new System.Windows.Forms.Label();
            m_Msg.Location = new Point(380, 110);
            m_Msg.Size = new Size(170, 120);
            Controls.Add(m_Msg);
            BtnInsert = AddBtn("Insert", 380, 50, Btn_Clicked);
            BtnOK = AddBtn("OK", 10, 315, Btn_Clicked);
            BtnCancel = AddBtn("Cancel", 450, 315, Btn_Clicked);
        }

        public void SetData(CfgData cfg)
        {
            m_Data = cfg;
            Text = cfg.GetTitle();
            m_Expr.Text = cfg.GetTextData();
            m_Msg.Text = "";
            m_TagList.Items.Clear();
            for (int i = 0; i < MathCtrl.Tags.Count; i++) m_TagList.Items.Add(MathCtrl.Tags[i]);
            m_Expr.Focus();
            m_Expr.SelectionStart = m_Expr.Text.Length;
        }

        void List_Enter(object sender, EventArgs e)
        {
            m_LastList = sender as MyListBox;
        }

        void List_DoubleClick(object sender, EventArgs e)
        {
            MyListBox List = sender as MyListBox;
            if (List.SelectedIndex < 0) return;
            Insert(List.SelectedItem.ToString());
        }

        /// <summary>
        /// Puts the text in at the caret, in place of any selection.
        /// </summary>
        void Insert(string Str)
        {
            int Pos = m_Expr.SelectionStart;
            m_Expr.Text = m_Expr.Text.Remove(Pos, m_Expr.SelectionLength).Insert(Pos, Str);
            m_Expr.SelectionStart = Pos + Str.Length;
            m_Expr.Focus();
        }

        void Btn_Clicked(Control sender)
        {
            if (sender == BtnInsert)
            {
                // Inserts the item picked in the list used last.
                if (m_LastList != null && m_LastList.SelectedIndex >= 0) Insert(m_LastList.SelectedItem.ToString());
            }
            else if (sender == BtnOK)
            {
                // CompileExpression gives the length of the text up to the faulty token; the
                // caret is put there.
                int Err = 0;
                string Str = m_Expr.Text.Trim();
                if (Str != "" && !m_Math.CompileExpression(Str, ref Err))
                {
                    m_Msg.Text = "Syntax error at position " + Err.ToString();
                    m_Expr.Focus();
                    m_Expr.SelectionStart = Math.Min(Err, m_Expr.Text.Length);
                    return;
                }
                m_Data.SetTextData(Str);
                DialogResult = DialogResult.OK;
            }
            else if (sender == BtnCancel)
                DialogResult = DialogResult.Cancel;
        }
    }
}
