/*
 * Groups the starting values for symbol settings: animation mode, cutaway blink options, seven
 * level bands, colors, level range and user notes. These are instance fields, so each
 * DefaultValues object carries its own copy, and changing one object's value leaves other objects
 * unchanged.
 */
using System.Drawing;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
    //internal class for setting default values for various symbols
    #region internal class DefaultValues
    class DefaultValues
    {
        #region Public Variable Declarations

        //All Symbols
        public AnimationModeOptions DefaultAnimationMode = AnimationModeOptions.ShowFill;

        //cutaway
        public Color DefaultBlinkColor = Color.Red;
        public CutawayBlinkModeOptions DefaultBlinkMode = CutawayBlinkModeOptions.Off;
        public BlinkSpeedOptions DefaultBlinkSpeed = BlinkSpeedOptions.Normal;
        public BorderTypeOptions DefaultBorderType = BorderTypeOptions.Flat;

        /// <summary>
        /// Breakpoints fall from 90 for band 1 to 10 for band 7. The double and int sets hold the
        /// same numbers, so editing one set without the other makes them disagree.
        /// </summary>
        public double DefaultBand1BreakPoint = 90f;
        public double DefaultBand2BreakPoint = 80f;
        public double DefaultBand3BreakPoint = 70f;
        public double DefaultBand4BreakPoint = 50f;
        public double DefaultBand5BreakPoint = 30f;
        public double DefaultBand6BreakPoint = 20f;
        public double DefaultBand7BreakPoint = 10f;
        public int DefaultBand1IntBreakPoint = 90;
        public int DefaultBand2IntBreakPoint = 80;
        public int DefaultBand3IntBreakPoint = 70;
        public int DefaultBand4IntBreakPoint = 50;
        public int DefaultBand5IntBreakPoint = 30;
        public int DefaultBand6IntBreakPoint = 20;
        public int DefaultBand7IntBreakPoint = 10;

        /// <summary>
        /// Band N's color pairs with band N's breakpoint. For example, band 3 at 70 is green and
        /// band 5 at 30 is red.
        /// </summary>
        public Color DefaultBand1Color = Color.Red;
        public Color DefaultBand2Color = Color.Yellow;
        public Color DefaultBand3Color = Color.Green;
        public Color DefaultBand4Color = Color.Yellow;
        public Color DefaultBand5Color = Color.Red;
        public Color DefaultBand6Color = Color.Yellow;
        public Color DefaultBand7Color = Color.Red;

        /// <summary>
        /// Styles are indexed by band the same way as the breakpoints and colors.
        /// </summary>
        public CutawayBandStyleOptions DefaultBand1Style = CutawayBandStyleOptions.HalfBell;
        public CutawayBandStyleOptions DefaultBand2Style = CutawayBandStyleOptions.Rounded;
        public CutawayBandStyleOptions DefaultBand3Style = CutawayBandStyleOptions.Circle;
        public CutawayBandStyleOptions DefaultBand4Style = CutawayBandStyleOptions.Rounded;
        public CutawayBandStyleOptions DefaultBand5Style = CutawayBandStyleOptions.HalfBell;
        public CutawayBandStyleOptions DefaultBand6Style = CutawayBandStyleOptions.Rounded;
        public CutawayBandStyleOptions DefaultBand7Style = CutawayBandStyleOptions.HalfBell;


        /// <summary>
        /// Seven matches the seven sets of band breakpoint, color and style fields above.
        /// </summary>
        public short DefaultBandCount = 7;

        public bool DefaultDiscreteValue = false;

        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so the empty color is opaque dark gray
        /// and the fill color is opaque blue.
        /// </summary>
        public Color DefaultEmptyColor = Color.FromArgb(50, 50, 50);
        public Color DefaultFillColor = Color.FromArgb(0, 0, 255);

        /// <summary>
        /// The level of 50 sits midway in the 0 to 100 range. The double and short fields hold the
        /// same number.
        /// </summary>
        public double DefaultLevel = 50f;
        public short DefaultLevelInt = 50;
        public int DefaultLevelMax = 100;
        public int DefaultLevelMin = 0;

        public bool DefaultMultiFillColor = false;
        public bool DefaultWaterSurface = true;

        public string DefaultUserNote1 = "";
        public string DefaultUserNote2 = "";
        public string DefaultUserNote3 = "";

        #endregion
    }
    #endregion
}
