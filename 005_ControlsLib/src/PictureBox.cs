namespace ControlsLib
{
    /// <summary>
    /// Base of MyPicture; its ImageLayouts tell BitmapCtrl and BandData how a band picture is
    /// placed in the control.
    /// </summary>
    public class PictureBox : AlphaControl
    {
        public enum ImageLayouts
        {
            None,
            Center,
            Stretch,
        }
    }
}
