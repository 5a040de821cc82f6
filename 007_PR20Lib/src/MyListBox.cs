using System;

namespace PR20_Lib
{
    /// <summary>
    /// List of the dialogs (SetJobDlg, SelectDlg). Arrow keys and the dialogs' Up/Down buttons move
    /// the selection, which is drawn in the list's full width.
    /// </summary>
    public class MyListBox : System.Windows.Forms.ListBox
    {
        public MyListBox()
        {
            IntegralHeight = false;
        }
    }
}
