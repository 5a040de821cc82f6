namespace ControlsLib
{
    /// <summary>
    /// Type of the unused GlobalFunctions.TestDlg field.
    /// </summary>
    public class TestDlgcs
    {
    }
}
