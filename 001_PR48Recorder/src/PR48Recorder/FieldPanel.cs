using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonGlobal;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The editors of a page entry (PageForm.m_Editor): rows of a caption and its inputs, top to
    /// bottom, in columns of Rows rows. A caption is a language key, or keys joined with '.'
    /// as the audit tree joins them; GetMultiLanguage translates the captions again.
    /// </summary>
    public class FieldPanel : Panel
    {
        public int Rows = 14;
        private int m_Row = 0;
        private int m_Col = 0;
        private List<Label> m_Labels = new List<Label>();
        private List<string> m_Keys = new List<string>();

        public FieldPanel()
        {
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        /// <summary>
        /// Adds a row: the caption Key and Input beside it.
        /// </summary>
        public T Add<T>(string Key, T Input) where T : Control
        {
            AddRow(Key, Input);
            return Input;
        }

        /// <summary>
        /// Adds a row: the caption Key and the inputs side by side in the row's width.
        /// </summary>
        public void AddRow(string Key, params Control[] Inputs)
        {
            int X = 10 + m_Col * 460;
            int Y = 10 + m_Row * 34;
            int Width = (250 - 5 * (Inputs.Length - 1)) / Inputs.Length;
            Label Caption = new Label();
            Caption.SetBounds(X, Y + 3, 195, 24);
            Controls.Add(Caption);
            m_Labels.Add(Caption);
            m_Keys.Add(Key);
            for (int i = 0; i < Inputs.Length; i++)
            {
                Inputs[i].SetBounds(X + 200 + i * (Width + 5), Y, Width, 28);
                Controls.Add(Inputs[i]);
            }
            if (++m_Row == Rows)
                NextColumn();
        }

        /// <summary>
        /// The rows that follow start a new column.
        /// </summary>
        public void NextColumn()
        {
            m_Row = 0;
            m_Col++;
        }

        public void GetMultiLanguage()
        {
            for (int i = 0; i < m_Labels.Count; i++)
                m_Labels[i].Text = Caption(m_Keys[i]);
        }

        /// <summary>
        /// The text of a caption: each '.'-separated key translated, joined with '.'.
        /// </summary>
        public static string Caption(string Key)
        {
            string[] Keys = Key.Split('.');
            for (int i = 0; i < Keys.Length; i++)
                Keys[i] = LangFuncs.GetString(Keys[i]);
            return string.Join(".", Keys);
        }

        /// <summary>
        /// A drop-down list whose items are fixed: the item index is the stored value.
        /// </summary>
        public static ComboBox NewList()
        {
            ComboBox Box = new ComboBox();
            Box.DropDownStyle = ComboBoxStyle.DropDownList;
            return Box;
        }

        public static NumericUpDown NewNumber(int Max)
        {
            NumericUpDown Number = new NumericUpDown();
            Number.Maximum = Max;
            return Number;
        }

        /// <summary>
        /// Rebuilds a list from language keys, keeping the selected index.
        /// </summary>
        public static void SetItems(ComboBox Box, params string[] Keys)
        {
            int Idx = Box.SelectedIndex;
            Box.Items.Clear();
            foreach (string Key in Keys)
                Box.Items.Add(LangFuncs.GetString(Key));
            Box.SelectedIndex = (Idx < Box.Items.Count) ? Idx : -1;
        }

        /// <summary>
        /// Selects the stored value Idx, or the first item when Idx is not in the list.
        /// </summary>
        public static void Select(ComboBox Box, int Idx)
        {
            Box.SelectedIndex = (Idx >= 0 && Idx < Box.Items.Count) ? Idx : (Box.Items.Count > 0 ? 0 : -1);
        }
   
        /// <summary>
        /// For a value that Differs from the stored one: logs the stored value's text OldText
        /// under the audit Code and marks the configuration modified. Returns Differs.
        /// </summary>
        public static bool Changed(bool Differs, string Code, string OldText)
        {
            if (Differs)
            {
                RecorderGlobal.WriteSecurityInfo(Code, OldText);
                RecorderGlobal.m_Modified = true;
            }
            return Differs;
        }

        /// <summary>
        /// Changed for a list whose stored value is Old: a selection other than Old (and than
        /// none); the old item's text is logged when Old is in the list.
        /// </summary>
        public static bool Changed(ComboBox Box, int Old, string Code)
        {
            if (Box.SelectedIndex == -1 || Box.SelectedIndex == Old)
                return false;
            return Changed(true, Code, (Old >= 0 && Old < Box.Items.Count) ? Box.Items[Old].ToString() : Old.ToString());
        }

        /// <summary>
        /// The number in Box; false after a message when the text is not a number.
        /// </summary>
        public static bool ReadNumber(TextBox Box, string CaptionKey, out double Value)
        {
            if (double.TryParse(Box.Text, out Value))
                return true;
            return Refuse("InvalidMsg", CaptionKey);
        }

        /// <summary>
        /// Shows the message MsgKey, its "__" replaced by the caption CaptionKey, and returns false.
        /// </summary>
        public static bool Refuse(string MsgKey, string CaptionKey)
        {
            CCommonGlobal.MessageDialog(LangFuncs.GetString(MsgKey).Replace("__", Caption(CaptionKey)), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
            return false;
        }
    }
}
