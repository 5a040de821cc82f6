using System;
using System.Drawing;
using DataStore;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for DigitalLED.
	/// </summary>
	public class DigitalLED : Widget
	{
		/// <summary>
		/// Paints Text as digits, so value changes reach the screen only through Text.
		/// </summary>
		private DigitsDisplay digits = new DigitsDisplay();
        private double m_Value = 0;

		public DigitalLED()
		{
			Fore_Color = System.Drawing.SystemColors.ControlText;
			Back_Color = System.Drawing.Color.Black;
			// Goes through the overridden Text setter, so it is formatted with the current Decimal
			// and Rounding.
			Text = "0.00";
		}

		protected override void OnTextChanged(EventArgs e)
        {
			Invalidate();
			base.OnTextChanged (e);
		}

		protected override void DrawDynamic(Graphics g)
		{
			base.DrawDynamic (g);
			Point p = GetDigitsPosition();
			
			digits.PaintString(g, p, Text);
		}

		/// <summary>
		/// Places the digit block in WorkRectangle according to TextAlign, with a 5 px margin.
		/// Centre example: a 200 x 40 rectangle at the origin holding 80 px of digits 20 px high
		/// gives (60, 10). Odd sizes truncate.
		/// </summary>
		private Point GetDigitsPosition()
		{
			Rectangle r = WorkRectangle;
			int cx=0, cy=0;
			const int SPACE = 5;
			int width = digits.GetDigitsWidth(Text);

			switch(TextAlign)
			{
                case TextAlignment.TopLeft:
                case TextAlignment.MiddleLeft:
                case TextAlignment.BottomLeft:
                    cx = SPACE;
                    break;
                case TextAlignment.TopCenter:
                case TextAlignment.MiddleCenter:
                case TextAlignment.BottomCenter:
                    cx = r.Left + r.Width / 2 - width / 2;
                    break;
                case TextAlignment.TopRight:
                case TextAlignment.MiddleRight:
                case TextAlignment.BottomRight:
                    cx = r.Right - width - SPACE;
                    break;
			}

			switch(TextAlign)
			{
                case TextAlignment.BottomLeft:
                case TextAlignment.BottomCenter:
                case TextAlignment.BottomRight:
                    cy = r.Bottom - digits.DigitHeight - SPACE;
                    break;
                case TextAlignment.MiddleLeft:
                case TextAlignment.MiddleCenter:
                case TextAlignment.MiddleRight:
                    cy = r.Top + r.Height / 2 - digits.DigitHeight / 2;
                    break;
                case TextAlignment.TopLeft:
                case TextAlignment.TopCenter:
                case TextAlignment.TopRight:
                    cy = r.Top + SPACE;
                    break;
			}

			return new Point(cx, cy);
		}

		/// <summary>
		/// Get and set the digits control element used in the LCD area.
		/// </summary>
		public DigitsDisplay Digits
		{
			get { return digits; }
			set 
			{ 
				digits = value;
				// A transparent inactive colour is replaced by the control's BackColor.
				if (digits.InactiveColor==Color.Transparent) 
					digits.InactiveColor = BackColor;
				InvalidateStatic();
			}
		}

		protected override Size DefaultControlSize
		{
			get { return new Size(200, 40); }
		}

        /// <summary>
        /// value must be a boxed double, because the unboxing casts throw for any other type.
        /// ERROR_DATA is shown as 9999999999.
        /// </summary>
        public override void UpdateBinding(object value)
        {
            if ((double)value == DataStore.GlobalFunctions.ERROR_DATA)
                this.Text = (Math.Pow(10.0, 10.0) - 1.0).ToString();
            else
                this.Text = GlobalFunctions.GetTagValue(_TagBinding.TagType, this.Decimal, value, this.Rounding, this.DisplayHex);

            // Kept so that a Rounding change can reformat from the number rather than from the
            // text.
            m_Value = (double)value;
        }

        public override bool Rounding
        {
            get{ return base.Rounding; }
            set
            {
                base.Rounding = value;
                Text = GlobalFunctions.GetTrendValue(m_Value, Decimal, Rounding);
            }
        }

		public string Value
		{
            get { return this.Text; }
            set
            {
                Text = value;
                // Text that is not a number leaves the stored number as it is.
                double Number;
                if(double.TryParse(value, out Number))
                    m_Value = Number;
            }
		}

        public override int Decimal
        {
            get
            {
                return base.Decimal;
            }
            set
            {
                base.Decimal = value;
                // Unlike Rounding, this reformats the current text, not m_Value.
                Text = GlobalFunctions.GetTrendValue(Text, Decimal, Rounding, DisplayHex);
            }
        }

		public override string Text
		{
            get
            {
                return base.Text;
            }
            set
            {
                // The stored text is the formatted form. Assigning an identical string skips both
                // formatting and repaint.
                if (base.Text != value)
                {
                    base.Text = GlobalFunctions.GetTrendValue(value, Decimal, Rounding, false);
                    Refresh();
                }
            }
		}
    }
}
