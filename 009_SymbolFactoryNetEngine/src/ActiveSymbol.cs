using System;
using System.Drawing;
using System.Collections;

using NetToolKit;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// A Symbol whose fill follows an analog value or the discrete values through its bands, and
	/// which blinks; the symbol of SymbolFactoryDotNet.StandardControl. Its design follows
	/// SymbolFactoryDotNet.Cutaway. Every public property has a getter and a setter, because
	/// Symbol.CopyProperties copies them all.
	/// </summary>
	[Serializable]
	public class ActiveSymbol : Symbol
	{
		private static double[] DefaultBreakPoints = { 90, 80, 70, 50, 30, 20, 10 };
		private static Color[] DefaultColors = { Color.Red, Color.Yellow, Color.Green, Color.Yellow, Color.Red, Color.Yellow, Color.Red };
		private static BandStyleOptions[] DefaultStyles = { BandStyleOptions.Hit, BandStyleOptions.LowAlarm,
			BandStyleOptions.DeviationAlarm, BandStyleOptions.HighAlarm, BandStyleOptions.Miss, BandStyleOptions.Miss, BandStyleOptions.Miss };

		public delegate void NotifyRedrawDelegate();
		[NonSerialized]
		public NotifyRedrawDelegate callbackNotifyRedraw = null;
		[NonSerialized]
		public static NetTimerDelegate timerDelegate = new NetTimerDelegate();

		public bool IsBandValueChanged = false;
		public bool HideBandCount = false;
		public bool HideAnalogColorFillNotes = false;
		public bool HideDiscreteColorFillNotes = false;
		public bool HideAnalogIntegerColorFillNotes = false;
		public string AnimationModeCaptionText = "";
		public string AnalogColorFillModeText = "Enable Analog Color Fill Animations";
		public string DiscreteColorFillModeText = "Enable Discrete Color Fill Animations";
		public string AnalogIntegerColorFillModeText = "Enable Analog Integer Color Fill Animations";

		private BandCollection bands = new BandCollection();
		private double analogValue = 0;
		private SymbolDebug symbolDebugData = null;

		public ActiveSymbol()
		{
			BandCount = 7;
			// As in Cutaway, every active symbol samples its blink phase on one shared 400 ms timer.
			timerDelegate.StartTimer(400);
			timerDelegate.callbackNotifyTimer += new NetTimerDelegate.NotifyTimerDelegate(TimerNotify);
		}

		public short AnalogIntValue1 { get; set; }
		public AnimationModeOptions AnimationMode { get; set; }
		public long VisibleAnimationMode { get; set; } = 99;
		public Color ActiveFillColor { get; set; } = Color.FromArgb(0, 128, 0);
		public FillColorModeOptions ActiveFillColorMode { get; set; } = FillColorModeOptions.Solid;
		public Color BlinkColor { get; set; } = Color.Red;
		public BlinkModeOptions ActiveBlinkMode { get; set; }
		public BlinkModeOptions BlinkMode { get; set; }
		public BlinkSpeedOptions BlinkSpeed { get; set; } = BlinkSpeedOptions.Slow;
		public bool BlinkStateOn { get; set; } = true;
		public bool DisableAnimation { get; set; }
		public string UserNote1 { get; set; } = "";
		public string UserNote2 { get; set; } = "";
		public string UserNote3 { get; set; } = "";

		/// <summary>
		/// Rebuilds the drawn elements from the DebugData text; the symbol's size is kept.
		/// </summary>
		public SymbolDebug SymbolDebugData
		{
			get { return symbolDebugData; }
			set
			{
				symbolDebugData = value;
				if (value == null || value.Elements == null)
					return;
				NetXamlParser parser = new NetXamlParser();
				parser.ElementList = value.Elements;
				parser.canvasSize = value.CanvasSize;
				OriginalFrameworkElement = parser;
				CacheFrameworkElement = parser.GetClone();
				originalSize = parser.canvasSize;
			}
		}

		#region Analog value and bands

		public double GetAnalogValue(int index)
		{
			return analogValue;
		}

		/// <summary>
		/// StandardControl has one animation point, so the index is always 0. A value in another
		/// band marks the band changed, so the next timer tick redraws the symbol.
		/// </summary>
		public void SetAnalogValue(int index, double value)
		{
			if (GetBandFromValue(value) != GetBandFromValue(analogValue))
				IsBandValueChanged = true;
			analogValue = value;
		}

		/// <summary>
		/// Surplus bands are removed from the end; added bands take the defaults of their position
		/// (those of DefaultValues), and from the eighth on breakpoint -1 and no colour.
		/// </summary>
		public short BandCount
		{
			get { return (short)bands.Count; }
			set
			{
				while (bands.Count > value && value >= 0)
					bands.RemoveAt(bands.Count - 1);
				object symbol = this;
				for (int i = bands.Count; i < value; i++)
				{
					if (i < DefaultBreakPoints.Length)
						bands.Add(new Band(DefaultBreakPoints[i], (int)DefaultBreakPoints[i], false, DefaultStyles[i], DefaultColors[i], "Band", ref symbol));
					else
						bands.Add(new Band(-1, -1, false, BandStyleOptions.Original, Color.Transparent, "Band", ref symbol));
				}
				SetModifiedFlag();
			}
		}

		public Band GetBand(int index)
		{
			if (index < 0 || index >= bands.Count)
				return null;
			return bands[index];
		}

		public BandCollection GetBands()
		{
			return bands;
		}

		/// <summary>
		/// The collection is stored by reference, as in Cutaway.SetBands; its bands then report
		/// their changes to this symbol.
		/// </summary>
		public void SetBands(BandCollection newBands)
		{
			bands = newBands;
			foreach (Band band in bands)
			{
				band.activeSymbol = this;
				band.symbolType = 1;
			}
			SetModifiedFlag();
		}

		public double GetBandBreakpoint(int index)
		{
			Band band = GetBand(index);
			return (band == null) ? 0 : band.BandBreakPoint;
		}

		public void SetBandBreakpoint(int index, double value)
		{
			Band band = GetBand(index);
			if (band != null) band.BandBreakPoint = value;
		}

		public int GetBandIntBreakpoint(int index)
		{
			Band band = GetBand(index);
			return (band == null) ? 0 : band.BandIntBreakPoint;
		}

		public void SetBandIntBreakpoint(int index, int value)
		{
			Band band = GetBand(index);
			if (band != null) band.BandIntBreakPoint = value;
		}

		public short GetBandStyle(int index)
		{
			Band band = GetBand(index);
			return (band == null) ? (short)0 : (short)band.BandStyle;
		}

		public void SetBandStyle(int index, short value)
		{
			Band band = GetBand(index);
			if (band != null) band.BandStyle = (BandStyleOptions)value;
		}

		public Color GetBandColor(int index)
		{
			Band band = GetBand(index);
			return (band == null) ? Color.Transparent : band.BandColor;
		}

		public void SetBandColor(int index, Color value)
		{
			Band band = GetBand(index);
			if (band != null) band.BandColor = value;
		}

		public bool GetDiscreteValue(int index)
		{
			Band band = GetBand(index);
			return (band == null) ? false : band.DiscreteValue;
		}

		public void SetDiscreteValue(int index, bool value)
		{
			Band band = GetBand(index);
			if (band != null) band.DiscreteValue = value;
		}

		/// <summary>
		/// As Cutaway.GetBandFromValue: the first band whose breakpoint is at or below the value,
		/// else the last band (-1 without bands). The Analog mode uses the integer breakpoints.
		/// </summary>
		public int GetBandFromValue(double value)
		{
			for (int i = 0; i < BandCount - 1; i++)
			{
				if (AnimationMode == AnimationModeOptions.Analog ? value >= GetBandIntBreakpoint(i) : value >= GetBandBreakpoint(i))
					return i;
			}
			return BandCount - 1;
		}

		#endregion

		/// <summary>
		/// As in Cutaway.Draw, the active fill is applied first; the band of the analog value (or
		/// the first band whose discrete value is set) then gives its colour unless its style is
		/// Original, and the on phase of an Alarm blink gives the blink colour.
		/// </summary>
		public override short Draw(Graphics g, Rectangle bounds, bool DrawThum)
		{
			Color fill = ActiveFillColor;
			int band = -1;
			if (AnimationMode == AnimationModeOptions.Analog1 || AnimationMode == AnimationModeOptions.Analog)
				band = GetBandFromValue(analogValue);
			else if (AnimationMode == AnimationModeOptions.NumberOfBands)
			{
				for (int i = BandCount - 1; i >= 0; i--)
					if (GetDiscreteValue(i)) band = i;
			}
			if (!DisableAnimation)
			{
				if (band >= 0 && GetBandStyle(band) != (short)BandStyleOptions.Original)
					fill = GetBandColor(band);
				if (BlinkMode == BlinkModeOptions.Alarm && BlinkStateOn)
					fill = BlinkColor;
			}
			FillColor = fill;
			FillColorMode = ActiveFillColorMode;
			return base.Draw(g, bounds, DrawThum);
		}

		/// <summary>
		/// As Cutaway.TimerNotify: a band change redraws once; otherwise, while blinking, the phase
		/// follows the tick count and a redraw is asked for when it flips.
		/// </summary>
		public void TimerNotify()
		{
			if (IsBandValueChanged)
			{
				if (callbackNotifyRedraw != null)
					callbackNotifyRedraw();
				IsBandValueChanged = false;
				return;
			}
			if (BlinkMode == BlinkModeOptions.Off || DisableAnimation)
				return;
			bool oldBlinkState = BlinkStateOn;
			BlinkStateOn = (Environment.TickCount & int.MaxValue) % ((int)BlinkSpeed * 2) < (int)BlinkSpeed;
			if (BlinkStateOn != oldBlinkState && callbackNotifyRedraw != null)
				callbackNotifyRedraw();
		}

		/// <summary>
		/// Symbol.Clone would make a plain Symbol. The bands and the analog value, which
		/// CopyProperties does not reach, are copied as well.
		/// </summary>
		public new object Clone()
		{
			Symbol dest = new ActiveSymbol();
			CopyProperties(this, ref dest);
			ActiveSymbol copy = (ActiveSymbol)dest;
			BandCollection copyBands = new BandCollection();
			foreach (Band b in bands)
				copyBands.Add(new Band(b.BandBreakPoint, b.BandIntBreakPoint, b.DiscreteValue, b.BandStyle, b.BandColor, b.BandCaption));
			copy.SetBands(copyBands);
			copy.analogValue = analogValue;
			return copy;
		}

		public override void Dispose()
		{
			timerDelegate.callbackNotifyTimer -= new NetTimerDelegate.NotifyTimerDelegate(TimerNotify);
			base.Dispose();
		}
	}

	/// <summary>
	/// Reads the DebugData text that SymbolFactoryDotNet.DebugClass.ConvertElementToString writes:
	/// "version,width,height", then per element "type,fillA,fillR,fillG,fillB,strokeA,strokeR,
	/// strokeG,strokeB,thickness,fillUsed,strokeUsed,n,x1,y1,...,xn,yn," (so an empty field follows
	/// each element). A text without a canvas leaves Elements null.
	/// </summary>
	[Serializable]
	public class SymbolDebug
	{
		public string Version;
		public Size CanvasSize;
		public ArrayList Elements;

		public SymbolDebug(string debugInfo)
		{
			string[] f = (debugInfo == null) ? new string[0] : debugInfo.Split(',');
			if (f.Length < 3)
				return;
			Version = f[0];
			CanvasSize = new Size(int.Parse(f[1]), int.Parse(f[2]));
			Elements = new ArrayList();
			for (int i = 3; i + 13 <= f.Length; )
			{
				Element element = new Element();
				element.type = int.Parse(f[i]);
				element.fillColor = Color.FromArgb(int.Parse(f[i + 1]), int.Parse(f[i + 2]), int.Parse(f[i + 3]), int.Parse(f[i + 4]));
				element.stroke = Color.FromArgb(int.Parse(f[i + 5]), int.Parse(f[i + 6]), int.Parse(f[i + 7]), int.Parse(f[i + 8]));
				element.strokeThickness = int.Parse(f[i + 9]);
				element.IsFillColorUsed = (f[i + 10] == "1");
				element.IsStrokeColorUsed = (f[i + 11] == "1");
				int count = int.Parse(f[i + 12]);
				element.points = new ArrayList(count);
				for (int p = 0; p < count; p++)
					element.points.Add(new Point(int.Parse(f[i + 13 + 2 * p]), int.Parse(f[i + 14 + 2 * p])));
				Elements.Add(element);
				i += 14 + 2 * count;
			}
		}
	}
}
