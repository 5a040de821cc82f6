using System;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// Base of the ControlsLib dialogs (NumericDlg, SetTextDlg, NewRecordDlg, UserDlg). While shown,
    /// a dialog is listed in GlobalFunctions.ModalDlgs, so the automatic logout (007 Idle) can close
    /// it with LeaveDlg. A dialog names its cancel button in m_BtnCancel.
    /// </summary>
    public class DlgBase : Form
    {
        public Control m_BtnCancel = null;
        /// <summary> Set by the dialogs that are centred on the screen. </summary>
        public bool m_MiddleCenter = false;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!GlobalFunctions.ModalDlgs.Contains(this))
                GlobalFunctions.ModalDlgs.Add(this);
        }

        protected override void OnClosed(EventArgs e)
        {
            GlobalFunctions.ModalDlgs.Remove(this);
            base.OnClosed(e);
        }

        /// <summary> Closes the dialog as cancelled. </summary>
        public virtual void LeaveDlg()
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
