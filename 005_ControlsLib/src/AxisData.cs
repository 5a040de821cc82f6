/*
 * Holds the settings for one chart axis: how many divisions and subdivisions it has, its low and
 * high range, how many decimals to show, and its unit text. The defaults are 5 divisions, 2
 * subdivisions, a range of 0 to 100 and 1 decimal. XYChart keeps one instance for each axis.
 */
using System;
using System.ComponentModel;

namespace ControlsLib
{
    [Category("ControlsLib"), Description("Axis property for XY curve")]
    public class AxisData
    {
        /// <summary>
        /// The Divisions and SubDivisions setters ignore zero, so through them these two fields
        /// never become zero. The six-argument constructor copies every value as given, including
        /// zero. Negative values are accepted everywhere.
        /// </summary>
        private int m_Divs = 5;
        private int m_SubDivs = 2;
        private double _RngL = 0.0;
        private double _RngH = 100.0;
        private int m_Dec = 1;
        private string m_unit = "";

        public AxisData()
        {
        }
        #region Constructor
        /// <summary>
        /// Stores each argument unchecked. Unlike the property setters, it accepts zero divisions
        /// or subdivisions.
        /// </summary>
        public AxisData(int Div, int SubDiv, double RngLo, double RngHi, int Dec, string unit)
        {
            m_Divs = Div;
            m_SubDivs = SubDiv;
            _RngL = RngLo;
            _RngH = RngHi;
            m_Dec = Dec;
            m_unit = unit;
        }
        #endregion
        #region Properties
        public int Divisions
        {
            set
            {
                // A zero assignment is dropped silently and the previous count stays.
                if (value == 0) return;
                m_Divs = value;
            }
            get
            {
                return m_Divs;
            }
        }

        public int SubDivisions
        {
            set
            {
                if (value == 0) return;
                m_SubDivs = value;
            }
            get
            {
                return m_SubDivs;
            }
        }

        public double RangeLow
        {
            set
            {
                _RngL = value;
            }
            get
            {
                return _RngL;
            }
        }

        public double RangeHi
        {
            set
            {
                _RngH = value;
            }
            get
            {
                return _RngH;
            }
        }

        public int Decimal
        {
            set
            {
                m_Dec = value;
            }
            get
            {
                return m_Dec;
            }
        }

        public string Unit
        {
            set
            {
                m_unit = value;
            }
            get
            {
                return m_unit;
            }
        }
        #endregion
    }
}
