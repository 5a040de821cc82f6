/*
 * Hosts a cutaway symbol engine object (`Cutaway`) in a Windows Forms user control and exposes its
 * level, colors, blink settings and up to five color bands as designer properties. Most setters
 * skip unchanged values, clamp or validate the input, write to the engine, call `SetModifiedFlag`
 * and repaint through `InvalidateEx`. `InvalidateEx` goes through the overridden `Refresh`, which
 * repaints the parent rather than this control. Between `BeginInit` and `EndInit` the band setters
 * only buffer their values in private fields, and `EndInit` then rebuilds the bands from them or
 * from a designer-supplied collection. A shared static `SymbolConfig`, read from a config file by
 * `GetConfig`, supplies the animation mode, caption texts and hide flags that the constructor and
 * the `Load` handler apply. Paint calls `cutaway.Draw`, and redraw callbacks from the engine and
 * its band collection lead to `RedrawSymbol`.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using SymbolFactoryNetEngine;
using NetToolKit;
namespace SymbolFactoryDotNet
{
	// Define CutawayControl instance and initialize all values
	public class CutawayControl : UserControl, ICloneable, IDisposable,System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// Designer component container; it is disposed only by the explicit `IDisposable.Dispose`.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Supplies the values getters return while `cutaway` is null or a band is missing, and the
		/// values the `Reset` methods restore.
		/// </summary>
		private DefaultValues defaultValues = new DefaultValues();
        /// <summary>
        /// Engine object that holds all symbol state. `CopyProperties` and `Clone` replace it, and
        /// the explicit `Dispose` sets it to null, so getters fall back to `defaultValues` when it
        /// is missing.
        /// </summary>
        internal Cutaway cutaway;
		/// <summary>
		/// Static, so one configuration is shared by every instance. The readers of it
		/// (`SetDisableDesignAnimation`, `SetDefaultVisibleAnimationMode`,
		/// `SetConfigAnimationValues` and the `VisibleAnimationMode` setter) depend on `GetConfig`
		/// having run, which the constructor does before applying config values.
		/// </summary>
		internal static SymbolConfig config;
        /// <summary>
        /// Stays null unless the designer assigns `BandsCollection` during initialization, and
        /// `EndInit` uses that null to choose between restoring the collection and rebuilding
        /// default bands.
        /// </summary>
        private SymbolFactoryNetEngine.CutawayBandCollection _bandCollection; // band collection saved during initialization
        /// <summary>
        /// `BeginInit` fills the four break point buffers from the current bands, band setters
        /// overwrite them while `_Initializing` is set, and `EndInit` writes them back through the
        /// public properties.
        /// </summary>
        private double _band1BreakPoint; // break point for band one
        private double _band2BreakPoint; // break point for band two
        private double _band3BreakPoint; // break point for band three
        private double _band4BreakPoint; // break point for band four
        /// <summary>
        /// Buffered the same way as the double break points, through `Band1IntBreakpoint` to
        /// `Band4IntBreakpoint`.
        /// </summary>
        private int _band1IntBreakPoint; // int break point for band one
        private int _band2IntBreakPoint; // int break point for band two
        private int _band3IntBreakPoint; // int break point for band three
        private int _band4IntBreakPoint; // int break point for band four
        /// <summary>
        /// Five color and five style buffers cover bands one to five, one more than the break point
        /// buffers.
        /// </summary>
        private Color _band1Color; // color for band1
        private Color _band2Color; // color for band2
        private Color _band3Color; // color for band3
        private Color _band4Color; // color for band4
        private Color _band5Color; // color for band5
        private CutawayBandStyleOptions _band1Style; // style for band1
        private CutawayBandStyleOptions _band2Style; // style for band2
        private CutawayBandStyleOptions _band3Style; // style for band3
        private CutawayBandStyleOptions _band4Style; // style for band4
        private CutawayBandStyleOptions _band5Style; // style for band5
        private bool _discreteValue1; //discrete value for band1
        private bool _discreteValue2; //discrete value for band2
        private bool _discreteValue3; //discrete value for band3
        private bool _discreteValue4; //discrete value for band4
        private bool _discreteValue5; // discrete value for band5
        /// <summary>
        /// True between `BeginInit` and `EndInit`. While it is set, band setters only buffer, the
        /// `Level`, `LevelInt`, `LevelMax` and `LevelMin` setters write to the engine without
        /// clamping or repainting, and the two draw paths return without drawing.
        /// </summary>
        private bool _Initializing = false;
        /// <summary>
        /// Cached by `GetComponentPath`, which refills it whenever it is null or empty;
        /// `CopyProperties` copies it directly.
        /// </summary>
        private string componentPath = null;
        /// <summary>
        /// Per instance: after the first `GetConfig` call on this control, later calls (such as the
        /// one from `Load`) take the short path that does not re-read the file.
        /// </summary>
        private bool isConfigDone = false;
        /// <summary>
        /// Optional second control to repaint; the `Refresh` override refreshes it in addition to
        /// `Parent`.
        /// </summary>
        public UserControl m_ParentFm = null;
        /// <summary>
        /// Reads and writes the engine's animation mode, with `None` reported while no engine is
        /// present.
        /// </summary>
        [DefaultValue(AnimationModeOptions.None)]
        public AnimationModeOptions AnimationMode
        {
            get
            {
                if (cutaway != null)
                    return cutaway.AnimationMode;
                else
                    return AnimationModeOptions.None;
            }
            set
            {
                // Without an engine, or when the mode is unchanged, the setter returns before any
                // clamping, flagging or repaint.
                if (null == cutaway) return;
                if (value == cutaway.AnimationMode) return;
                long old;
                old = (int) cutaway.AnimationMode;
 
                // A request for `None` is replaced by the configured visible mode when that mode
                // is 1, 2 or 3. For example, with `VisibleAnimationMode` 2 the engine receives
                // mode 2 instead of `None`, so the configured mode cannot be switched off this
                // way.
                if (AnimationModeOptions.None == value)
                    if ((1 == cutaway.VisibleAnimationMode) || (2 == cutaway.VisibleAnimationMode) || (3 == cutaway.VisibleAnimationMode))
                        value = (AnimationModeOptions)(short)cutaway.VisibleAnimationMode;
                // The numeric value is clamped to the range 0 through `BlinkAndAnalog`, so an
                // out-of-range enum cast is pulled back to the nearest end before being stored.
                cutaway.AnimationMode = (AnimationModeOptions)(short)NetMisc.NetClamp((long)value, 0, (long)AnimationModeOptions.BlinkAndAnalog);
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Break point of band one, read from engine band index 0. The property number is always
        /// one more than the engine index.
        /// </summary>
        [DefaultValue(90)]
        public double Band1Breakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandBreakpoint(0);
                else
                    return this.defaultValues.DefaultBand1BreakPoint;
            }
            set
            {
                double oldValue;
                // During designer initialization the value is only buffered, because the bands are
                // emptied by `BeginInit` and are rebuilt in `EndInit`.
                if (_Initializing)
                {
                    _band1BreakPoint = (double)value;
                    return;
                }
                // Returns early on an unchanged value so that no repaint or modified flag results.
                if ((null == cutaway) || (value == cutaway.GetBandBreakpoint(0)))
                    return;
                // The previous value is captured before the write so it can be passed to
                // `NotifyContainerChanged` together with the value read back from the engine.
                oldValue = cutaway.GetBandBreakpoint(0);
                if (SetBandBreakpoint(0, (double)value))
                    NotifyContainerChanged("Band1Breakpoint", oldValue, cutaway.GetBandBreakpoint(0));
            }
        }
        /// <summary>
        /// Band two break point at engine index 1, buffered and applied exactly like
        /// `Band1Breakpoint`.
        /// </summary>
        [DefaultValue(80)]
        public double Band2Breakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandBreakpoint(1);
                else
                    return this.defaultValues.DefaultBand2BreakPoint;
            }
            set
            {
                double oldValue;
                if (_Initializing)
                {
                    _band2BreakPoint = (double)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandBreakpoint(1))
                    return;
                oldValue = cutaway.GetBandBreakpoint(1);
                if (SetBandBreakpoint(1, (double)value))
                    NotifyContainerChanged("Band2Breakpoint", oldValue, cutaway.GetBandBreakpoint(1));
            }
        }
        /// <summary>
        /// Band three break point at engine index 2; the setter follows the same buffer, compare
        /// and apply sequence.
        /// </summary>
        [DefaultValue(70)]
        public double Band3Breakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandBreakpoint(2);
                else
                    return this.defaultValues.DefaultBand1BreakPoint;
            }
            set
            {
                double oldValue;
                if (_Initializing)
                {
                    _band3BreakPoint = (double)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandBreakpoint(2))
                    return;
                oldValue = cutaway.GetBandBreakpoint(2);
                if (SetBandBreakpoint(2, (double)value))
                    NotifyContainerChanged("Band3Breakpoint", oldValue, cutaway.GetBandBreakpoint(2));
            }
        }
        /// <summary>
        /// Band four break point at engine index 3. There is no fifth break point property,
        /// although five band colors and styles exist.
        /// </summary>
        [DefaultValue(50)]
        public double Band4Breakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandBreakpoint(3);
                else
                    return this.defaultValues.DefaultBand1BreakPoint;
            }
            set
            {
                double oldValue;
                if (_Initializing)
                {
                    _band4BreakPoint = (double)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandBreakpoint(3))
                    return;
                oldValue = cutaway.GetBandBreakpoint(3);
                if (SetBandBreakpoint(3, (double)value))
                    NotifyContainerChanged("Band4Breakpoint", oldValue, cutaway.GetBandBreakpoint(3));
            }
        }
        /// <summary>
        /// Exposes the engine's band collection object itself, so edits made through it act on the
        /// live bands.
        /// </summary>
        [DefaultValue(null)]
        public CutawayBandCollection BandsCollection
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBands();
                else
                    return null;
            }
            set
            {
                // Held until `EndInit`, which assigns it through this same setter once
                // `_Initializing` is false.
                if (_Initializing)
                {
                    _bandCollection = value;
                    return;
                }
                if (cutaway == null)
                    return;
                // The `RedrawSymbol` subscription moves from the outgoing collection to the
                // incoming one, so that only changes in the attached collection trigger repaints.
                CutawayBandCollection oldValue = cutaway.GetBands();
                oldValue.callbackBandCollectionChangeNotify -= new
                   CutawayBandCollection.NotifyBandCollectionChangeDelegate(RedrawSymbol);
              value.callbackBandCollectionChangeNotify += new CutawayBandCollection.NotifyBandCollectionChangeDelegate(RedrawSymbol);
              cutaway.SetBands(value);
                // The engine is flagged modified and the control repainted after the new
                // collection is attached.
                cutaway.SetModifiedFlag();
                NotifyContainerChanged("BandCollection", oldValue, cutaway.GetBands());
                InvalidateEx();
            }
        }
        /// <summary>
        /// Windows Forms designers look for a private Reset method named after a property to offer
        /// Reset. This one is ignored during initialization and otherwise writes the default
        /// through the same path as the setter.
        /// </summary>
        private void ResetBand1Color()
        {
            if (_Initializing)
                return;
            SetBandColorAndNotify(0, defaultValues.DefaultBand1Color);
        }
        /// <summary>
        /// The getter asks the engine for band 0. It falls back to the default color when no engine
        /// or no such band exists, for example after `BeginInit` has set the band count to 0.
        /// </summary>
        public Color Band1Color
        {
            get
            {
                if (cutaway != null)
                {
                    CutawayBands band = cutaway.GetBand(0);
                    if (band != null) return band.BandColor;
                }
                return defaultValues.DefaultBand1Color;
            }
            // During initialization the color is buffered; otherwise `SetBandColorAndNotify`
            // validates the index against `BandCount` and stores it.
            set
            {
                if (_Initializing)
                    _band1Color = value;
                else
                    SetBandColorAndNotify(0, value);
            }
        }
        /// <summary>
        /// Restores band two to its default color unless initialization is in progress.
        /// </summary>
        private void ResetBand2Color()
        {
            if (_Initializing)
                return;
            SetBandColorAndNotify(1, defaultValues.DefaultBand2Color);
        }
        /// <summary>
        /// Color of engine band 1, with `DefaultBand2Color` returned when the band is absent.
        /// </summary>
        public Color Band2Color
        {
            get
            {
                if (cutaway != null)
                {
                    CutawayBands band = cutaway.GetBand(1);
                    if (band != null) return band.BandColor;
                }
                return defaultValues.DefaultBand2Color;
            }
            set
            {
                if (_Initializing)
                    _band2Color = value;
                else
                    SetBandColorAndNotify(1, value);
            }
        }
        /// <summary>
        /// Restores band three to its default color unless initialization is in progress.
        /// </summary>
        private void ResetBand3Color()
        {
            if (_Initializing)
                return;
            SetBandColorAndNotify(2, defaultValues.DefaultBand3Color);
        }
        /// <summary>
        /// Color of engine band 2, buffered during initialization like the other band colors.
        /// </summary>
        public Color Band3Color
        {
            get
            {
                if (cutaway != null)
                {
                    CutawayBands band = cutaway.GetBand(2);
                    if (band != null) return band.BandColor;
                }
                return defaultValues.DefaultBand3Color;
            }
            set
            {
                if (_Initializing)
                    _band3Color = value;
                else
                    SetBandColorAndNotify(2, value);
            }
        }
        /// <summary>
        /// Restores band four to its default color unless initialization is in progress.
        /// </summary>
        private void ResetBand4Color()
        {
            if (_Initializing)
                return;
            SetBandColorAndNotify(3, defaultValues.DefaultBand4Color);
        }
        /// <summary>
        /// Color of engine band 3, with its own default when the band is missing.
        /// </summary>
        public Color Band4Color
        {
            get
            {
                if (cutaway != null)
                {
                    CutawayBands band = cutaway.GetBand(3);
                    if (band != null) return band.BandColor;
                }
                return defaultValues.DefaultBand4Color;
            }
            set
            {
                if (_Initializing)
                    _band4Color = value;
                else
                    SetBandColorAndNotify(3, value);
            }
        }
        /// <summary>
        /// Restores band five to its default color unless initialization is in progress.
        /// </summary>
        private void ResetBand5Color()
        {
            if (_Initializing)
                return;
            SetBandColorAndNotify(4, defaultValues.DefaultBand5Color);
        }
        /// <summary>
        /// Color of engine band 4. When `BandCount` is below 5, `SetBandColorAndNotify` rejects the
        /// write with a debug assertion and returns false.
        /// </summary>
        public Color Band5Color
        {
            get
            {
                if (cutaway != null)
                {
                    CutawayBands band = cutaway.GetBand(4);
                    if (band != null) return band.BandColor;
                }
                return defaultValues.DefaultBand5Color;
            }
            set
            {
                if (_Initializing)
                    _band5Color = value;
                else
                    SetBandColorAndNotify(4, value);
            }
        }
        /// <summary>
        /// Integer break point for engine band 0, kept separately from the double break point and
        /// set through `SetBandIntBreakpoint`.
        /// </summary>
        [DefaultValue(90)]
        public int Band1IntBreakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandIntBreakpoint(0);
                else
                    return defaultValues.DefaultBand1IntBreakPoint;
            }
            set
            {
                int oldValue;
                // Buffered during initialization; `EndInit` applies the buffer through this setter
                // after the flag is cleared.
                if (_Initializing)
                {
                    _band1IntBreakPoint = (int)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandIntBreakpoint(0))
                    return ;
                oldValue = cutaway.GetBandIntBreakpoint(0);
                if (SetBandIntBreakpoint(0, (int)value))
                    NotifyContainerChanged("Band1IntBreakpoint", oldValue, cutaway.GetBandIntBreakpoint(0));
            }
        }
        /// <summary>
        /// Integer break point for engine band 1, using the same flow as `Band1IntBreakpoint`.
        /// </summary>
        [DefaultValue(80)]
        public int Band2IntBreakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandIntBreakpoint(1);
                else
                    return defaultValues.DefaultBand2IntBreakPoint;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band2IntBreakPoint = (int)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandIntBreakpoint(1))
                    return ;
                oldValue = cutaway.GetBandIntBreakpoint(1);
                if (SetBandIntBreakpoint(1, (int)value))
                    NotifyContainerChanged("Band2IntBreakpoint", oldValue, cutaway.GetBandIntBreakpoint(1));
            }
        }
        /// <summary>
        /// Integer break point for engine band 2.
        /// </summary>
        [DefaultValue(70)]
        public int Band3IntBreakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandIntBreakpoint(2);
                else
                    return defaultValues.DefaultBand3IntBreakPoint;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band3IntBreakPoint = (int)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandIntBreakpoint(2))
                    return ;
                oldValue = cutaway.GetBandIntBreakpoint(2);
                if (SetBandIntBreakpoint(2, (int)value))
                    NotifyContainerChanged("Band3IntBreakpoint", oldValue, cutaway.GetBandIntBreakpoint(2));
            }
        }
        /// <summary>
        /// Integer break point for engine band 3, the last band with an integer break point
        /// property.
        /// </summary>
        [DefaultValue(50)]
        public int Band4IntBreakpoint
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetBandIntBreakpoint(3);
                else
                    return defaultValues.DefaultBand4IntBreakPoint;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band4IntBreakPoint = (int)value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetBandIntBreakpoint(3))
                    return ;
                oldValue = cutaway.GetBandIntBreakpoint(3);
                if (SetBandIntBreakpoint(3, (int)value))
                    NotifyContainerChanged("Band4IntBreakpoint", oldValue, cutaway.GetBandIntBreakpoint(3));
            }
        }
        /// <summary>
        /// The engine stores band styles as `short`, so the getter casts back to the enum, and the
        /// setter compares and writes the `short` value of the enum.
        /// </summary>
        [DefaultValue(CutawayBandStyleOptions.Rectangle)] 
        public CutawayBandStyleOptions Band1Style
        {
            get
            {
                if (cutaway != null)
                    return (CutawayBandStyleOptions)cutaway.GetBandStyle(0);
                else
                    return defaultValues.DefaultBand1Style;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band1Style = value;
                    return;
                }
                // Compares the `short` form of the enum against the stored style so that an
                // unchanged style causes no write.
                if (cutaway == null || ((short)value == cutaway.GetBandStyle(0)))
                    return ;
                oldValue = cutaway.GetBandStyle(0);
                if (SetBandStyle(0, (short)(value)))
                    NotifyContainerChanged("Band1Style", oldValue, cutaway.GetBandStyle(0));
            }
        }
        /// <summary>
        /// Style of engine band 1, with `Rounded` as the designer default.
        /// </summary>
        [DefaultValue(CutawayBandStyleOptions.Rounded)]
        public CutawayBandStyleOptions Band2Style
        {
            get
            {
                if (cutaway != null)
                    return (CutawayBandStyleOptions)cutaway.GetBandStyle(1);
                else
                    return defaultValues.DefaultBand2Style;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band2Style = value;
                    return;
                }
                if (cutaway == null || ((short)value == cutaway.GetBandStyle(1)))
                    return ;
                oldValue = cutaway.GetBandStyle(1);
                if (SetBandStyle(1, (short)(value)))
                    NotifyContainerChanged("Band2Style", oldValue, cutaway.GetBandStyle(1));
            }
        }
        /// <summary>
        /// The designer default here is the enum's zero value, whichever member that is.
        /// </summary>
        [DefaultValue(default(CutawayBandStyleOptions))]
        public CutawayBandStyleOptions Band3Style
        {
            get
            {
                if (cutaway != null)
                    return (CutawayBandStyleOptions)cutaway.GetBandStyle(2);
                else
                    return defaultValues.DefaultBand3Style;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band3Style = value;
                    return;
                }
                if (cutaway == null || ((short)value == cutaway.GetBandStyle(2)))
                    return ;
                oldValue = cutaway.GetBandStyle(2);
                if (SetBandStyle(2, (short)(value)))
                    NotifyContainerChanged("Band3Style", oldValue, cutaway.GetBandStyle(2));

            }
        }
        /// <summary>
        /// Style of engine band 3, with `Rounded` as the designer default.
        /// </summary>
        [DefaultValue(CutawayBandStyleOptions.Rounded)]
        public CutawayBandStyleOptions Band4Style
        {
            get
            {
                if (cutaway != null)
                    return (CutawayBandStyleOptions)cutaway.GetBandStyle(3);
                else
                    return defaultValues.DefaultBand4Style;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band4Style = value;
                    return;
                }
                if (cutaway == null || ((short)value == cutaway.GetBandStyle(3)))
                    return ;
                oldValue = cutaway.GetBandStyle(3);
                if (SetBandStyle(3, (short)(value)))
                    NotifyContainerChanged("Band4Style", oldValue, cutaway.GetBandStyle(3));
            }
        }
        /// <summary>
        /// Style of engine band 4, with `Rectangle` as the designer default.
        /// </summary>
        [DefaultValue(CutawayBandStyleOptions.Rectangle)]
        public CutawayBandStyleOptions Band5Style
        {
            get
            {
                if (cutaway != null)
                    return (CutawayBandStyleOptions)cutaway.GetBandStyle(4);
                else
                    return defaultValues.DefaultBand5Style;
            }
            set
            {
                int oldValue;
                if (_Initializing)
                {
                    _band5Style = value;
                    return;
                }
                if (cutaway == null || ((short)value == cutaway.GetBandStyle(4)))
                    return ;
                oldValue = cutaway.GetBandStyle(4);
                if (SetBandStyle(4, (short)(value)))
                    NotifyContainerChanged("Band5Style", oldValue, cutaway.GetBandStyle(4));
            }
        }
        /// <summary>
        /// Reports the engine's band count, or the configured default count without an engine.
        /// </summary>
        [DefaultValue((short)7)]
        public short BandCount
        {
            get
            {
                if (cutaway != null)
                    return cutaway.BandCount;
                else
                    return defaultValues.DefaultBandCount;
            }
            set
            {
            }
        }
        /// <summary>
        /// Designer reset for `BlinkColor`; it goes through the public setter, so it is skipped
        /// when no engine exists or the color already matches.
        /// </summary>
        private void ResetBlinkColor()
        {
            BlinkColor = defaultValues.DefaultBlinkColor;
        }
        public Color BlinkColor
        {
            get
            {
                if (cutaway != null)
                    return cutaway.ActiveBlinkColor;
                else
                    return defaultValues.DefaultBlinkColor;
            }
            // Both the active and the stored blink color receive the new value, and the comparison
            // is made against the active one.
            set
            {
                if (null == cutaway)
                    return ;
                if (value == cutaway.ActiveBlinkColor)
                    return;
                Color old;
                old = cutaway.ActiveBlinkColor;
                cutaway.ActiveBlinkColor = value;
                cutaway.BlinkColor = value;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        [DefaultValue(CutawayBlinkModeOptions.Color)]
        public CutawayBlinkModeOptions BlinkMode
        {
            get
            {
                if (cutaway != null)
                    return cutaway.ActiveBlinkMode;
                else
                    return defaultValues.DefaultBlinkMode;
            }
            set
            {
                if (null == cutaway)
                    return ;
                if (value == cutaway.ActiveBlinkMode)
                    return ;
                CutawayBlinkModeOptions old;
                old = cutaway.ActiveBlinkMode;
                // The mode is clamped between `Color` and `Brightness` and is then mirrored into
                // `BlinkMode`, so the active and stored modes stay equal.
                cutaway.ActiveBlinkMode = (CutawayBlinkModeOptions)NetMisc.NetClamp((short)value, (short)CutawayBlinkModeOptions.Color, (short)CutawayBlinkModeOptions.Brightness);
                cutaway.BlinkMode = cutaway.ActiveBlinkMode;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// The numeric value of the enum is handed to `GetBlinkSpeedRange` as a speed and mapped
        /// back to one of its three members.
        /// </summary>
        [DefaultValue(BlinkSpeedOptions.Medium)]
        public BlinkSpeedOptions BlinkSpeed
        {
            get
            {
                if (cutaway != null)
                    return cutaway.BlinkSpeed;
                else
                    return defaultValues.DefaultBlinkSpeed;
            }
            set
            {
                if (null == cutaway)
                    return ;
                if (value == cutaway.BlinkSpeed)
                    return ;
                BlinkSpeedOptions old;
                old = cutaway.BlinkSpeed;
                // Unlike the other setters, this one repaints without calling `SetModifiedFlag`.
                cutaway.BlinkSpeed = GetBlinkSpeedRange((short)value);
                InvalidateEx();
            }
        }
        [DefaultValue(BorderTypeOptions.FlatLine)]
        public BorderTypeOptions BorderType
        {
            get
            {
                if (cutaway != null)
                    return cutaway.BorderType;
                else
                    return defaultValues.DefaultBorderType;
            }
            set
            {
                if (null == cutaway)
                    return ;
                if (value == cutaway.BorderType)
                    return ;
                // `Enum.IsDefined` turns away numeric values cast to the enum that name no member,
                // so such a value leaves the border unchanged.
                if (!Enum.IsDefined(cutaway.BorderType.GetType(),value))
                    return;
                BorderTypeOptions old;
                old = cutaway.BorderType;
                cutaway.BorderType = value;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Discrete value of engine band 0, written through `SetDiscreteValue`, whose accepted
        /// range is the fixed indices 0 to 4.
        /// </summary>
        [DefaultValue (false)]
        public bool DiscreteValue1
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetDiscreteValue(0);
                else
                    return defaultValues.DefaultDiscreteValue;
            }
            set
            {
                bool oldValue;
                // The value is buffered into `_discreteValue1` during initialization.
                if (_Initializing)
                {
                    _discreteValue1 = value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetDiscreteValue(0))
                    return ;
                oldValue = cutaway.GetDiscreteValue(0);
                if (SetDiscreteValue(0, value))
                    NotifyContainerChanged("DiscreteValue1", oldValue, cutaway.GetDiscreteValue(0));
            }
        }
        /// <summary>
        /// Discrete value of engine band 1.
        /// </summary>
        [DefaultValue(false)]
        public bool DiscreteValue2
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetDiscreteValue(1);
                else
                    return defaultValues.DefaultDiscreteValue;
            }
            set
            {
                bool oldValue;
                if (_Initializing)
                {
                    _discreteValue2 = value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetDiscreteValue(1))
                    return ;
                oldValue = cutaway.GetDiscreteValue(1);
                if (SetDiscreteValue(1, value))
                    NotifyContainerChanged("DiscreteValue2", oldValue, cutaway.GetDiscreteValue(1));
            }
        }
        /// <summary>
        /// Discrete value of engine band 2.
        /// </summary>
        [DefaultValue(false)]
        public bool DiscreteValue3
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetDiscreteValue(2);
                else
                    return defaultValues.DefaultDiscreteValue;
            }
            set
            {
                bool oldValue;
                if (_Initializing)
                {
                    _discreteValue3 = value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetDiscreteValue(2))
                    return ;
                oldValue = cutaway.GetDiscreteValue(2);
                if (SetDiscreteValue(2, value))
                    NotifyContainerChanged("DiscreteValue3", oldValue, cutaway.GetDiscreteValue(2));
            }
        }
        /// <summary>
        /// Discrete value of engine band 3.
        /// </summary>
        [DefaultValue(false)]
        public bool DiscreteValue4
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetDiscreteValue(3);
                else
                    return defaultValues.DefaultDiscreteValue;
            }
            set
            {
                bool oldValue;
                if (_Initializing)
                {
                    _discreteValue4 = value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetDiscreteValue(3))
                    return ;
                oldValue = cutaway.GetDiscreteValue(3);
                if (SetDiscreteValue(3, value))
                    NotifyContainerChanged("DiscreteValue4", oldValue, cutaway.GetDiscreteValue(3));
            }
        }
        /// <summary>
        /// Discrete value of engine band 4, the highest index `setdiscretevalue` accepts.
        /// </summary>
        [DefaultValue(false)]
        public bool DiscreteValue5
        {
            get
            {
                if (cutaway != null)
                    return cutaway.GetDiscreteValue(4);
                else
                    return defaultValues.DefaultDiscreteValue;
            }
            set
            {
                bool oldValue;
                if (_Initializing)
                {
                    _discreteValue5 = value;
                    return;
                }
                if (null == cutaway || value == cutaway.GetDiscreteValue(4))
                    return;
                oldValue = cutaway.GetDiscreteValue(4);
                if (SetDiscreteValue(4, value))
                    NotifyContainerChanged("DiscreteValue5", oldValue, cutaway.GetDiscreteValue(4));
            }
        }
        /// <summary>
        /// Public reset that writes a fixed dark gray (50, 50, 50) through the setter rather than a
        /// value from `defaultValues`.
        /// </summary>
        public void ResetEmptyColor()
        {             
            EmptyColor = Color.FromArgb(50, 50, 50);
        }
        /// <summary>
        /// The empty color is stored directly on the engine; changing it repaints the whole symbol
        /// through `InvalidateEx`.
        /// </summary>
        public Color EmptyColor
        {
            get
            {
                if (cutaway != null)
                    return cutaway.EmptyColor;
                else
                    return defaultValues.DefaultEmptyColor;
            }
            set
            {
                if (cutaway == null || value == cutaway.EmptyColor)
                    return;
                else
                {
                    Color old;
                    old = cutaway.EmptyColor;
                    cutaway.EmptyColor = value;
                    cutaway.SetModifiedFlag();
                    InvalidateEx();
                }
            }
        }
        /// <summary>
        /// Restores the default fill color through the public setter.
        /// </summary>
        public void ResetFillColor()
        {
            FillColor = defaultValues.DefaultFillColor;
        }
        public Color FillColor
        {
            get
            {
                if (cutaway != null)
                    return cutaway.ActiveFillColor;
                else
                    return defaultValues.DefaultFillColor;
            }
            set
            {
                // Returns when no engine exists or the active fill color is already equal to the
                // new value.
                if (cutaway == null || value == cutaway.ActiveFillColor)
                    return;
                else
                {
                    Color old;
                    old = cutaway.ActiveFillColor;
                    // The active and the stored fill color are both updated.
                    cutaway.ActiveFillColor = value;
                    cutaway.FillColor = value;
                    cutaway.SetModifiedFlag();

                    // `ComputePieces` runs with the current client rectangle first, so that the
                    // fill and surface rectangles reflect the current size before their union is
                    // taken.
                    Rectangle control = ClientRectangle;
                    cutaway.ComputePieces(control);
                    
                    RectangleF invalidRectangle = RectF.Union(cutaway.FillRectangle, cutaway.SurfaceRectangle);
                    Region cutawayfillregion = new Region(RectF.ToRectangle(invalidRectangle));
                    // Only the union of the fill and surface rectangles is invalidated, not the
                    // whole control.
                    Invalidate(RectF.ToRectangle(invalidRectangle));
                    cutawayfillregion.Dispose();

                    cutaway.SetModifiedFlag();
                }
            }
        }
        /// <summary>
        /// The analog level, clamped into the range from `LevelMin` to `LevelMax` when set outside
        /// initialization.
        /// </summary>
        [DefaultValue(50.0)]
        public double Level
        {
            get
            {
                if (cutaway != null)
                    return cutaway.Level;
                else
                    return defaultValues.DefaultLevel;
            }
            set
            {

                // The unchanged check comes before the initialization check, so an equal value is
                // ignored in both phases.
                if (cutaway == null || value == cutaway.Level)
                    return ;
                if (_Initializing)
                {

                    // During initialization the raw value is stored without clamping, because the
                    // level range may not have been loaded yet.
                    cutaway.Level = value;
                    return ;
                }
                // In `BlinkAndAnalog` mode this setter does nothing; the level is then driven
                // through `LevelInt`.
                if (cutaway.AnimationMode == AnimationModeOptions.BlinkAndAnalog) return;
                double oldValue = cutaway.Level;
                Rectangle control = ClientRectangle;
                // Example: with `LevelMin` 0 and `LevelMax` 100, a value of 120 becomes 100 and -5
                // becomes 0.
                double newlevel = NetMisc.NetClamp(value, cutaway.LevelMin, cutaway.LevelMax);
                RectangleF invalidRectangle = cutaway.GetInvalidRectFromLevelChange(control, cutaway.Level, newlevel);
                cutaway.Level = newlevel;
                // Repaints through the overridden `Refresh`, which refreshes the parent.
                Refresh();
                cutaway.SetModifiedFlag();
            }
        }
        /// <summary>
        /// Integer level, which is accepted only in `BlinkAndAnalog` mode. Outside initialization,
        /// setting it also sets `Level`.
        /// </summary>
        [DefaultValue((short)50)]
        public short LevelInt
        {
            get
            {
                if (cutaway != null)
                    return cutaway.LevelInt;
                else
                    return defaultValues.DefaultLevelInt;
            }
            set
            {
                if (cutaway == null || value == cutaway.LevelInt)
                    return ;
                if (_Initializing)
                {
                    // During initialization the raw value is stored with no mode check or clamp.
                    cutaway.LevelInt = value;
                    return;
                }
                if (cutaway.AnimationMode != AnimationModeOptions.BlinkAndAnalog) return;
                short oldValue = cutaway.LevelInt;
                Rectangle control = ClientRectangle;
                // Clamps as doubles and casts to `short`. For example, with a range of 0 to 100, a
                // value of 150 becomes 100.
                short newlevel = (short)NetMisc.NetClamp((double)value, (double)cutaway.LevelMin, (double)cutaway.LevelMax);
                // The invalid rectangle is computed from the old `Level` and the new value before
                // either level is assigned, because it needs the old level.
                RectangleF invalidRectangle = cutaway.GetInvalidRectFromLevelChange(control, cutaway.Level, newlevel);
                cutaway.LevelInt = newlevel;
                cutaway.Level = (double)newlevel;
                // Invalidates only the region affected by the level change instead of calling
                // `Refresh`.
                Invalidate(RectF.ToRectangle(invalidRectangle));
                cutaway.SetModifiedFlag();
            }
        }
        /// <summary>
        /// Upper end of the level range used when clamping `Level` and `LevelInt`.
        /// </summary>
        [DefaultValue(100.0)]
        public double LevelMax
        {
            get
            {
                if (cutaway != null)
                    return cutaway.LevelMax;
                else
                    return defaultValues.DefaultLevelMax;
            }
            set
            {
               
                if (_Initializing)
                {
                    // During initialization the value goes straight to the engine, with no
                    // equality check and no adjustment against `LevelMin`.
                    cutaway.LevelMax = (double)value;
                    return;
                }
                if (cutaway == null || cutaway.LevelMax == value)
                    return ;
                double oldValue = cutaway.LevelMax;
                cutaway.LevelMax = (double)value;
                // Keeps the range non-empty. For example, with `LevelMin` 0, setting `LevelMax` to
                // 0 stores 1.
                if (cutaway.LevelMax == cutaway.LevelMin)
                    cutaway.LevelMax += 1.0;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Lower end of the level range. It has no equal-to-max adjustment, so only the `LevelMax`
        /// setter keeps the two ends apart.
        /// </summary>
        [DefaultValue(0.0)]
        public double LevelMin
        {
            get
            {
                if (cutaway != null)
                    return cutaway.LevelMin;
                else
                    return defaultValues.DefaultLevelMin;
            }
            set
            {
                if (_Initializing)
                {
                    cutaway.LevelMin = (double)value;
                    return;
                }
                // Returns when the value is unchanged; otherwise it stores the new value, flags
                // the engine and repaints.
                if (cutaway.LevelMin == value) return;
                double oldValue = cutaway.LevelMin;
                cutaway.LevelMin = (double)value;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Switch stored on the engine and read by its drawing code.
        /// </summary>
        [DefaultValue(false)]
        public bool MultiColorFill
        {
            get
            {
                if (cutaway != null)
                    return cutaway.MultiColorFill;
                else
                    return defaultValues.DefaultMultiFillColor;
            }
            set
            {
                // There is no equality check here, so assigning the current value still flags the
                // engine and repaints.
                if (cutaway == null)
                    return;
                bool oldValue = cutaway.MultiColorFill;

                cutaway.MultiColorFill = value;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        /// <summary>
        /// Windows Forms assigns `Site` when the control is placed on a design surface.
        /// </summary>
        public override ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                // After the base assignment, the setter re-reads the design animation flag from
                // config and fills the component path cache.
                base.Site = value;
                SetDisableDesignAnimation();
                GetComponentPath();
            }
        }
        /// <summary>
        /// Falls back to the private field `visiableAnimationMode` (initially 0) when no engine
        /// exists.
        /// </summary>
        public long VisibleAnimationMode
        {
            get
            {
                {
                    if (cutaway != null)
                        return cutaway.VisibleAnimationMode;
                    else
                        return visiableAnimationMode;
                }
            }

            set
            {
                if (cutaway == null || value == cutaway.VisibleAnimationMode)
                    return;
                string val;
                // The value is applied only when the config item `AllowPropertyPageRuntime` is
                // exactly "1"; any other value or a missing item leaves the mode as it is.
                val = CutawayControl.config.GetItemValue("AllowPropertyPageRuntime");
                if (val != "1")
                    return;
                cutaway.VisibleAnimationMode = value;
            }
        }
        /// <summary>
        /// Backing value reported by the `VisibleAnimationMode` getter when no engine exists; it is
        /// initialized to 0.
        /// </summary>
        private long visiableAnimationMode = 0;
        /// <summary>
        /// Free-text note kept on the engine. Setting it flags the engine as modified but does not
        /// repaint.
        /// </summary>
        [DefaultValue("")]
        public string UserNote1
        {
            get
            {
                if (cutaway != null)
                    return cutaway.UserNote1;
                else
                    return defaultValues.DefaultUserNote1;
            }
            set
            {
                if (cutaway == null || value == cutaway.UserNote1)
                    return;
                string oldValue = cutaway.UserNote1;
                cutaway.UserNote1 = value;
                cutaway.SetModifiedFlag();
            }
        }
        /// <summary>
        /// Second note, handled like `UserNote1`.
        /// </summary>
        [DefaultValue("")]
        public string UserNote2
        {
            get
            {
                if (cutaway != null)
                    return cutaway.UserNote2;
                else
                    return defaultValues.DefaultUserNote2;
            }
            set
            {
                if (cutaway == null || value == cutaway.UserNote2)
                    return;
                string oldValue = cutaway.UserNote2;
                cutaway.UserNote2 = value;
                cutaway.SetModifiedFlag();
            }
        }
        /// <summary>
        /// Third note, handled like `UserNote1`.
        /// </summary>
        [DefaultValue("")]
        public string UserNote3
        {
            get
            {
                if (cutaway != null)
                    return cutaway.UserNote3;
                else
                    return defaultValues.DefaultUserNote3;
            }
            set
            {
                if (cutaway == null || value == cutaway.UserNote3)
                    return;
                string oldValue = cutaway.UserNote3;
                cutaway.UserNote3 = value;
                cutaway.SetModifiedFlag();
            }
        }
        /// <summary>
        /// Surface line switch, stored on the engine and followed by a full repaint when changed.
        /// </summary>
        [DefaultValue(true)]
        public bool WaterSurface
        {
            get
            {
                if (cutaway != null)
                    return cutaway.WaterSurface;
                else
                    return defaultValues.DefaultWaterSurface;
            }
            set
            {
                if (value == cutaway.WaterSurface)
                    return;
                bool oldValue;
                oldValue = cutaway.WaterSurface;
                cutaway.WaterSurface = value;
                cutaway.SetModifiedFlag();
                InvalidateEx();
            }
        }
        #region Standard properties for .net container control
        /// <summary>
        /// The properties in this region are forwarded to the base class. `AutoScrollMargin` and
        /// `BorderStyle` are declared without `override`, so they hide the base members, but both
        /// paths reach the same base storage.
        /// </summary>
        [DefaultValue(false)]
        public override AnchorStyles Anchor
        {
            get
            {
                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }
        public override bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }
        public Size AutoScrollMargin
        {
            get
            {
                return base.AutoScrollMargin;
            }
            set
            {
                base.AutoScrollMargin = value;
            }
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        #endregion
        /// <summary>
        /// Public-facing wrapper; the work is done in `setbandbreakpoint`.
        /// </summary>
        private bool SetBandBreakpoint(int index, double newValue)
        {
            return setbandbreakpoint(index, newValue);
        }
        /// <summary>
        /// Accepts indices from 0 to `BandCount - 1` (0 to 6 with the constructor's 7 bands) and
        /// asserts in debug builds otherwise. It returns true only when a new value was stored,
        /// which is the condition the property setters use before notifying.
        /// </summary>
        private bool setbandbreakpoint(int index, double newValue)
        {
            if (index < 0 || index >= cutaway.BandCount)
            {
                Debug.Assert(false, "Invalid Index", "Index for SetBandBreakpoint is out of range");
                return false;
            }
            else
            {
                if (newValue == cutaway.GetBandBreakpoint(index))
                    return false;
                cutaway.SetBandBreakpoint(index, newValue);
                cutaway.SetModifiedFlag();
                InvalidateEx();
                return true;
            }
        }
        /// <summary>
        /// Wrapper for `setdiscretevalue`.
        /// </summary>
        private bool SetDiscreteValue(int index, bool newValue)
        {
            return setdiscretevalue(index, newValue);
        }
        /// <summary>
        /// Checks the index against the fixed range 0 to 4 rather than `BandCount`, then follows
        /// the same compare, store, flag and repaint steps as the break point helper.
        /// </summary>
        private bool setdiscretevalue(int index, bool newValue)
        {
            if ((index < 0) || (index > 4))
            {
                Debug.Assert(false, "StandardControl:Invalid Index in SetDiscreteValue");
                return false;
            }
            if (newValue == cutaway.GetDiscreteValue(index))
                return false;
            cutaway.SetDiscreteValue(index, newValue);
            cutaway.SetModifiedFlag();
            InvalidateEx();
            return true;
        }
        /// <summary>
        /// Validates the index against `BandCount` and skips an unchanged color. It captures the
        /// band's previous color, or that index's default when the band object is missing, then
        /// stores, flags and repaints.
        /// </summary>
        private bool SetBandColorAndNotify(int index, Color newValue)
        {
            if (index < 0 || index >= cutaway.BandCount)
            {
                Debug.Assert(false, "Invalid Index", "Index for SetBandColor is out of range");
                return false;
            }
            else
            {
                if (newValue == cutaway.GetBandColor(index))
                    return false;
                Color oldValue = Color.Transparent;
                CutawayBands cutawayband;
                cutawayband = cutaway.GetBand(index);
                if (cutawayband != null)
                    oldValue = cutawayband.BandColor;
                cutaway.SetBandColor(index, newValue);
                // The switch only matters when `GetBand` returned null; it picks the default color
                // that matches each of the indices 0 to 4.
                switch (index)
                {
                    case 0:
                        if (cutawayband == null)
                            oldValue = defaultValues.DefaultBand1Color;
                        break;
                    case 1:
                        if (cutawayband == null)
                            oldValue = defaultValues.DefaultBand2Color;
                        break;
                    case 2:
                        if (cutawayband == null)
                            oldValue = defaultValues.DefaultBand3Color;
                        break;
                    case 3:
                        if (cutawayband == null)
                            oldValue = defaultValues.DefaultBand4Color;
                        break;
                    case 4:
                        if (cutawayband == null)
                            oldValue = defaultValues.DefaultBand5Color;
                        break;
                }
                cutaway.SetModifiedFlag();
                InvalidateEx();
                return true;
            }
        }
        /// <summary>
        /// Same index, compare, store, flag and repaint sequence as `setbandbreakpoint`, for the
        /// integer break point.
        /// </summary>
        private bool SetBandIntBreakpoint(int index, int newValue)
        {
            if (index < 0 || index >= cutaway.BandCount)
            {
                Debug.Assert(false, "Invalid Index", "Index for SetBandIntBreakpoint is out of range");
                return false;
            }
            else
            {
                if (newValue == cutaway.GetBandIntBreakpoint(index))
                    return false;
                cutaway.SetBandIntBreakpoint(index, newValue);
                cutaway.SetModifiedFlag();
                InvalidateEx();
                return true;
            }
        }
        /// <summary>
        /// Same sequence for band styles, which the engine holds as `short`.
        /// </summary>
        private bool SetBandStyle(int index, short newValue)
        {
            if (index < 0 || index >= cutaway.BandCount)
            {
                Debug.Assert(false, "Invalid Index", "Index for SetBandStyle is out of range");
                return false;
            }
            else
            {
                if (newValue == cutaway.GetBandStyle(index))
                    return false;
                cutaway.SetBandStyle(index, newValue);
                cutaway.SetModifiedFlag();
                InvalidateEx();
                return true;
            }
        }
        /// <summary>
        /// Maps a numeric speed to three buckets: 350 gives `Slow`, 500 gives `Medium`, and 601
        /// gives `Fast`. A value of exactly 400 is `Slow` and exactly 600 is `Medium`.
        /// </summary>
        private BlinkSpeedOptions GetBlinkSpeedRange(short speed)
        {
            if (speed <= 400)
                return BlinkSpeedOptions.Slow;
            else
            {
                if (speed > 400 && speed <= 600)
                    return BlinkSpeedOptions.Medium;
                else
                    return BlinkSpeedOptions.Fast; 
            }
        }
        /// <summary>
        /// Shared repaint step for the setters; it goes through the overridden `Refresh`, so the
        /// repaint happens through the parent.
        /// </summary>
        private void InvalidateEx()
        {
            Refresh();
        }
        /// <summary>
        /// Target of the engine's redraw callback and the band collection change callback. It skips
        /// the repaint when blinking is color-based and no animation mode is set.
        /// </summary>
        internal void RedrawSymbol()
        {
            if ((this.BlinkMode == CutawayBlinkModeOptions.Color) && (this.AnimationMode == AnimationModeOptions.None))
                return;
            Refresh();
        }
        /// <summary>
        /// Does not call `base.Refresh`, so the control is repainted through its parent and through
        /// `m_ParentFm` when either is set.
        /// </summary>
        public override void Refresh()
        {
            if (null != Parent)
                Parent.Refresh();
            if (null != m_ParentFm)
                m_ParentFm.Refresh();
        }
        /// <summary>
        /// Copies a control's settings into another instance. It first assigns the public
        /// properties, then gives `dest` a fresh engine filled by `Cutaway.CopyProperties`, and
        /// finally rebuilds the bands as new objects.
        /// </summary>
        internal static void CopyProperties(CutawayControl source, ref CutawayControl dest)
        {
            CutawayControl s, d;
            s = source;
            d = dest;
            Cutaway destcutaway;
            // Both references must be non-null; otherwise it asserts in debug builds and copies
            // nothing.
            if (source == null || dest == null)
            {
                Debug.Assert(false, "Null referance for Exchange Properties");
                return;
            }
            dest.BandCount = source.BandCount;
            dest.EmptyColor = source.EmptyColor;
            dest.FillColor = source.FillColor;
            dest.BorderType = source.BorderType;
            dest.WaterSurface = source.WaterSurface;
            dest.BlinkMode = source.BlinkMode;
            dest.BlinkColor = source.BlinkColor;
            dest.BlinkSpeed = source.BlinkSpeed;
            dest.LevelMax = source.LevelMax;
            dest.LevelMin = source.LevelMin;
            dest.Level = source.Level;
            dest.LevelInt = source.LevelInt;
            dest.MultiColorFill = source.MultiColorFill;
            dest.UserNote1 = source.UserNote1;
            dest.UserNote2 = source.UserNote2;
            dest.UserNote3 = source.UserNote3;
            // The component path has no public setter, so the private field is copied directly.
            dest.componentPath = source.componentPath;
            // The previous cutaway is released and the new Cutaway gets dest's redraw handler.
            if (dest.cutaway != null)
            {
                if (dest.BandsCollection != null)
                    dest.BandsCollection.callbackBandCollectionChangeNotify -= new CutawayBandCollection.NotifyBandCollectionChangeDelegate(dest.RedrawSymbol);
                dest.cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(dest.RedrawSymbol);
                dest.cutaway.Dispose();
            }
            // The new engine is subscribed to `dest.RedrawSymbol` before the copy, so redraw
            // notifications from it reach the destination control.
            dest.cutaway = new Cutaway();
            dest.cutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(dest.RedrawSymbol);
            destcutaway = dest.cutaway;
            Cutaway.CopyProperties(source.cutaway, ref destcutaway);
            if (dest.cutaway != null)
            {
                SymbolFactoryNetEngine.CutawayBandCollection cutawayBands;
                cutawayBands = new SymbolFactoryNetEngine.CutawayBandCollection();
                // Each source band is copied field by field into a new `CutawayBands` object, so
                // the destination never shares band instances with the source.
                for (int band = 0; band < source.cutaway.BandCount; band++)
                {
                    SymbolFactoryNetEngine.CutawayBands sourceCB, destCB;
                    sourceCB = (SymbolFactoryNetEngine.CutawayBands)source.cutaway.GetBand(band);
                    destCB = new SymbolFactoryNetEngine.CutawayBands();
                    destCB.BandBreakPoint = sourceCB.BandBreakPoint;
                    destCB.BandColor = sourceCB.BandColor;
                    destCB.BandIntBreakPoint = sourceCB.BandIntBreakPoint;
                    destCB.BandStyle = sourceCB.BandStyle;
                    destCB.DiscreteValue = sourceCB.DiscreteValue;
                    destCB.BandCaption = sourceCB.BandCaption;
                    cutawayBands.Add(destCB);
                }
                dest.cutaway.SetBands(cutawayBands);
                // The collection is subscribed after `SetBands`, so band edits on the copy repaint
                // `dest`.
                cutawayBands.callbackBandCollectionChangeNotify += new CutawayBandCollection.NotifyBandCollectionChangeDelegate(dest.RedrawSymbol);
            }

        }
        private void NotifyContainerChanged(string propertyName, Object oldValue, Object newValue) 
        { 
        }

        /// <summary>
        /// Loads the shared configuration. Later calls on the same instance only make sure `config`
        /// is non-null by creating an empty `SymbolConfig` if needed.
        /// </summary>
        private void GetConfig()
        {
            try
            {
                string pathname;
                // Define the Symbol Configuration once 
                // For performance gain
                // Once defined set the variable isConfigDone
                if (isConfigDone)
                {
                    if (CutawayControl.config == null)
                        CutawayControl.config = new SymbolConfig();
                    return;
                }
                // The file name is appended to the component path or, when that is empty, to the
                // executing assembly's folder, giving `<folder>\SymbolFactoryDotNet.Config`.
                pathname = GetComponentPath();
                // A null or empty path falls back to the assembly folder.
                if (string.IsNullOrEmpty(pathname))
                    pathname = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                pathname = pathname + "\\SymbolFactoryDotNet.Config";
                // The flag is set before `ReadConfig`, so a read that throws is not retried on the
                // next call from this instance.
                isConfigDone = true;
                // The result replaces the static `config` shared by all instances, so each new
                // control's first call re-reads the file.
                CutawayControl.config = SymbolConfig.ReadConfig(pathname);
            }
            catch (Exception ex)
            {
                // A failure is reported only as a debug assertion; the control continues with
                // whatever `config` holds.
                System.Diagnostics.Debug.Assert(false, ex.Message);
            }
        }

        /// <summary>
        /// Applies the default visible animation mode first, then the caption texts and hide flags.
        /// </summary>
        private void SetConfigValues()
        {
            SetDefaultVisibleAnimationMode();
            SetConfigAnimationValues();
        }
        /// <summary>
        /// Parses the `DisableDesignAnimation` item as a base-10 number. For example, "1" disables
        /// animation on the engine and "0" enables it. A missing item or a missing engine leaves
        /// the flag unchanged.
        /// </summary>
        private void SetDisableDesignAnimation()
        {
            string value;
            int keyvalue;

            value = CutawayControl.config.GetItemValue("DisableDesignAnimation");
            if (value == null || this.cutaway == null)
                return;
            keyvalue = Convert.ToInt16(value, 10);
            if (keyvalue != 0)
                this.cutaway.DisableAnimation = true;
            else
                this.cutaway.DisableAnimation = false;
        }
        /// <summary>
        /// Without a `VisibleAnimationMode` item the value 99 is used. Both paths assign through
        /// the public setter, so the value takes effect only when `AllowPropertyPageRuntime` is "1"
        /// and it differs from the current mode.
        /// </summary>
        private void SetDefaultVisibleAnimationMode()
        {
            string val;
            long vam;
            if (cutaway == null)
                return;
            val = CutawayControl.config.GetItemValue("VisibleAnimationMode");
            if (val == null)
            {
                this.VisibleAnimationMode = 99;
                return;
            }
            vam = Convert.ToInt64(val, 10);
            this.VisibleAnimationMode = vam;
        }
        /// <summary>
        /// Each text item that is present replaces the engine's caption text.
        /// </summary>
        private void SetConfigAnimationValues()
        {
            string val;
            int keyvalue;
           
            if (cutaway == null)
                return;
            val = CutawayControl.config.GetItemValue("AnimationModeCaptionText");
            if (val != null)
                cutaway.AnimationModeCaptionText = val;
            val = CutawayControl.config.GetItemValue("AnalogColorFillModeText");
            if (val != null)
                cutaway.AnalogColorFillModeText = val;
            val = CutawayControl.config.GetItemValue("DiscreteColorFillModeText");
            if (val != null)
                cutaway.DiscreteColorFillModeText = val;
            val = CutawayControl.config.GetItemValue("AnalogIntColorFillModeText");
            if (val != null)
                cutaway.AnalogIntegerColorFillModeText = val;

            // The hide flags are only ever turned on here: a nonzero number sets the flag, while 0
            // or a missing item leaves the engine's current value.
            val = CutawayControl.config.GetItemValue("HideBandCount");
            if (val != null)
            {
                keyvalue = Convert.ToInt16(val, 10);
                if (keyvalue != 0)
                    cutaway.HideBandCount = true;
            }
            val = CutawayControl.config.GetItemValue("HideAnalogColorFillNotes");
            if (val != null)
            {
                keyvalue = Convert.ToInt16(val, 10);
                if (keyvalue != 0)
                    cutaway.HideAnalogColorFillNotes = true;
            }
            val = CutawayControl.config.GetItemValue("HideDiscreteColorFillNotes");
            if (val != null)
            {
                keyvalue = Convert.ToInt16(val, 10);
                if (keyvalue != 0)
                    cutaway.HideDiscreteColorFillNotes = true;
            }

            val = CutawayControl.config.GetItemValue("HideAnalogIntegerColorFillNotes");
            if (val != null)
            {
                keyvalue = Convert.ToInt16(val, 10);
                if (keyvalue != 0)
                    cutaway.HideAnalogIntegerColorFillNotes = true;
            }
        }
        public void ShowPropertyPage(string controlString)
        {
            showpropertypage(controlString);
        }
        private void showpropertypage(string controlString)
        {

        }
        private const string InstallPathKey = "SOFTWARE\\NordaTix\\Symbol Factory .NET";
        /// <summary>
        /// Returns the cached path, calling `getComponentPath` again whenever the cache is null or
        /// empty.
        /// </summary>
        public string GetComponentPath()
        {
            if ((componentPath == null || componentPath == string.Empty))
            {
                this.componentPath = getComponentPath();
            }
            return componentPath;
        }
        /// <summary>
        /// Returns an empty string, which makes `GetConfig` fall back to the assembly folder.
        /// </summary>
        private string getComponentPath()
        {
            string stringBarCode = "";
            return stringBarCode;
        }
        private void CutawayControl_Paint(object sender, PaintEventArgs e)  // by-pass regular paint events during startup
        {
            // Painting is skipped between `BeginInit` and `EndInit`, because the bands are emptied
            // at that point.
            if (_Initializing) return;
            // Draws into the client area, limited to the clip rectangle the paint event supplies.
            if(cutaway != null)
            cutaway.Draw(e.Graphics, ClientRectangle, e.ClipRectangle);
        }
        /// <summary>
        /// Draws the symbol onto a caller-supplied `Graphics` using `Bounds`, the control's
        /// rectangle in parent coordinates, as both the target and the clip.
        /// </summary>
        public void AlphaDraw(Graphics gx)
        {
            if (_Initializing) return;
            if(cutaway != null )
            cutaway.Draw(gx, Bounds, Bounds);
        }
        /// <summary>
        /// Invalidates the control itself rather than calling the overridden `Refresh`, so a resize
        /// repaints this control directly.
        /// </summary>
        private void CutawayControl_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

     
        /// <summary>
        /// The order matters. The event wiring comes first, then the engine with 7 bands and its
        /// redraw subscription, then `GetConfig` before `SetConfigValues`, because the latter reads
        /// `config`.
        /// </summary>
        public CutawayControl()
        {
            InitializeComponent();
            cutaway = new Cutaway();
            cutaway.BandCount = 7;  //For default Cutaway
            cutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(RedrawSymbol);
            // Subscribes to the engine's band collection when one exists, so band edits lead to
            // `RedrawSymbol`.
            if (BandsCollection != null)
                BandsCollection.callbackBandCollectionChangeNotify += new CutawayBandCollection.NotifyBandCollectionChangeDelegate(RedrawSymbol);
            GetConfig();
            SetConfigValues();
        }
        /// <summary>
        /// Hooks the paint, resize and load handlers that drive drawing and the second config pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "CutawayControl";
            this.Paint += new PaintEventHandler(CutawayControl_Paint);
            this.SizeChanged += new EventHandler(CutawayControl_SizeChanged);
            this.Load += new EventHandler(CutawayControl_Load);
        }

        #region ICloneable Members

        /// <summary>
        /// Builds a new control, which gets its own engine from the constructor, then swaps that
        /// engine for a clone of this one and moves the redraw subscriptions onto the clone.
        /// </summary>
        public object Clone()
        {
            CutawayControl clonedUIObject = new CutawayControl();
            Cutaway clonedCutaway = (Cutaway)this.cutaway.Clone();
            if (clonedCutaway != null)
            {
                clonedCutaway.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(clonedUIObject.RedrawSymbol);
                // The new control's original cutaway and its handlers are released, and the
                // subscription goes to the band collection of the attached clone.
                if (clonedUIObject.BandsCollection != null)
                    clonedUIObject.BandsCollection.callbackBandCollectionChangeNotify -= new CutawayBandCollection.NotifyBandCollectionChangeDelegate(clonedUIObject.RedrawSymbol);
                clonedUIObject.cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(clonedUIObject.RedrawSymbol);
                clonedUIObject.cutaway.Dispose();
                clonedUIObject.cutaway = clonedCutaway;
                if (clonedUIObject.BandsCollection != null)
                    clonedUIObject.BandsCollection.callbackBandCollectionChangeNotify += new CutawayBandCollection.NotifyBandCollectionChangeDelegate(clonedUIObject.RedrawSymbol);
            }
            else
            {
                // When the engine clone is null, the method asserts in debug builds and returns
                // null instead of a control.
                System.Diagnostics.Debug.Assert(false, "Not able to Clone the object");
                return null;
            }
            // Size and `Site` are copied last; assigning `Site` re-reads the design animation flag
            // for the clone's new engine.
            clonedUIObject.Size = this.Size;
            clonedUIObject.Site = this.Site;
            return clonedUIObject;
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Explicit interface implementation, reached only through an `IDisposable` reference.
        /// `base.Dispose()` runs the `Dispose(bool)` override below before the band handlers are
        /// removed here.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (null != components)
            {
                components.Dispose();
            }
            base.Dispose();
            if (BandsCollection != null)
            {
                // Detaches each band's change callback from the collection's `NotifyBandChange`,
                // then detaches the collection's own callback from `RedrawSymbol`.
                foreach (CutawayBands cb in BandsCollection)
                {
                    if (cb.callbackBandChangeNotify != null)
                        cb.callbackBandChangeNotify -= new CutawayBands.NotifyBandChangeDelegate(BandsCollection.NotifyBandChange);
                }
                if (BandsCollection.callbackBandCollectionChangeNotify != null)
                    BandsCollection.callbackBandCollectionChangeNotify -= new
                       CutawayBandCollection.NotifyBandCollectionChangeDelegate(RedrawSymbol);
            }
            if (null != cutaway)
            {
                cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(RedrawSymbol);
                cutaway.Dispose();
            }
            // Setting the field to null makes the getters fall back to `defaultValues` afterwards.
            cutaway = null;
            
        }

        /// <summary>
        /// A page disposes its controls through Dispose(bool), which does not reach the
        /// IDisposable.Dispose above, so the cutaway and its timer handler are released here too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The engine is released only on the managed disposal path; a call with `disposing`
            // false goes straight to the base class.
            if (disposing && null != cutaway)
            {
                cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(RedrawSymbol);
                cutaway.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ISupportInitialize Members

        /// <summary>
        /// The buffers are filled through the getters while the bands still exist. Setting
        /// `BandCount` to 0 comes last, because after it the getters return defaults.
        /// </summary>
        public void BeginInit()
        {
            _Initializing=true;
            // The band values are buffered first, so that those the designer does not set keep
            // their values when EndInit rebuilds the bands.
            _bandCollection = null;
            _band1BreakPoint = Band1Breakpoint;
            _band2BreakPoint = Band2Breakpoint;
            _band3BreakPoint = Band3Breakpoint;
            _band4BreakPoint = Band4Breakpoint;
            _band1IntBreakPoint = Band1IntBreakpoint;
            _band2IntBreakPoint = Band2IntBreakpoint;
            _band3IntBreakPoint = Band3IntBreakpoint;
            _band4IntBreakPoint = Band4IntBreakpoint;
            _band1Color = Band1Color;
            _band2Color = Band2Color;
            _band3Color = Band3Color;
            _band4Color = Band4Color;
            _band5Color = Band5Color;
            _band1Style = Band1Style;
            _band2Style = Band2Style;
            _band3Style = Band3Style;
            _band4Style = Band4Style;
            _band5Style = Band5Style;
            cutaway.BandCount = 0;
        }

        public void EndInit()
        {
            // Clearing the flag makes the property setters write straight to the cutaway again.
            _Initializing = false;
            // The bands emptied at BeginInit come back: as the buffered collection when the
            // designer set one, else as the default bands given the buffered band values.
            if (_bandCollection != null)
                BandsCollection = _bandCollection;
            else
            {
                // Restores the default band count, then writes each buffer through its public
                // property. With the flag cleared, every setter validates the index and skips
                // values that already match.
                cutaway.BandCount = defaultValues.DefaultBandCount;
                Band1Breakpoint = _band1BreakPoint;
                Band2Breakpoint = _band2BreakPoint;
                Band3Breakpoint = _band3BreakPoint;
                Band4Breakpoint = _band4BreakPoint;
                Band1IntBreakpoint = _band1IntBreakPoint;
                Band2IntBreakpoint = _band2IntBreakPoint;
                Band3IntBreakpoint = _band3IntBreakPoint;
                Band4IntBreakpoint = _band4IntBreakPoint;
                Band1Color = _band1Color;
                Band2Color = _band2Color;
                Band3Color = _band3Color;
                Band4Color = _band4Color;
                Band5Color = _band5Color;
                Band1Style = _band1Style;
                Band2Style = _band2Style;
                Band3Style = _band3Style;
                Band4Style = _band4Style;
                Band5Style = _band5Style;
            }
        }

        #endregion

        /// <summary>
        /// Second configuration pass on load. `GetConfig` takes its short path here, and
        /// `SetConfigValues` re-applies the config values to the engine.
        /// </summary>
        private void CutawayControl_Load(object sender, EventArgs e)
        {
            GetConfig();
            SetConfigValues();
        }
       
    }
}
