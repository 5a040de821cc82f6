namespace ControlsLib
{
    /// <summary>
    /// RecipeView's "saving" notice: DataStore's MyMsgDlg, shown with Show and taken away with
    /// HideDlg, with the one-line setter RecipeView calls.
    /// </summary>
    public class MessageDlg : DataStore.MyMsgDlg
    {
        public void ChangeText(string Msg)
        {
            SetText("", Msg);
        }
    }
}
