using System;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// General Switch widget.
    /// </summary>
    public abstract class SwitchBase : Widget
	{
        #region Variable properies
        bool _checked = false;
        Orientation orientation = Orientation.Vertical;
        bool reverse = false;
        #endregion Variable properies
        #region Events
        /// <summary>
        /// Occurs when the check-state of the control is changed.
        /// </summary>
        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (CheckedChanged != null) CheckedChanged(this, e);
        }
        #endregion Events
        #region Properties
        /// <summary>
        /// Acturally this represents the state of the switch. Stetting this to 'true' will put the widget to the checked state.
        /// As it gets 'true' OnCheckedChanged routine is run. Also in the design mode this property determines one of the two
        /// states of the widget.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Fires only on an actual change. The redraw (on the page, for an alpha switch)
                // is requested before handlers run.
                if (_checked != value)
                {
                    _checked = value;
                    Refresh();
                    OnCheckedChanged(new EventArgs());
                }
            }
        }
        /// <summary>
        /// Switch's orientation.
        /// </summary>
        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (value != orientation)
                {
                    orientation = value;
                    InvalidateStatic();
                }
            }
        }
        protected Direction Direction
        {
            // Opposite mapping to LinearControl: a horizontal switch uses Y here.
            get { if (Orientation == Orientation.Horizontal) return Direction.Y; else return Direction.X; }
        }
        /// <summary>
        /// Determines if the scale goes "from left to right" in terms of values or "from right to left".
        /// </summary>
        public new bool Reverse
        {
            // This member hides an inherited Reverse. Calls through a base-class reference reach
            // the inherited member, not this one.
            get { return reverse; }
            set
            {
                if (value != reverse)
                {
                    reverse = value;
                    InvalidateStatic();
                }
            }
        }
        #endregion Properties
        #region Methods
        protected virtual bool IsCheckedPoint(int x, int y)
        {
            // `<` binds tighter than `^`, so Reverse inverts the result. Horizontal with width 40:
            // x = 10 gives checked, or unchecked when Reverse is set.
            return new Vector(x, y).GetSecondaryValue(Direction) < new Vector(WorkRectangle.Width,WorkRectangle.Height).GetSecondaryValue(Direction)/2 ^ Reverse;
        }
        #endregion Methods
        #region Mouse Events
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left && CheckSecurity())
            {
                // The state changes before the base handler runs, so MouseDown subscribers see the
                // new Checked.
                Checked = IsCheckedPoint(mevent.X, mevent.Y);
            }
            base.OnMouseDown(mevent);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            // The state the press (or drag) left is written to the tag on release.
            if (mevent.Button == MouseButtons.Left && CheckSecurity())
                WriteTag();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Dragging across the midline toggles the switch, raising CheckedChanged on each
            // crossing.
            if (Capture && CheckSecurity())
                Checked = IsCheckedPoint(e.X, e.Y);
            base.OnMouseMove(e);
        }
        protected SwitchBase()
        {
        }

        #endregion Mouse Events


        public double fValue
        {
            get
            {
                return SetBitValue(Checked);
            }
            set
            {
                // Any nonzero value, including negatives and NaN, checks the switch.
                Checked = (value != 0);
            }
        }
    }
}
