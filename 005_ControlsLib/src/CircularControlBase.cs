using System;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// Angles are in degrees. The scale spans TotalAngle from StartAngle. The defaults, 270 from
	/// 315, end at 225.
	/// </summary>
	public abstract class CircularControlBase : ValuePresenter
	{

		#region Data

		int totalAngle = 270;
		int startAngle = 315;
		bool reverseScale = true;
		System.Drawing.Size center = new System.Drawing.Size(0,0);

		public int TotalAngle
		{
			set
			{
				// Normalised to 1..360: 0 gives 1, 720 gives 360, -90 gives 270, and 400 gives 40.
				if(value==0)
					value = 1;
				else if(value%360==0)
					value = 360;
				else
					value = ((value%360)+360)%360;

				if(totalAngle != value)
				{
					totalAngle = value;
					InvalidateStatic();
				}
			}
			get
			{	
				return totalAngle;
			}
		}

		public int StartAngle
		{
			set
			{
				// Wrapped into 0..359, so -45 becomes 315.
				value = ((value%360)+360)%360;
				if(startAngle != value)
				{
					startAngle = value;
					InvalidateStatic();
				}
			}
			get
			{	
				return startAngle;
			}
		}

		public int EndAngle
		{
			set
			{
				// Sets the span, not the start. With start 315, end 90 gives a total of 90 - 315 +
				// 360 = 135.
				if(startAngle+totalAngle != value)
					if(value>=startAngle)
						TotalAngle = value - startAngle;
					else
						TotalAngle = value - startAngle + 360;
			}
			get
			{	
				return (startAngle+totalAngle) % 360;
			}
		}

		public bool ReverseScale
		{
			set
			{
				if(value != reverseScale)
				{
					reverseScale = value;
					InvalidateStatic();
				}
			}
			get
			{
				return reverseScale;
			}
		}

		public System.Drawing.Size Center
		{
			set
			{
				if(center !=value)
				{
					center = value;
					InvalidateStatic();
				}
			}
			get
			{
				return center;
			}
		}

		protected Vector CenterPoint
		{
			get
			{
				// The middle of the control shifted by the Center offset.
				return new Vector(Width / 2, Height / 2) + new Vector(Center);
			}
		}

		public int CurrentAngle
		{
			set
			{
				Value = AngleToValue(value);
			}
			get
			{
				// Not reduced modulo 360: start 315 at half scale gives 450.
				return StartAngle + Round(ValueToPercent(Value) * TotalAngle);
			}
		}
		#endregion

		protected decimal AngleToValue(decimal angle)
		{
			// Angles in the gap below the start, up to half the gap, are lifted by 360. With start
			// 315 and total 270, angle 45 becomes 405, which maps to one third of the range.
			if (angle < StartAngle - (360 - totalAngle)/2)
				angle += 360;
			return Minimum + (Maximum-Minimum) * ((angle-StartAngle)/totalAngle);
		}

		protected decimal PercentToAngle(decimal value)
		{
			return StartAngle + value * TotalAngle;	
		}

		protected decimal ValueToAngle(decimal value)
		{
			return PercentToAngle(ValueToPercent(value));
		}

		protected override Vector ToPoint(decimal value)
		{
			return ToPoint(value,10);
		}

		protected Vector ToPoint(decimal value, decimal radius)
		{
			decimal a;
			// A reversed scale puts Minimum at StartAngle + TotalAngle.
			if(reverseScale)
				a = StartAngle + TotalAngle* (1-ValueToPercent(value));
			else
				a = StartAngle + TotalAngle* ValueToPercent(value);
			Vector v = Vector.FromPolar(radius,a*(decimal)(Math.PI/180));
			v.X += CenterPoint.X;
			// Screen y grows downward, so the polar y is subtracted from the centre.
			v.Y = CenterPoint.Y - v.Y;
			return v;

		}

		protected override decimal ToValue(Vector v)
		{
			decimal x = v.X - CenterPoint.X;
			decimal y = v.Y - CenterPoint.Y;
			decimal theta;
			if(x==0)
			{
				theta = (y<0) ? 90 : -90;
				
			}
			else
			{
				// y is negated for the downward screen axis. theta ends up in -180..180.
				decimal alpha = (decimal) (Math.Atan((double)-y/(double)x) *180 / Math.PI);
				theta = (x>0) ? alpha : ((y>0) ? alpha - 180 : alpha + 180);
			}
			// Angle measured from StartAngle, wrapped into 0..359.
			decimal angle = (theta+360)%360 - startAngle + 360;
			angle %= 360;
			decimal percent = angle / totalAngle;
			if(reverseScale)
				percent = 1 - percent;

			// Points in the gap or on an end are mapped to the nearer end. The test is whether the
			// point lies on the same side as Minimum of the line through the centre and the
			// mid-scale point.
			if(percent>0 && percent<1)
				return PercentToValue(percent);
			else
			{
				Vector center = ToPoint((Maximum+Minimum)/2);
				bool p1;
				bool p2;
				if(center.X != CenterPoint.X)
				{
					decimal slope = (center.Y-CenterPoint.Y) / (center.X-CenterPoint.X);
					p1 = (v.X-CenterPoint.X) * slope + CenterPoint.Y < v.Y;
					v = ToPoint(Minimum);
					p2 = (v.X-CenterPoint.X) * slope + CenterPoint.Y < v.Y;
				}
				else
				{
					p1 = v.X < CenterPoint.X;
					// Handles the case where the mid-scale line is vertical and has no slope.
					p2 = ToPoint(Minimum).X < CenterPoint.X;
				}
				bool p3 = (p1 && p2) || (!p1 && !p2);

				if(p3)
					return Minimum;
				return Maximum;
			}
		}

		protected CircularControlBase()
		{

		}
	}

}
