/*
 * Circular gauge that draws a filled, bordered background circle under the inherited scale and
 * pointer. Its constructor sets the scale to reversed, with start angle 310 and total angle 290.
 * UpdateBinding turns a bound double into the decimal Value, or into the error value when it
 * reaches DEC_ERROR_DATA. When the control is not in a state to update, it only reports whether
 * the value has changed.
 */
using System;
using System.Drawing;
using DataStore;

namespace ControlsLib
{
    public class Meter : CircularControl
    {
        #region build-in properties
        #endregion
        private SolidBrush CirBrush;
        private Pen BdrCirPen;

        /// <summary>
        /// Initializes a new Meter
        /// </summary>
        public Meter()
        {
            ReverseScale = true;
            StartAngle = 310;
            TotalAngle = 290;
        }

        #region draw

        /// <summary>
        /// Draws the static part of the control (background, graduations, circle,..)
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawStatic(Graphics g)
        {
            //draw circle
            CirBrush = GlobalFunctions.GetBrush(CircleColor);
            BdrCirPen = GlobalFunctions.GetPen(BorderCircleColor, 1f);

            // Fill and border use the same square of side 2 * CircleRadius centred on CenterPoint.
            // For example, centre (100, 100) with radius 90 gives (10, 10, 180, 180).
            if (CircleColor != Color.Transparent)
                g.FillEllipse(CirBrush, new VectorRectangle(CenterPoint.X - CircleRadius, CenterPoint.Y - CircleRadius, 2 * CircleRadius, 2 * CircleRadius).Truncate());
            if (BorderCircleColor != Color.Transparent)
                g.DrawEllipse(BdrCirPen, new VectorRectangle(CenterPoint.X - CircleRadius, CenterPoint.Y - CircleRadius, 2 * CircleRadius, 2 * CircleRadius).Truncate());

            // The scale is drawn after the circle so that ticks and labels appear on top of it.
            base.DrawStatic(g);
        }
        #endregion

        #region circle
        //colors

        private Color borderCircleolor = Color.Black;

        /// <summary>
        /// Gets or sets the color of the circle border
        /// </summary>
        public Color BorderCircleColor
        {
            set
            {
                if (borderCircleolor != value)
                {
                    borderCircleolor = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return borderCircleolor;
            }
        }

        private Color circleolor = Color.LightSkyBlue;

        /// <summary>
        /// Gets or sets the color of the circle background 
        /// </summary>
        public Color CircleColor
        {
            set
            {
                if (circleolor != value)
                {
                    circleolor = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return circleolor;
            }
        }

        //geometry and texture

        private int ircleRadius = 90;

        /// <summary>
        /// Gets or sets radius of the circle 
        /// </summary>
        public int CircleRadius
        {
            set
            {
                if (ircleRadius != value)
                {
                    ircleRadius = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return ircleRadius;
            }
        }
        #endregion

        protected override Size DefaultControlSize
        {
            get { return new Size(200, 200); }
        }

        /// <summary>
        /// Initialization only writes the design-time values.
        /// </summary>
        public override void InitialControl()
        {
            _WriteDesignTimeValue();
        }

        public override void UpdateBinding(object value)
        {
            // The bound object is unboxed as a double, so any other boxed type makes this cast
            // throw.
            IsError = ((double)value >= (double)DataStore.GlobalFunctions.DEC_ERROR_DATA);
            // The value is applied when updates are allowed, when the control is indicator-only,
            // or on error. Otherwise Value is left as it is, and CheckStartWait receives whether
            // Value already equals the new value at Decimal precision.
            if (CanUpdate || IsIndicatorOnly || IsError)
            {
                if (IsError)
                    this.Value = DataStore.GlobalFunctions.DEC_ERROR_DATA;
                else
                    this.Value = (decimal)(double)value;
            }
            else
                CheckStartWait(IsEqual(this.Value, (decimal)(double)value, Decimal));
            
            // The base binding update runs in every branch.
            base.UpdateBinding(value);
        }

    }
}
