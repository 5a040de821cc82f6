using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The editor rows of a page built in code: each row is a caption, whose text comes from a
    /// language key (or from several, joined by '|', the texts joined by spaces), and its editors
    /// beside it, below the rows already in the same parent. Bottom is below the lowest row.
    /// Translate (from the page's GetMultiLanguage) sets every caption again. The static members
    /// make editors and fill them from a stored value; ApplyNumber writes a changed number back
    /// as PageEdit does for text boxes.
    /// </summary>
    internal class EditorRows
    {
        private List<Label> m_Labels = new List<Label>();
        private List<string> m_Keys = new List<string>();
        private Dictionary<Control, int> m_NextTop = new Dictionary<Control, int>();
        public int Bottom = 0;

        /// <summary>
        /// Adds the row Key: Editors to Parent and returns its caption.
        /// </summary>
        public Label Add(Control Parent, string Key, params Control[] Editors)
        {
            int Top = 10;
            m_NextTop.TryGetValue(Parent, out Top);
            Top = Math.Max(Top, 10);
            Label Caption = new Label();
            Caption.SetBounds(10, Top + 3, 250, 24);
            Caption.AutoEllipsis = true;
            Parent.Controls.Add(Caption);
            int Left = 265;
            foreach (Control Editor in Editors)
            {
                Editor.Location = new Point(Left, Top);
                Parent.Controls.Add(Editor);
                Left += Editor.Width + 8;
            }
            m_NextTop[Parent] = Top + 34;
            Bottom = Math.Max(Bottom, Top + 34);
            m_Labels.Add(Caption);
            m_Keys.Add(Key);
            return Caption;
        }

        public void Translate()
        {
            for (int i = 0; i < m_Labels.Count; i++)
                m_Labels[i].Text = string.Join(" ", Array.ConvertAll(m_Keys[i].Split('|'), Key => LangFuncs.GetString(Key)));
        }

        /// <summary>
        /// A drop-down list Width pixels wide.
        /// </summary>
        public static ComboBox NewList(int Width)
        {
            ComboBox List = new ComboBox();
            List.DropDownStyle = ComboBoxStyle.DropDownList;
            List.Width = Width;
            return List;
        }

        public static TextBox NewText(int Width)
        {
            TextBox Text = new TextBox();
            Text.Width = Width;
            return Text;
        }

        public static NumericUpDown NewNumber(int Max)
        {
            NumericUpDown Number = new NumericUpDown();
            Number.Maximum = Max;
            Number.Width = 100;
            return Number;
        }

        /// <summary>
        /// Fills List with the texts of Keys, in order (an item's index is the value stored), and
        /// keeps the item selected before.
        /// </summary>
        public static void SetItems(ComboBox List, params string[] Keys)
        {
            int Idx = List.SelectedIndex;
            List.Items.Clear();
            foreach (string Key in Keys)
                List.Items.Add(LangFuncs.GetString(Key));
            List.SelectedIndex = (Idx < List.Items.Count) ? Idx : -1;
        }

        /// <summary>
        /// Selects item Value, or the first item when there is no such item.
        /// </summary>
        public static void GetList(ComboBox List, int Value)
        {
            List.SelectedIndex = (Value >= 0 && Value < List.Items.Count) ? Value : (List.Items.Count > 0 ? 0 : -1);
        }

        public static void GetNumber(NumericUpDown Number, int Value)
        {
            Number.Value = Math.Max(Number.Minimum, Math.Min(Number.Maximum, Value));
        }

        /// <summary>
        /// A changed number becomes Value; its old value is logged under Code first.
        /// </summary>
        public static void ApplyNumber(string Code, NumericUpDown Number, ref ushort Value)
        {
            if (Value == (ushort)Number.Value)
                return;
            RecorderGlobal.WriteSecurityInfo(Code, Value.ToString());
            Value = (ushort)Number.Value;
            RecorderGlobal.m_Modified = true;
        }

        public static void ApplyNumber(string Code, NumericUpDown Number, ref byte Value)
        {
            ushort Stored = Value;
            ApplyNumber(Code, Number, ref Stored);
            Value = (byte)Stored;
        }
    }
}
