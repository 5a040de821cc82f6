/*
 * Splits delimited text into a fixed-size array of pieces, and shows message boxes chosen by a
 * small icon enum. CutSubString fills the caller's array in place, up to MAX_SUB_PARAM slots, and
 * blanks the rest so values from an earlier call never remain. MessageDialog maps each MessageIcon
 * value to a Windows Forms button set and icon, and returns the user's choice. Callers test that
 * DialogResult for Question and Information prompts, since those show Yes and No.
 */
using System;
using System.Windows.Forms;

namespace CommonGlobal
{
    public class CCommonGlobal
    {
        public enum MessageIcon
        {
            None,
            Error,
            Hand,
            Stop,
            Question,
            Exclamation,
            Warning,
            Information,
            Asterisk
        }
        /// <summary>
        /// MAX_SUB_PARAM limits both the clearing loop and the number of pieces in CutSubString, so
        /// any array passed there needs at least this many slots.
        /// </summary>
        public static int MAX_SUB_PARAM = 30;
        /// <summary>
        /// StringList is sized once when the type initializes, so changing MAX_SUB_PARAM later does
        /// not resize it.
        /// </summary>
        public static string[] StringList = new string[MAX_SUB_PARAM];

        public static void CutSubString(string StringInfo, string DetermineSymbol, ref string[] subStringList)
        {
            string subStr;
            int index = 0, subcount = 0, startIndex = 0;

            // Every slot is blanked first. On empty input the caller gets 30 empty strings, and
            // slots left unused after a split read as "".
            for (int i = 0; i < MAX_SUB_PARAM; i++)
                subStringList[i] = "";

            if (StringInfo == "" || DetermineSymbol == "")
                return;
            subStr = StringInfo;
            index = subStr.IndexOf(DetermineSymbol);
            // A leading delimiter is skipped. For "^x^y" the search restarts at 1 and finds 2, and
            // the first piece is taken from 1, giving "x" and then "y".
            if (index == 0)//First find is the symbol
            {       //Set search from one.
                index = subStr.IndexOf(DetermineSymbol, 1);
                startIndex = 1;
            }
            // If no delimiter appears past the start, the whole input, unchanged, becomes the only
            // piece.
            if (index <= 0)
            {
                subStringList[subcount] = subStr;

                return;
            }

            do
            {
                subStr = StringInfo.Substring(startIndex, index - startIndex);
                // The remainder starts one character after the match, and the next search runs on
                // it from its beginning.
                StringInfo = StringInfo.Substring(index + 1, StringInfo.Length - index - 1);
                subStringList[subcount++] = subStr;
                index = StringInfo.IndexOf(DetermineSymbol);
                // Stops once 30 pieces are stored, and any text still left is dropped.
                if (subcount >= MAX_SUB_PARAM)
                    return;
                // Trailing text is stored as the last piece. Tracing "a^b^c" gives pieces "a" and
                // "b", then "c" here. A remainder that starts with the delimiter, as after "a^^b",
                // also ends the loop and is stored whole as "^b".
                if (index <= 0)
                {
                    subStringList[subcount] = StringInfo;
                }
                startIndex = 0;

            } while (index > 0);
        }

        /// <summary>
        /// Error, Hand and Stop all show the hand icon, and Warning shows the asterisk. Asterisk
        /// has no case, so it keeps the defaults: an OK button with the asterisk icon.
        /// </summary>
        public static DialogResult MessageDialog(string ShowContent, string ShowTitle, MessageIcon ShowIcon)
        {
            MessageBoxButtons dialogButtons = MessageBoxButtons.OK;
            MessageBoxIcon dialogIcon = MessageBoxIcon.Asterisk;

            switch (ShowIcon)
            {
                case MessageIcon.None:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.None;
                        break;
                    }
                case MessageIcon.Error:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.Hand;
                        break;
                    }
                case MessageIcon.Hand:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.Hand;
                        break;
                    }
                case MessageIcon.Exclamation:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.Exclamation;
                        break;
                    }
                case MessageIcon.Stop:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.Hand;
                        break;
                    }
                case MessageIcon.Warning:
                    {
                        dialogButtons = MessageBoxButtons.OK;
                        dialogIcon = MessageBoxIcon.Asterisk;
                        break;
                    }
                case MessageIcon.Question:
                    {
                        dialogButtons = MessageBoxButtons.YesNo;
                        dialogIcon = MessageBoxIcon.Question;
                        break;
                    }
                case MessageIcon.Information:
                    {
                        dialogButtons = MessageBoxButtons.YesNo;
                        dialogIcon = MessageBoxIcon.Question;
                        break;
                    }
            }
            return MessageBox.Show(ShowContent, ShowTitle, dialogButtons, dialogIcon, MessageBoxDefaultButton.Button1);
        }
    }
}
