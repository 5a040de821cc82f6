using System;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Full-screen panel below the title bar; PR20_Global.ResizeCtrl gives it the whole screen
    /// width and the height under the title on the 6-channel model.
    /// </summary>
    public class ControlDlg : UserControl
    {
        public ControlDlg()
        {
        }
    }
}
