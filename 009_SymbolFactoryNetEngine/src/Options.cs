using System;
using System.Drawing;

namespace SymbolFactoryNetEngine
{
	// The option enums of Symbol, ActiveSymbol and SymbolFactoryDotNet's StandardControl, Cutaway
	// and CutawayControl. Names that the code treats as the same setting share a value.

	public enum SymbolTypeOptions { UnitSymbol, ActiveSymbol }

	public enum FillColorModeOptions { Original, Shaded, Solid, Hollow, BlinkAlarm, HorBlinkAlarm }

	public enum BackStyleOptions { Transparent, Opaque }

	public enum FlipOptions { None, Horizontal, Vertical, Both }

	/// <summary>
	/// Degrees, the unit of Symbol.Rotation.
	/// </summary>
	public enum RotationOptions { None = 0, Rotate90 = 90, Rotate180 = 180, Rotate270 = 270 }

	public enum BandStyleOptions { Original, Hit, LowAlarm, DeviationAlarm, HighAlarm, Miss }

	/// <summary>
	/// Primary hides the symbol in the off phase; Alarm fills it with the blink colour in the on phase.
	/// </summary>
	public enum BlinkModeOptions { Off, Primary, Alarm }

	/// <summary>
	/// Half a blink period in ms (Cutaway.TimerNotify).
	/// </summary>
	public enum BlinkSpeedOptions { Fast = 400, Medium = 800, Normal = 800, MediumMode = 800, Slow = 1200, Slowest = 1200 }

	/// <summary>
	/// The border width in pixels (Cutaway.ComputePieces).
	/// </summary>
	public enum BorderTypeOptions { None = 0, FixedSingle = 1, Flat = 1, FlatLine = 1, Inset = 2 }

	/// <summary>
	/// The shape names of DefaultValues stand for the band styles of the same default bands.
	/// </summary>
	public enum CutawayBandStyleOptions { OriginalColor = 0, Circle = 0, ChangeColor = 1, Rounded = 1, Blink = 2, HalfBell = 2, Rectangle = 2 }

	public enum CutawayBlinkModeOptions { NoBlink = 0, Off = 0, Blink = 1, Color = 1, Brightness = 2 }

	/// <summary>
	/// Static/None: no animation. Analog1: the fill follows the analog value through the double
	/// breakpoints. NumberOfBands: the first band with its discrete value set. Analog: the integer
	/// breakpoints (StandardControl clamps to Static..Analog, CutawayControl to None..BlinkAndAnalog).
	/// </summary>
	public enum AnimationModeOptions
	{
		Static = 0, None = 0, NoAnimation = 0,
		Analog1 = 1, ContinuousMode = 1, ShowFill = 1,
		NumberOfBands = 2, Discrete = 2, DiscreteColorChange = 2,
		Analog = 3, Analog2 = 3, ContinuousInteger = 3, Linear = 3, BlinkAndAnalog = 3
	}

	/// <summary>
	/// A struct, because Symbol's static constructor writes the fields of Symbol.symbolOptions.
	/// </summary>
	public struct SymbolOptions
	{
		public FillColorModeOptions FillColorMode;
		public Color FillColor;
		public Color BackColor;
		public FlipOptions Flip;
		public short Rotation;
	}
}
