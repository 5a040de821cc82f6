namespace ControlsLib
{
    /// <summary>
    /// Linear slider; drawing and dragging come from LinearControl and ValuePresenter.
    /// </summary>
    public class Slider : LinearControl
    {
    }
}
