using System.Drawing;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Base of the recorder's modal dialogs. DataStore.DlgBase lists a shown dialog in
    /// GlobalFunctions.ModalDlgs, so the auto-logout (IdleCtrl) can close it with LeaveDlg,
    /// newest first.
    /// </summary>
    public class DlgBase : DataStore.DlgBase
    {
        protected MyButton BtnCancel = null;

        public DlgBase()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            Font = PR20_Global.CfgFont;
        }

        /// <summary>
        /// Adds a soft key of the usual size at (x, y); OK-like keys close the dialog through the
        /// handler given.
        /// </summary>
        protected MyButton AddBtn(string Text, int x, int y, ControlsLib.Button.MyClickDelegate OnClick)
        {
            MyButton Btn = new MyButton();
            Btn.Size = new Size(100, 50);
            Btn.Location = new Point(x, y);
            Btn.BackColor = Color.Silver;
            Btn.Font = Font;
            Btn.SetText(Text);
            Btn.ButtonClicked += OnClick;
            Controls.Add(Btn);
            return Btn;
        }

        /// <summary>
        /// A touch on a page inside the dialog is user activity: the idle timers start again.
        /// </summary>
        public void MoseDownHandler()
        {
            AllIdleCtrl.Reset();
        }
    }
}
