using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataStore;
using NetToolKit;
using Timer = System.Windows.Forms.Timer;

namespace ControlsLib
{
	/// <summary>
	/// Rotary dial. The face is either the image or concentric circles with light rays, and it is
	/// drawn in DrawStatic. The notches turn with Value and are drawn in DrawDynamic.
	/// </summary>
	public class Dial : CircularControl
	{
		System.Drawing.Color	externalCircleBorderColor = Color.Black;
		Color	externalCircleColor = Color.SlateGray;
		int		externalCircleRadius = 45;
		Color	internalCircleBorderColor = Color.Transparent;
		Color	internalCircleColor = Color.LightGray;
		int		internalCircleRadius = 25;
		Color	lightCircleColor = Color.Gainsboro;
		Image	dialImage = null;
		Color	imageTransparentColor = Color.Transparent;
		ImagePosition imagePosition = ImagePosition.DialCenter;
		bool	showNotches = true;
		int		notchesCount = 5;
		Color	notchesColor = Color.Black;

		private SolidBrush ExtCirBrush;
		private SolidBrush InternalCirBrush;

		private Pen ExtCirBdrPen;
		private Pen InternalCirBdrPen;
		private Pen LightCirPen;
		private Pen NotchesPen;

		protected override void DrawStatic(Graphics g)
		{
			if (dialImage != null)
			{
				ImageAttributes attr = new ImageAttributes();

				// The low and high keys are the same colour, so only pixels of exactly
				// ImageTransparentColor become transparent.
				attr.SetColorKey(ImageTransparentColor, ImageTransparentColor);

				switch (this.ImagePosition)
				{
					case ImagePosition.Stretch:
						g.DrawImage(
							dialImage,
							WorkRectangle,
							0, 0, dialImage.Width, dialImage.Height,
							GraphicsUnit.Pixel,
							attr);
						break;

					// The source rectangle equals the destination, so the image is drawn at 1:1
					// scale and only its part at WorkRectangle's offset and size is shown.
					case ImagePosition.Normal:
						g.DrawImage(
							dialImage,
							WorkRectangle,
							WorkRectangle.X, WorkRectangle.Y, WorkRectangle.Width, WorkRectangle.Height,
							GraphicsUnit.Pixel,
							attr);
						break;

					// The image is unscaled and centred in WorkRectangle. A 200x200 work area at
					// 0,0 with a 50x30 image gives (75, 85, 50, 30).
					case ImagePosition.ControlCenter:

						Rectangle rec = new Rectangle(
							Round(WorkRectangle.X + WorkRectangle.Width / 2 - dialImage.Width / 2),
							Round(WorkRectangle.Y + WorkRectangle.Height / 2 - dialImage.Height / 2),
							dialImage.Width,
							dialImage.Height);

						g.DrawImage(
							dialImage,
							rec,
							0, 0, dialImage.Width, dialImage.Height,
							GraphicsUnit.Pixel,
							attr);
						break;

					// Same as ControlCenter, but centred on CenterPoint instead of the work-area
					// centre.
					case ImagePosition.DialCenter:

						rec = new Rectangle(
							Round(CenterPoint.X - dialImage.Width / 2),
							Round(CenterPoint.Y - dialImage.Height / 2),
							dialImage.Width,
							dialImage.Height);

						g.DrawImage(
							dialImage,
							rec,
							0, 0, dialImage.Width, dialImage.Height,
							GraphicsUnit.Pixel,
							attr);
						break;
				}
			}
			else
			{
				// Each layer is skipped when its colour is Color.Transparent. Color equality also
				// compares the name, so a colour built with alpha 0 does not match and is still
				// drawn.
				if (externalCircleColor != Color.Transparent)
				{
					ExtCirBrush = GlobalFunctions.GetBrush(externalCircleColor);
					g.FillEllipse(ExtCirBrush,
						new VectorRectangle(
							CenterPoint.X - externalCircleRadius,
							CenterPoint.Y - externalCircleRadius,
							2 * externalCircleRadius,
							2 * externalCircleRadius).Truncate());
				}

				if (externalCircleBorderColor != Color.Transparent)
				{
					ExtCirBdrPen = GlobalFunctions.GetPen(externalCircleBorderColor, 1);
					g.DrawEllipse(ExtCirBdrPen,
						new VectorRectangle(
							CenterPoint.X - externalCircleRadius,
							CenterPoint.Y - externalCircleRadius,
							2 * externalCircleRadius,
							2 * externalCircleRadius).Truncate());
				}

				// Ten pairs of opposite rays run from the inner radius to the outer one. They
				// cover 120° to 147° in 3° steps, plus the same set turned by 180° (300° to 327°).
				// The factor is π/180, which converts degrees to radians.
				LightCirPen = GlobalFunctions.GetPen(lightCircleColor, 1);

				decimal ang = 120;
				decimal inc = 3;
				for (int i = 0; i < 10; i++)
				{
					Vector point1 = Vector.FromPolar(this.InternalCircleRadius, ang * 0.0174532925199433m);
					Vector point2 = Vector.FromPolar(this.ExternalCircleRadius, ang * 0.0174532925199433m);
					point1.X = point1.X + CenterPoint.X;
					// Screen Y grows downward, so the polar Y is subtracted from the centre to
					// make positive angles go up the screen.
					point1.Y = CenterPoint.Y - point1.Y;
					point2.X = point2.X + CenterPoint.X;
					point2.Y = CenterPoint.Y - point2.Y;
					g.DrawLine(LightCirPen, Round(point1.X), Round(point1.Y), Round(point2.X), Round(point2.Y));

					point1 = Vector.FromPolar(this.InternalCircleRadius, (ang + 180) * 0.0174532925199433m);
					point2 = Vector.FromPolar(this.ExternalCircleRadius, (ang + 180) * 0.0174532925199433m);
					point1.X = point1.X + CenterPoint.X;
					point1.Y = CenterPoint.Y - point1.Y;
					point2.X = point2.X + CenterPoint.X;
					point2.Y = CenterPoint.Y - point2.Y;
					g.DrawLine(LightCirPen, Round(point1.X), Round(point1.Y), Round(point2.X), Round(point2.Y));

					ang += inc;
				}

				// The inner disc is painted after the rays so it sits over their inner ends. Keep
				// this order.
				if (internalCircleColor != Color.Transparent)
				{
					InternalCirBrush = GlobalFunctions.GetBrush(internalCircleColor);
					g.FillEllipse(InternalCirBrush,
						new VectorRectangle(
							CenterPoint.X - internalCircleRadius,
							CenterPoint.Y - internalCircleRadius,
							2 * internalCircleRadius,
							2 * internalCircleRadius).Truncate());
				}

				if (internalCircleBorderColor != Color.Transparent)
				{
					InternalCirBdrPen = GlobalFunctions.GetPen(internalCircleBorderColor, 1);
					g.DrawEllipse(InternalCirBdrPen,
						new VectorRectangle(
							CenterPoint.X - internalCircleRadius,
							CenterPoint.Y - internalCircleRadius,
							2 * internalCircleRadius,
							2 * internalCircleRadius).Truncate());
				}
			}

			// The base drawing comes last and therefore lies on top of the face.
			base.DrawStatic(g);
		}

		protected override void DrawDynamic(Graphics g)
		{
			if (ShowNotches)
			{
				for (int i = 0; i < NotchesCount; i++)
				{
					// Notches are 360/NotchesCount degrees apart and shifted by the angle of
					// Value, so they turn with it; 5 notches are 72° apart. With NotchesCount zero
					// or negative the loop does not run, so the division is never reached.
					decimal ang = 360 / (decimal)NotchesCount
						* (decimal)i + ValueToAngle(Value);
					// ToPoint takes a value rather than an angle, so the angle is converted back
					// first.
					Vector point1 = ToPoint(AngleToValue(ang), internalCircleRadius);
					Vector point2 = ToPoint(AngleToValue(ang), externalCircleRadius);

					NotchesPen = GlobalFunctions.GetPen(NotchesColor, 1);

					g.DrawLine(NotchesPen, Round(point1.X), Round(point1.Y), Round(point2.X), Round(point2.Y));
				}
			}

			base.DrawDynamic(g);
		}

		/// <summary>
		/// Face properties call InvalidateStatic because the face is drawn in DrawStatic. Notch
		/// properties call Invalidate because notches are drawn in DrawDynamic. Setting an equal
		/// value does nothing.
		/// </summary>
		public Color ExternalCircleBorderColor
		{
			get { return externalCircleBorderColor; }
			set
			{
				if (externalCircleBorderColor != value)
				{
					externalCircleBorderColor = value;
					InvalidateStatic();
				}
			}
		}
		public Color ExternalCircleColor
		{
			get { return externalCircleColor; }
			set
			{
				if (externalCircleColor != value)
				{
					externalCircleColor = value;
					InvalidateStatic();
				}
			}
		}
		public int ExternalCircleRadius
		{
			get { return externalCircleRadius; }
			set
			{
				if (externalCircleRadius != value)
				{
					externalCircleRadius = value;
					InvalidateStatic();
				}
			}
		}
		public Color InternalCircleBorderColor
		{
			get { return internalCircleBorderColor; }
			set
			{
				if (internalCircleBorderColor != value)
				{
					internalCircleBorderColor = value;
					InvalidateStatic();
				}
			}
		}
		public Color InternalCircleColor
		{
			get { return internalCircleColor; }
			set
			{
				if (internalCircleColor != value)
				{
					internalCircleColor = value;
					InvalidateStatic();
				}
			}
		}
		public int InternalCircleRadius
		{
			get { return internalCircleRadius; }
			set
			{
				if (internalCircleRadius != value)
				{
					internalCircleRadius = value;
					InvalidateStatic();
				}
			}
		}
		public Color LightCircleColor
		{
			get { return lightCircleColor; }
			set
			{
				if (lightCircleColor != value)
				{
					lightCircleColor = value;
					InvalidateStatic();
				}
			}
		}
		public Image DialImage
		{
			get { return dialImage; }
			set
			{
				if (dialImage != value)
				{
					dialImage = value;
					InvalidateStatic();
				}
			}
		}
		public Color ImageTransparentColor
		{
			get { return imageTransparentColor; }
			set
			{
				if (imageTransparentColor != value)
				{
					imageTransparentColor = value;
					InvalidateStatic();
				}
			}
		}
		public ImagePosition ImagePosition
		{
			get { return imagePosition; }
			set
			{
				if (imagePosition != value)
				{
					imagePosition = value;
					InvalidateStatic();
				}
			}
		}
		public bool ShowNotches
		{
			get { return showNotches; }
			set
			{
				if (showNotches != value)
				{
					showNotches = value;
					Invalidate();
				}
			}
		}
		public int NotchesCount
		{
			get { return notchesCount; }
			set
			{
				if (notchesCount != value)
				{
					notchesCount = value;
					Invalidate();
				}
			}
		}
		public Color NotchesColor
		{
			get { return notchesColor; }
			set
			{
				if (notchesColor != value)
				{
					notchesColor = value;
					Invalidate();
				}
			}
		}
		protected override Size DefaultControlSize
		{
			get { return new Size(200, 200); }
		}
		public override void InitialControl()
		{
			this._WriteDesignTimeValue();
		}
		public override void UpdateBinding(object value)
		{
			// The value must be a boxed double, or the cast throws InvalidCastException. Anything
			// at or above DEC_ERROR_DATA is stored as that marker. When CanUpdate is false the
			// value is not applied, and CheckStartWait only learns whether the incoming value
			// matches the current one.
			if (CanUpdate)
			{
				if ((double)value >= (double)DataStore.GlobalFunctions.DEC_ERROR_DATA)
					this.Value = DataStore.GlobalFunctions.DEC_ERROR_DATA;
				else
					this.Value = (decimal)(double)value;
			}
			else this.CheckStartWait(this.Value == (decimal)(double)value);
		}
	}
}
