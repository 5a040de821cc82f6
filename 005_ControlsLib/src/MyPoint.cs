namespace ControlsLib
{
    /// <summary>
    /// Defines an ordered pair of integer x- and y-coordinates that defines a point in a two-dimensional plane.
    /// </summary>
    public class MyPoint
    {
        private int m_X;
        private int m_Y;

        #region Public Constructor
        /// <summary>
        /// Creates a default Point instance.
        /// </summary>
        public MyPoint()
        {
            m_X = 0;
            m_Y = 0;
        }

        /// <summary>
        /// Creates a new Point with the specified x- and y- coordinates.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public MyPoint(int x, int y)
        {
            m_X = x;
            m_Y = y;
        }

        /// <summary>
        /// Creates a Point from a Drawing.Point.
        /// </summary>
        /// <param name="Pt"></param>
        public MyPoint(System.Drawing.Point Pt)
        {
            m_X = Pt.X;
            m_Y = Pt.Y;
        }

        /// <summary>
        /// Creates a Point from a Point.
        /// </summary>
        /// <param name="Pt"></param>
        public MyPoint(MyPoint Pt)
        {
            m_X = Pt.X;
            m_Y = Pt.Y;
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Gets or Sets the x-coordinate of the Point.
        /// </summary>
        public int X
        {
            set { this.m_X = value; }
            get { return this.m_X; }
        }

        /// <summary>
        /// Gets or Sets y-coordinate of the Point.
        /// </summary>
        public int Y
        {
            set { this.m_Y = value; }
            get { return this.m_Y; }
        }
        #endregion
    }
}
