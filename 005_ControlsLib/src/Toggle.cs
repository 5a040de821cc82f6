namespace ControlsLib
{
    /// <summary>
    /// Two-state switch; clicking and writing the tag come from SwitchBase.
    /// </summary>
    public class Toggle : SwitchBase
    {
    }
}
