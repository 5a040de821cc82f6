namespace ControlsLib
{
    /// <summary>
    /// Base of MyPicture: a picture that shows the bitmap of its band (chosen by the tag value, as
    /// for any AnimateBase); its ImageLayouts tell BitmapCtrl and BandData how a band picture is
    /// placed in the control.
    /// </summary>
    public class PictureBox : AnimateBase
    {
        public enum ImageLayouts
        {
            None,
            Center,
            Stretch,
        }
    }
}
