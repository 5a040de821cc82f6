using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The editors of a page entry (PageForm.m_Editor): rows of a caption and its inputs, top to
    /// bottom, in columns of Rows rows. A caption is a language key, or keys joined with '+',
    /// shown joined with '.' as the audit tree joins them; GetMultiLanguage translates the
    /// captions again.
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
            int X = 10 + m_Col * 410;
            int Y = 10 + m_Row * 34;
            int Width = (220 - 5 * (Inputs.Length - 1)) / Inputs.Length;
            Label Caption = new Label();
            Caption.SetBounds(X, Y + 3, 170, 24);
            Controls.Add(Caption);
            m_Labels.Add(Caption);
            m_Keys.Add(Key);
            for (int i = 0; i < Inputs.Length; i++)
            {
                Inputs[i].SetBounds(X + 175 + i * (Width + 5), Y, Width, 28);
                Controls.Add(Inputs[i]);
            }
            if (++m_Row == Rows)
                NextColumn();
        }

        /// <summary>
        /// Puts Item below the rows (and below what was put there before).
        /// </summary>
        public void AddBelow(Control Item)
        {
            int Bottom = 10;
            foreach (Control c in Controls)
                Bottom = Math.Max(Bottom, c.Bottom + 6);
            Item.Location = new Point(10, Bottom);
            Controls.Add(Item);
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
        /// The text of a caption: each '+'-separated key translated, joined with '.'.
        /// </summary>
        public static string Caption(string Key)
        {
            string[] Keys = Key.Split('+');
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
        /// The items "0" .. Count-1, for a list whose value is the number shown.
        /// </summary>
        public static string[] Numbers(int Count)
        {
            string[] Items = new string[Count];
            for (int i = 0; i < Count; i++)
                Items[i] = i.ToString();
            return Items;
        }

        /// <summary>
        /// Rebuilds a list from language keys, keeping the selected index.
        /// </summary>
        public static void SetItems(ComboBox Box, params string[] Keys)
        {
            int Idx = Box.SelectedIndex;
            Fill(Box, Keys);
            Box.SelectedIndex = (Idx < Box.Items.Count) ? Idx : -1;
        }

        /// <summary>
        /// Rebuilds a list from language keys; nothing is selected afterwards.
        /// </summary>
        public static void Fill(ComboBox Box, IEnumerable<string> Keys)
        {
            Box.Items.Clear();
            foreach (string Key in Keys)
                Box.Items.Add(LangFuncs.GetString(Key));
        }

        /// <summary>
        /// Selects the stored value Idx, or the first item when Idx is not in the list.
        /// </summary>
        public static void Select(ComboBox Box, int Idx)
        {
            Box.SelectedIndex = (Idx >= 0 && Idx < Box.Items.Count) ? Idx : (Box.Items.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Selects the stored value Idx, or nothing when Idx is not in the list.
        /// </summary>
        public static void SelectOrNone(ComboBox Box, int Idx)
        {
            Box.SelectedIndex = (Idx >= 0 && Idx < Box.Items.Count) ? Idx : -1;
        }
    }
}
