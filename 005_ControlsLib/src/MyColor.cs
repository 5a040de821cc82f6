using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// Transparent-key colour of a band picture; Color.Transparent keeps BitmapCtrl's default
    /// key colour.
    /// </summary>
    public class MyColor
    {
        private Color m_TransColor;

        public MyColor(Color TransColor)
        {
            m_TransColor = TransColor;
        }

        public Color TransColor
        {
            get { return m_TransColor; }
            set { m_TransColor = value; }
        }
    }
}
