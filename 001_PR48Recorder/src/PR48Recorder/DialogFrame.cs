using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// What the small dialogs built in code (login, new project, event message, log reason) share
    /// around their editors: OK and Cancel at the bottom right, a fixed border without minimise
    /// and maximise boxes, centred on the owner.
    /// </summary>
    internal static class DialogFrame
    {
        /// <summary>
        /// Puts Editors, then OK and Cancel (their tops at Top, Cancel's right edge at Right) into
        /// Dlg, titled by the language key Key, with the client size Size. OK closes the dialog
        /// with DialogResult.OK unless OkCloses is false (the dialog handles OK's click itself).
        /// Returns OK.
        /// </summary>
        public static Button Finish(Form Dlg, Control[] Editors, int Right, int Top, string Key, Size Size, bool OkCloses)
        {
            Button ButtonOk = new Button();
            Button ButtonCancel = new Button();
            ButtonOk.SetBounds(Right - 176, Top, 85, 28);
            ButtonOk.Text = LangFuncs.GetString("OK");
            if (OkCloses)
                ButtonOk.DialogResult = DialogResult.OK;
            ButtonCancel.SetBounds(Right - 85, Top, 85, 28);
            ButtonCancel.Text = LangFuncs.GetString("Cancel");
            ButtonCancel.DialogResult = DialogResult.Cancel;
            Dlg.Controls.AddRange(Editors);
            Dlg.Controls.AddRange(new Control[] { ButtonOk, ButtonCancel });
            Dlg.AcceptButton = ButtonOk;
            Dlg.CancelButton = ButtonCancel;
            Dlg.Text = LangFuncs.GetString(Key);
            Dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            Dlg.MaximizeBox = Dlg.MinimizeBox = false;
            Dlg.StartPosition = FormStartPosition.CenterParent;
            Dlg.ClientSize = Size;
            return ButtonOk;
        }
    }
}
