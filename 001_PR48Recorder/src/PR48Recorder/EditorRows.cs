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
    /// make editors of the widths the rows need and fill a number box from a stored value.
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
            ComboBox List = FieldPanel.NewList();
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
            NumericUpDown Number = FieldPanel.NewNumber(Max);
            Number.Width = 100;
            return Number;
        }

        public static void GetNumber(NumericUpDown Number, int Value)
        {
            Number.Value = Math.Max(Number.Minimum, Math.Min(Number.Maximum, Value));
        }
    }
}
