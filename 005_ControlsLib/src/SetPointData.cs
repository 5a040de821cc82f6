using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// SetPointData Class for spare tag list & plot
    /// </summary>
    public class SetPointData
    {
        private double  m_Sp = 0;
        /// <summary>
        /// The default plot colour is yellow and the default set-point value is 0.
        /// </summary>
        private Color   m_Color = Color.Yellow;

        #region Public Constructor
        /// <summary>
        /// Creates a default SetPointData instance.
        /// </summary>
        public SetPointData()
        {
            
        }
        /// <summary>
        /// Creates a new SetPointData with the specified parameters.
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="cl"></param>
        public SetPointData(double sp, Color cl)
        {
            m_Sp = sp;
            m_Color = cl;
        } 
        #endregion
        #region Public Property
        public double SetPoint
        {
            get
            {
                return m_Sp;
            }
            set
            {
                m_Sp = value;
            }
        }
        public Color Color
        {
            get
            {
                return m_Color;
            }
            set
            {
                m_Color = value;
            }
        }
        #endregion
    }
}
