using System;
using System.Windows.Forms;
using System.Drawing;
namespace ControlsLib
{
	/// <summary>
	/// Base for widgets that map a decimal Value to a position on screen and back. Subclasses
	/// supply ToValue and ToPoint.
	/// </summary>
	public abstract class ValuePresenter : Widget
	{
		#region Fields
        bool dragging = false;
        decimal value = 0;
        decimal step = 0;
        decimal maximum = 100;
        string format = "0.##";
        decimal minimum = 0;
        bool isIndicatorOnly = false;

		#endregion		
		#region Methods
        /// <summary>
        /// Converts the any point to current value.
        /// Depends on the object's appearence.
        /// </summary>
        protected abstract decimal ToValue(Vector v);
        /// <summary>
        /// Converts value to any point.
        /// </summary>
        protected abstract Vector ToPoint(decimal value);
        /// <summary>
        /// Convers numeric value to a string.
        /// </summary>
        protected string FormatValue(decimal value)
        {
            return value.ToString(format);
        }
        /// <summary>
        /// Converts current control value to the 0..1 range.
        /// </summary>
        protected decimal ValueToPercent(decimal value)
        {
            // Maps Minimum to 0 and Maximum to 1. With Minimum 20 and Maximum 120, a value of 70
            // gives 0.5. Maximum must differ from Minimum, because decimal division by zero throws
            // DivideByZeroException.
            return (value - Minimum) / (Maximum - Minimum);
        }
        /// <summary>
        /// Converts relative value (0..1) to the control current value.
        /// </summary>
        protected decimal PercentToValue(decimal value)
        {
            // Inverse of ValueToPercent. Fractions outside 0..1 give values outside the range, and
            // the Value setter then clamps them.
            return Minimum + value * (Maximum - Minimum);
        }
	    #region MouseHandlers
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Cleared before the security check, so a rejected press leaves no pending user-click
            // flag.
            UserClick = false;
            if (!CheckSecurity()) return;
            if (!(IsIndicatorOnly || !Enabled || e.Button != MouseButtons.Left))
            {
                // Capture keeps move and release events coming to this control after the pointer
                // leaves it, so the drag can finish.
                Capture = true;
                dragging = true;
                // Assigning here makes a tap without movement jump straight to the pressed point.
                Value = ToValue(new System.Drawing.Point(e.X - CtrlPos.X, e.Y - CtrlPos.Y));
            }
        }
    
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!(IsIndicatorOnly || !dragging))
            {
                Value = ToValue(new Point(e.X - CtrlPos.X, e.Y - CtrlPos.Y));
            }
        }
    
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!(IsIndicatorOnly  ||
                !dragging ||
                e.Button != MouseButtons.Left))
            {
                Capture = false;
                dragging = false;
                // Set before the last Value assignment. The setter clears it again only if that
                // assignment changes the value.
                UserClick = true;
                Value = ToValue(new Point(e.X - CtrlPos.X, e.Y - CtrlPos.Y));
                // Forced true so the tag is written on release even when the last move already
                // reached this value.
                m_bChanged = true;
                WriteTag();
            }
        }
        #endregion Mouse handlers
	    #region Properties
        /// <summary>
        /// Gets or sets the value for the given control object.
        /// </summary>
        public decimal Value
        {
            get { return value; }
            set
            {
                // Clamping comes before snapping. With Maximum 100 and Step 5, 103 is clamped to
                // 100 and stays 100 after snapping. Snapping gives multiples of Step counted from
                // zero, not from Minimum.
                if (value > maximum)
                    value = maximum;
                if (value < minimum)
                    value = minimum;

                // A Step of 0 turns snapping off. The value is then rounded or truncated to
                // Decimal places, depending on Rounding.
                if (step != 0)
                {
                    value = (decimal)Round(value / step) * step;
                    // A bound that is not a multiple of Step snaps back to the step inside it.
                    if (value > maximum) value -= step;
                    if (value < minimum) value += step;
                }
                else
                {
                    if (Rounding)
                        value = Math.Round(value, Decimal);
                    else
                        value = (decimal)GlobalFunctions.Truncate((double)value, Decimal);

                }
                // ValueChanged, the redraw and the change flag happen only when the adjusted value
                // differs from the stored one.
                if (value != this.value)
                {
                    this.value = value;
                    OnValueChanged(EventArgs.Empty);
                    Refresh();
                    if (UserClick)
                    {
                        UserClick = false;
                    }
                    m_bChanged = true;
                    
                }
            }
        }
        public override void UpdateBinding(object value)
        {
            // Consumes the change flag, so OnChange_Base runs once per change however often the
            // binding is refreshed.
            if (m_bChanged)
            {
                m_bChanged = false;
                OnChange_Base();
            }
        }
        /// <summary>
        /// Gets or sets the vale's increment (i.e. minimal value assigned to the Value property).
        /// </summary>
        public decimal Step
        {
            get { return step; }
            set
            {
                // Negative steps are ignored. A step of 0 is accepted and turns snapping off.
                if (!(step == value || value<0))
                {
                    step = value;
                    UpdateControl();
                }
            }
        }
        /// <summary>
        /// Gets/sets the maximum possible value for the given control.
        /// </summary>
        public decimal Maximum
        {
            get { return maximum; }
            set
            {
                // Changing the range does not re-clamp the current Value. Only the next assignment
                // to Value does that.
                if (maximum != value)
                {
                    maximum = value;
                    InvalidateStatic();
                }
            }
        }
        /// <summary>
        /// Gets/sets the format string for the value string representation.
        /// </summary>
        public string ValueFormat
        {
            get { return format; }
            set
            {
                if (format != value)
                {
                    format = value;
                    InvalidateStatic();
                }
            }
        }
        /// <summary>
        /// Gets or sets the values minimum.
        /// </summary>
        public decimal Minimum
        {
            get { return minimum; }
            set
            {
                if (minimum != value)
                {
                    minimum = value;
                    InvalidateStatic();
                }
            }
        }
        /// <summary>
        /// Gets or sets the value by which the widget is read-only.
        /// If Widget is an indicator only it won't change its appearence as user drags it.
        /// </summary>
        public bool IsIndicatorOnly
        {
            // Blocks mouse input only. Value can still be set from code.
            get { return isIndicatorOnly; }
            set { isIndicatorOnly = value; }
        }
	    #endregion Properties
	    #region Events
        public event EventHandler ValueChanged;
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged!=null)
            {
                ValueChanged(this,e);
            }
        }

	    #endregion Events
		#endregion

    }
}
