namespace ControlsLib
{
    /// <summary>
    /// Linear level gauge; drawing and input come from LinearControl.
    /// </summary>
    public class Level : LinearControl
    {
    }
}
