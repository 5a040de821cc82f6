namespace ControlsLib
{
    /// <summary>
    /// The native edit box that a ControlsLib.TextBox shows while the user types.
    /// </summary>
    public class MyTextBox : System.Windows.Forms.TextBox
    {
    }
}
