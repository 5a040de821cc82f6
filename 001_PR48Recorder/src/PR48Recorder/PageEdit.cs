using System;
using System.Globalization;
using System.Windows.Forms;
using CommonGlobal;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The steps every page's Apply repeats for one editor: when the value shown differs from the
    /// stored one, log the old text under the field's audit code (RecorderGlobal.WriteSecurityInfo),
    /// write the new value and set RecorderGlobal.m_Modified. Each returns true when it wrote.
    /// Numbers are shown and read with a '.' decimal point; IsNumber refuses text that is none.
    /// </summary>
    public static class PageEdit
    {
        public static bool Text(ref string Value, TextBox Box, string Code)
        {
            if (Value == Box.Text)
                return false;
            RecorderGlobal.WriteSecurityInfo(Code, Value);
            Value = Box.Text;
            RecorderGlobal.m_Modified = true;
            return true;
        }

        /// <summary>
        /// A list choice stored as its item index; an empty selection writes nothing. Shown, when
        /// given, is the old value's text as the page showed it (for a list refilled since);
        /// otherwise its item in Box.
        /// </summary>
        public static bool Combo(ref byte Value, ComboBox Box, string Code, string Shown = null)
        {
            int Int = Value;
            if (!Combo(ref Int, Box, Code, Shown))
                return false;
            Value = (byte)Int;
            return true;
        }

        public static bool Combo(ref int Value, ComboBox Box, string Code, string Shown = null)
        {
            if (Box.SelectedIndex < 0 || Value == Box.SelectedIndex)
                return false;
            RecorderGlobal.WriteSecurityInfo(Code, Shown ?? ItemText(Box, Value));
            Value = Box.SelectedIndex;
            RecorderGlobal.m_Modified = true;
            return true;
        }

        /// <summary>
        /// The text of item Item of Box, for the audit log; the number itself when Box has no such
        /// item.
        /// </summary>
        public static string ItemText(ComboBox Box, int Item)
        {
            return (Item >= 0 && Item < Box.Items.Count) ? Box.Items[Item].ToString() : Item.ToString();
        }

        /// <summary>
        /// A number; Box must hold one (IsNumber). The old value is logged with Dec decimals, as
        /// the page shows it; while Box still shows that text, nothing is written.
        /// </summary>
        public static bool Number(ref double Value, TextBox Box, int Dec, string Code)
        {
            double New = ToNumber(Box.Text);
            if (New == Value || Box.Text == Format(Value, Dec))
                return false;
            RecorderGlobal.WriteSecurityInfo(Code, Format(Value, Dec));
            Value = New;
            RecorderGlobal.m_Modified = true;
            return true;
        }

        public static bool Number(ref int Value, TextBox Box, string Code)
        {
            double New = Value;
            if (!Number(ref New, Box, 0, Code))
                return false;
            Value = (int)Math.Round(New);
            return true;
        }

        /// <summary>
        /// A whole number already read from its editor (New).
        /// </summary>
        public static bool Number(ref ushort Value, int New, string Code)
        {
            if (Value == New)
                return false;
            RecorderGlobal.WriteSecurityInfo(Code, Value.ToString());
            Value = (ushort)New;
            RecorderGlobal.m_Modified = true;
            return true;
        }

        public static bool Number(ref byte Value, int New, string Code)
        {
            ushort Stored = Value;
            if (!Number(ref Stored, New, Code))
                return false;
            Value = (byte)Stored;
            return true;
        }

        public static string Format(double Value, int Dec)
        {
            return Value.ToString("F" + Math.Max(0, Math.Min(Dec, 15)).ToString(), CultureInfo.InvariantCulture);
        }

        public static double ToNumber(string Text)
        {
            return double.Parse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number as it is stored, with the decimals it has.
        /// </summary>
        public static string AsStored(double Value)
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The decimals of a number as it is stored (007 PR20_Global.GetDecimal).
        /// </summary>
        public static int StoredDecimals(double Value)
        {
            return PR20_Lib.PR20_Global.GetDecimal(AsStored(Value));
        }

        /// <summary>
        /// False, after a message naming Caption, when Box holds no number (or no whole number
        /// when Whole); the box gets the focus.
        /// </summary>
        public static bool IsNumber(TextBox Box, string Caption, bool Whole)
        {
            double Value;
            if (double.TryParse(Box.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out Value)
                && (!Whole || (Value == Math.Floor(Value) && Math.Abs(Value) <= int.MaxValue)))
                return true;
            Refuse(Caption + ": " + LangFuncs.GetString("ValueNotValidMsg"), Box);
            return false;
        }

        /// <summary>
        /// Reads a whole number from Box. A text that is no number in Min..Max is refused: the
        /// recorder's range message ("ValueRangeMsg") naming Name is shown and false is returned.
        /// </summary>
        public static bool ReadNumber(TextBox Box, string Name, int Min, int Max, out int Value)
        {
            if (int.TryParse(Box.Text.Trim(), out Value) && Value >= Min && Value <= Max)
                return true;
            string Text = LangFuncs.GetString("ValueRangeMsg");
            foreach (string Arg in new string[] { Name, Min.ToString(), Max.ToString() })
                if (Text.IndexOf("__") >= 0)
                    Text = Text.Substring(0, Text.IndexOf("__")) + Arg + Text.Substring(Text.IndexOf("__") + 2);
            Refuse(Text, Box);
            return false;
        }

        /// <summary>
        /// False, after a message, when Name is empty or another channel's tag (AI, Math, DI,
        /// External, Controller) has it already; Tag is the channel being edited.
        /// </summary>
        public static bool IsNameFree(TagData Tag, TextBox Name)
        {
            string Key = (Name.Text == "") ? "NameEmptyMsg" : "";
            foreach (PRTagCfg[] Cfgs in new PRTagCfg[][] { RecorderGlobal.m_TagCfg, RecorderGlobal.m_DICfg, RecorderGlobal.m_ExtTagCfg, RecorderGlobal.m_ControllerTagCfg })
                for (int i = 0; Key == "" && Cfgs != null && i < Cfgs.Length; i++)
                    if (Cfgs[i].m_Tag != Tag && Cfgs[i].m_Tag.m_Name == Name.Text)
                        Key = "NameConflictMsg";
            if (Key == "")
                return true;
            Refuse(LangFuncs.GetString(Key), Name);
            return false;
        }

        /// <summary>
        /// The caption of Editor, the first editor of its row: the control just before it in its
        /// parent.
        /// </summary>
        public static Control CaptionOf(Control Editor)
        {
            return Editor.Parent.Controls[Editor.Parent.Controls.IndexOf(Editor) - 1];
        }

        /// <summary>
        /// The message of a refused entry; Focus (if any) gets the focus.
        /// </summary>
        public static void Refuse(string Message, Control Focus)
        {
            CCommonGlobal.MessageDialog(Message, LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
            if (Focus != null)
                Focus.Focus();
        }
    }
}
