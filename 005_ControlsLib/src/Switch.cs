using DataStore;
using NetToolKit;
using System.Xml.Serialization;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using System.Drawing;

namespace ControlsLib
{
	/// <summary>
	/// Rocker switch drawn entirely in DrawDynamic. It has a three-band face, an LED and optional
	/// ribs, all placed according to Checked and Reverse.
	/// </summary>
	public class Switch : SwitchBase
	{
		System.Drawing.Size	ledSize = new Size(20, 10);
		Color		activeLedColor = Color.LightGreen;
		Color		inactiveLedColor = Color.Green;
		int			depth = 4;
		FaceStyle	faceStyle = FaceStyle.RaisedNotch;
		Color		darkColor = Color.Gray;
		Color		middleColor = Color.DarkGray;
		Color		lightColor = Color.Silver;
		Color		lightLightColor = Color.Gainsboro;
		Color		notchLightColor = SystemColors.ControlLightLight;
		Color		notchDarkColor = SystemColors.ControlDark;

		private SolidBrush LightBrush;
		private SolidBrush LightLightBrush;
		private SolidBrush DarkBrush;
		private SolidBrush MiddleBrush;
		private SolidBrush LbBrush;

		protected override void DrawDynamic(Graphics g)
		{
			base.DrawDynamic(g);

			// True when exactly one of Checked and Reverse is set. It selects which band layout is
			// drawn.
			bool aux3 = (Checked && !Reverse) || (!Checked && Reverse);

			VectorRectangle vr = WorkRectangle;

			Vector ppoint = new Vector(Direction, vr.X, vr.Y);
			Vector pdim = new Vector(Direction, vr.Width, vr.Height);

			// For a 40x100 work area and depth 4: pTDim0 is 40x50 (half height), pTDim1 is 40x46
			// (half minus depth) and pTDim2 is 40x4 (the depth strip).
			Vector pTDim0 = new Vector(Direction, pdim.X, pdim.Y / 2);
			Vector pTDim1 = new Vector(Direction, pdim.X, pdim.Y / 2 - depth);
			Vector pTDim2 = new Vector(Direction, pdim.X, depth);

			LightBrush = GlobalFunctions.GetBrush(this.LightColor);
			LightLightBrush = GlobalFunctions.GetBrush(this.LightLightColor);
			DarkBrush = GlobalFunctions.GetBrush(this.DarkColor);
			MiddleBrush = GlobalFunctions.GetBrush(this.MiddleColor);

			// With the example sizes: 0-50 light, 50-96 light-light, and the strip 96-100 dark.
			if (aux3)
			{
				Vector ppoint0 = new Vector(Direction, ppoint.X, ppoint.Y + pdim.Y / 2);
				Vector ppoint2 = new Vector(Direction, ppoint.X, ppoint.Y + pdim.Y - depth);

				VectorRectangle VR0 = new VectorRectangle(ppoint, pTDim0).PositiveRectangle();
				VectorRectangle VR1 = new VectorRectangle(ppoint0, pTDim1).PositiveRectangle();
				VectorRectangle VR2 = new VectorRectangle(ppoint2, pTDim2).PositiveRectangle();

				g.FillRectangle(LightBrush, VR0.Round());
				g.FillRectangle(LightLightBrush, VR1.Round());
				g.FillRectangle(DarkBrush, VR2.Round());
			}
			else
			{
				// Mirror layout: the strip 0-4 is light-light, 4-50 middle, and 50-100 light.
				Vector ppoint0 = new Vector(Direction, ppoint.X, ppoint.Y + depth);
				Vector ppoint2 = new Vector(Direction, ppoint.X, ppoint.Y + pdim.Y / 2);

				VectorRectangle VR0 = new VectorRectangle(ppoint, pTDim2).PositiveRectangle();
				VectorRectangle VR1 = new VectorRectangle(ppoint0, pTDim1).PositiveRectangle();
				VectorRectangle VR2 = new VectorRectangle(ppoint2, pTDim0).PositiveRectangle();

				g.FillRectangle(LightLightBrush, VR0.Round());
				g.FillRectangle(MiddleBrush, VR1.Round());
				g.FillRectangle(LightBrush, VR2.Round());
			}

			// The LED colour follows Checked alone, while its position also depends on Reverse.
			if (Checked) LbBrush = GlobalFunctions.GetBrush(ActiveLedColor);
			else LbBrush = GlobalFunctions.GetBrush(InactiveLedColor);

			if (!Reverse)
			{
				// The LED is centred horizontally and 3 px from the top, plus depth when
				// unchecked. A 20x10 LED on a 40-wide face gets x = 10 and y = 3 (checked) or 7
				// (unchecked).
				if (Checked) pTDim0 = new Vector(Direction, ppoint.X + (pdim.X / 2 - ledSize.Width / 2), ppoint.Y + 3);
				else pTDim0 = new Vector(Direction, ppoint.X + (pdim.X / 2 - ledSize.Width / 2), ppoint.Y + 3 + depth);
				pTDim1 = new Vector(Direction, ledSize.Width, ledSize.Height);
			}
			else
			{
				// When reversed, the position is measured from the bottom-right corner with a
				// negative size, mirroring the non-reversed placement.
				if (Checked) pTDim0 = new Vector(Direction, ppoint.X + pdim.X - (pdim.X / 2 - ledSize.Width / 2), ppoint.Y + pdim.Y - 3);
				else pTDim0 = new Vector(Direction, ppoint.X + pdim.X - (pdim.X / 2 - ledSize.Width / 2), ppoint.Y + pdim.Y - 3 - depth);
				pTDim1 = new Vector(Direction, -ledSize.Width, -ledSize.Height);
			}

			VectorRectangle VR4 = new VectorRectangle(pTDim0, pTDim1).PositiveRectangle();
			g.FillRectangle(LbBrush, VR4.Round());

			// Smooth faces stop after the LED; ribs are drawn only for the other styles.
			if (this.faceStyle == FaceStyle.Smooth) return;

			// Ribs run from n2 to n0 every 3 px. For height 100 at Y 0 with depth 4: 54 to 100, or
			// 54 to 96 when checked. When reversed: 4 to 50, or 8 to 50 when checked.
			decimal n0 = pdim.Height;
			decimal n2 = ppoint.Y + pdim.Height / 2 + 4;

			if (Checked) n0 -= depth;

			if (Reverse)
			{
				n0 -= pdim.Height / 2;
				n2 -= pdim.Height / 2;
				if (Checked)
				{
					n0 += depth;
					n2 += depth;
				}
			}

			// Each rib is two 1-px lines, pen2 on row n2 and pen on row n2+1. RaisedNotch swaps
			// the colours so the light row is on top.
			Pen pen = new Pen(this.NotchLightColor);
			Pen pen2 = new Pen(this.NotchDarkColor);
			if (this.faceStyle == FaceStyle.RaisedNotch)
			{
				pen2 = new Pen(this.NotchLightColor);
				pen = new Pen(this.NotchDarkColor);
			}

			for (; n2 <= n0; n2 += 3)
			{
				Vector ppoint1 = new Vector(Direction,
					ppoint.X + 2,
					n2);
				Vector ppoint2 = new Vector(Direction,
					ppoint.X + pdim.Width - 4,
					n2);

				g.DrawLine(pen2,
					(int)ppoint1.X,
					(int)ppoint1.Y,
					(int)ppoint2.X,
					(int)ppoint2.Y);

				ppoint1 = new Vector(Direction,
					ppoint.X + 2,
					n2 + 1);
				ppoint2 = new Vector(Direction,
					ppoint.X + pdim.Width - 4,
					n2 + 1);

				g.DrawLine(pen,
					(int)ppoint1.X,
					(int)ppoint1.Y,
					(int)ppoint2.X,
					(int)ppoint2.Y);
			}
		}
		/// <summary>
		/// Every property calls Invalidate because the whole switch is drawn in DrawDynamic.
		/// </summary>
		public Size LedSize
		{
			get { return ledSize; }
			set
			{
				if (ledSize != value)
				{
					ledSize = value;
					this.Invalidate();
				}
			}
		}
		public Color ActiveLedColor
		{
			get { return activeLedColor; }
			set
			{
				if (activeLedColor != value)
				{
					activeLedColor = value;
					this.Invalidate();
				}
			}
		}
		public Color InactiveLedColor
		{
			get { return inactiveLedColor; }
			set
			{
				if (inactiveLedColor != value)
				{
					inactiveLedColor = value;
					this.Invalidate();
				}
			}
		}
		public int Depth
		{
			get { return depth; }
			set
			{
				if (depth != value)
				{
					depth = value;
					this.Invalidate();
				}
			}
		}
		public FaceStyle FaceStyle
		{
			get { return faceStyle; }
			set
			{
				if (faceStyle != value)
				{
					faceStyle = value;
					this.Invalidate();
				}
			}
		}
		public Color DarkColor
		{
			get { return darkColor; }
			set
			{
				if (darkColor != value)
				{
					darkColor = value;
					this.Invalidate();
				}
			}
		}
		public Color MiddleColor
		{
			get { return middleColor; }
			set
			{
				if (middleColor != value)
				{
					middleColor = value;
					this.Invalidate();
				}
			}
		}
		public Color LightColor
		{
			get { return lightColor; }
			set
			{
				if (lightColor != value)
				{
					lightColor = value;
					this.Invalidate();
				}
			}
		}
		public Color LightLightColor
		{
			get { return lightLightColor; }
			set
			{
				if (lightLightColor != value)
				{
					lightLightColor = value;
					this.Invalidate();
				}
			}
		}
		public Color NotchLightColor
		{
			get { return notchLightColor; }
			set
			{
				if (notchLightColor != value)
				{
					notchLightColor = value;
					this.Invalidate();
				}
			}
		}
		public Color NotchDarkColor
		{
			get { return notchDarkColor; }
			set
			{
				if (notchDarkColor != value)
				{
					notchDarkColor = value;
					this.Invalidate();
				}
			}
		}
		protected override Size DefaultControlSize
		{
			get { return new Size(40, 100); }
		}

		public override void InitialControl()
		{
			this._WriteDesignTimeValue();
		}

		/// <summary>
		/// The value must be a boxed double, or the cast throws InvalidCastException.
		/// </summary>
		public override void UpdateBinding(object value)
		{
			fValue = _TagBinding.GetBitValue((double)value);
		}
	}
}
