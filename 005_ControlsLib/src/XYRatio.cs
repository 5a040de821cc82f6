namespace ControlsLib
{
    /// <summary>
    /// Holds X and Y ratios. Both start at 0 and are not checked.
    /// </summary>
    public class XYRatio
    {
        double m_rx = 0;
        double m_ry = 0;
        public double rX
        {
            get
            {
                return m_rx;
            }
            set
            {
                m_rx = value;
            }
        }
        public double rY
        {
            get
            {
                return m_ry;
            }
            set
            {
                m_ry = value;
            }
        }
        public XYRatio()
        {
        }
    }
}
