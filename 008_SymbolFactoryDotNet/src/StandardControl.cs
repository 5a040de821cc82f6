using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetToolKit;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Serializable. The active symbol, defaults and blink state are excluded from serialization.
	/// Between BeginInit and EndInit, values are buffered in the underscore fields.
	/// </summary>
	[Serializable]
	public class StandardControl : System.Windows.Forms.UserControl, ICloneable, IDisposable, System.ComponentModel.ISupportInitialize
	{
		private const string InstallPathKey = "SOFTWARE\\Contoso\\Symbol Factory .NET"; 
		private bool isXamlVersionChanged = false;
		internal static string xamlCurrentVersion = "001";

		private double _band1BreakPoint;
		private double _band2BreakPoint;
		private double _band3BreakPoint;
		private double _band4BreakPoint;
		private int _band1IntBreakPoint;
		private int _band2IntBreakPoint;
		private int _band3IntBreakPoint;
		private int _band4IntBreakPoint;
		private Color _band1Color;
		private Color _band2Color;
		private Color _band3Color;
		private Color _band4Color;
		private Color _band5Color;
		private BandStyleOptions _band1Style;
		private BandStyleOptions _band2Style;
		private BandStyleOptions _band3Style;
		private BandStyleOptions _band4Style;
		private BandStyleOptions _band5Style;
		private Size _size;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		
		[NonSerialized]
		internal ActiveSymbol activeSymbol = new ActiveSymbol();

		private bool _Initializing = false;
		private bool _BackStyleInitialized = false;

		internal SymbolConfig config = null;
		
		[NonSerialized]
		private DefaultValues defaultValues = new DefaultValues();

		private Bitmap backgroundBitmap = null;
		private Bitmap blinkOffBitmap = null;
		private Bitmap blinkOnBitmap = null;
		private Region blinkOffRegion = null;
		private Region blinkOnRegion = null;
		private Color _backColor = Color.Transparent; //Buffer to hold what the user enters when in the initialization state
		private bool isDefaultPaddingSet = false;
		private bool clickTransparencyOn = false;
		/// <summary>
		/// Static, so it is shared by all instances. It is copied into each new symbol only when it
		/// has been set.
		/// </summary>
		private static object IsDemo = null;
		private DebugClass debugData = new DebugClass();
		private int padding = 0;       
		private long visiableAnimationMode = 99; //Use all animations by default
		public byte[] m_RgnData = null;
		private IntPtr m_hBmpRgn = IntPtr.Zero;
		private IntPtr m_hBlinkOffRgn = IntPtr.Zero;
		private IntPtr m_hBlinkOnRgn = IntPtr.Zero;
		private int m_RgnIdx = 0;
	
		[NonSerialized]
		private static SymbolConfig configData = null;
		private static bool isConfigDone = false;
		public System.Windows.Forms.UserControl m_ParentFm = null;
		[NonSerialized]
		private bool previousBlinkOn = false;
		private SolidBrush BackBrush;
		private SolidBrush TransBr;

		private void InitializeComponent()
		{
			this.Name = "StandardControl";
			this.Size = new Size(121, 121);
			this.SizeChanged += new System.EventHandler(this.StandardControl_SizeChanged);
		}
					
		/// <summary>
		/// Constructor
		/// </summary>
		public StandardControl()
		{			
			Size size = this.activeSymbol.SymbolSize;
			this.Category = "1PMP.cat2";
			// this call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// Register the callback used when we need to refresh
			this.activeSymbol.callbackNotifyRedraw += new ActiveSymbol.NotifyRedrawDelegate(this.RedrawSymbol);
			// A null IsDemo leaves the symbol's own setting unchanged.
			if (IsDemo != null) this.activeSymbol.IsDemo = (bool)IsDemo;
		}

        #region Properties

		/// <summary>
		/// AnalogIntValue1 - Property to set and read int value used in color fill
		/// </summary>
		[DefaultValue(0)]
		public short AnalogIntValue1
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return activeSymbol.AnalogIntValue1;
			}
			set
			{
				// Ignored unless the mode is Analog, so integer values set in any other mode are
				// dropped.
				if (activeSymbol == null || value == activeSymbol.AnalogIntValue1) return;
				if (activeSymbol.AnimationMode != AnimationModeOptions.Analog) return; //Must be in the correct AnimationModeOption
				short oldValue = activeSymbol.AnalogIntValue1;
                int oldBandNumber = activeSymbol.GetBandFromValue(activeSymbol.AnalogIntValue1);
				activeSymbol.SetAnalogValue(0, value); // notify the rest of the system that a value changed.  Parameter index = 0 because StandardControl only supports 1 animation point

                // Reads back the stored value instead of keeping the input. The short cast
                // truncates toward zero, so 12.7 becomes 12.
                activeSymbol.AnalogIntValue1 = (short)activeSymbol.GetAnalogValue(0); // get a copy in integer form
                this.activeSymbol.SetModifiedFlag();
                int newBandNumber = activeSymbol.GetBandFromValue(activeSymbol.AnalogIntValue1);
                // The cached bitmaps carry the band colour, so they are rebuilt only when the
                // value crosses into another band.
                if (newBandNumber != oldBandNumber)
                {
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    this.Refresh();
                }

				// Notify container
				NotifyContainerChanged("AnalogIntValue1", oldValue, activeSymbol.AnalogIntValue1);
			}
		}

		/// <summary>
		/// AnalogValue1 - Property to set and read value used in color fill
		/// </summary>
		[DefaultValue(0)]
		public double AnalogValue1
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return activeSymbol.GetAnalogValue(0);
			}
			set
			{
				if (activeSymbol == null || value == activeSymbol.GetAnalogValue(0)) return;
				// The band is captured before the change, so crossing a breakpoint is detected and
				// the blink caches are dropped.
				int oldBandNumber = activeSymbol.GetBandFromValue(activeSymbol.GetAnalogValue(0));
				double oldValue = activeSymbol.GetAnalogValue(0);
				activeSymbol.SetAnalogValue(0, value);
				int newBandNumber = activeSymbol.GetBandFromValue(activeSymbol.GetAnalogValue(0));
				if (newBandNumber != oldBandNumber)
				{
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
				}
				// Notify container
				NotifyContainerChanged("AnalogValue1", oldValue, activeSymbol.GetAnalogValue(0));
			}
		}

		/// <summary>
		/// AnimationMode - Property to set and read the animation mode of the control
		/// </summary>
		[DefaultValue(AnimationModeOptions.Static)]
		public AnimationModeOptions AnimationMode
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.AnimationMode;
				else return AnimationModeOptions.Static;
			}
			set
			{
				if (value == activeSymbol.AnimationMode) return;
				// A non-static request is replaced by the VisibleAnimationMode value unless that
				// value is 1, 2 or 3.
				if (value != AnimationModeOptions.Static)//If not static visiableAnimationMode is not 0 then use the visiableAnimationMode
				{
					if (activeSymbol.VisibleAnimationMode != 1 && activeSymbol.VisibleAnimationMode != 2 &&
						activeSymbol.VisibleAnimationMode != 3) //1=ColorFill HorColorFill 3=VertColorFill
						value = (AnimationModeOptions)(short)activeSymbol.VisibleAnimationMode; //It can't show animations so set to static.
				}
				AnimationModeOptions oldValue = activeSymbol.AnimationMode;
				// Clamped to the range Static..Analog, so an out-of-range value lands on the
				// nearer end.
				activeSymbol.AnimationMode = (AnimationModeOptions)NetMisc.NetClamp((short)value, (short)AnimationModeOptions.Static, (short)AnimationModeOptions.Analog);
				this.activeSymbol.SetModifiedFlag();
				ClearBlinkOnResource();
 				ClearBlinkOffResource();
				InvalidateEx();
				// Notify container
				NotifyContainerChanged("AnimationMode", oldValue, activeSymbol.AnimationMode);
			}
		}

		/// <summary>
		/// Always true, so the designer serializes BackColor even when it equals the default.
		/// </summary>
		private bool ShouldSerializeBackColor()
		{
			return (true);
		}

        /// <summary>
        /// BackColor Property
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (activeSymbol == null) return Color.Gray;
                else return activeSymbol.BackColor;
            }
            set
            {
                // base.BackColor is updated even while initializing. The getter still reports the
                // symbol's colour.
                base.BackColor = value;
                if (_Initializing) //Set to buffer to later set when the user is done (i.e. EndInitialization)             
                    this._backColor = value;
                else
                {
                    if (activeSymbol != null && value != activeSymbol.BackColor)
                    {
                        Color oldValue = activeSymbol.BackColor;
                        activeSymbol.BackColor = value;
                        activeSymbol.SetModifiedFlag();
                        NotifyContainerChanged("BackColor", oldValue, activeSymbol.BackColor);
                        ClearBlinkOnResource();
                        ClearBlinkOffResource();
                        this.InvalidateEx();
                    }
                }
            }
        }

		/// <summary>
		/// BackStyle - Property to set and read the background style of the control
		/// </summary>
		public BackStyleOptions BackStyle
		{
			get
			{
				if (activeSymbol == null) return BackStyleOptions.Transparent;
				else return activeSymbol.BackStyle;
			}
			set
			{
				// Set even when the value is unchanged. This stops the configured DefaultBackStyle
				// in StandardControl_Load from overriding an explicit choice.
				_BackStyleInitialized = true;
				if (activeSymbol != null && value != activeSymbol.BackStyle)
				{
					// Switching to Opaque with a transparent back colour picks the parent form's
					// colour, or RGB 192,192,192 when there is no parent form.
					if (!_Initializing && value == BackStyleOptions.Opaque && this.BackColor == Color.Transparent)
					{
						if (m_ParentFm != null)
							this.BackColor = m_ParentFm.BackColor;
						else
							this.BackColor = Color.FromArgb(192, 192, 192);
					}
					BackStyleOptions oldValue = activeSymbol.BackStyle;
					activeSymbol.BackStyle = value;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("BackStyle", oldValue, activeSymbol.BackStyle);
					ClearBlinkOnResource();
					ClearBlinkOffResource();
					this.InvalidateEx();
				}
			}
		}

		/// <summary>
		/// Band1Breakpoint - Property to set and read the new and old Breakpoints of Band1
		/// </summary>
		[DefaultValue(90)] // the default value is the breakpoint of Band1.  the initial value is determined by the original breakpoints.
		public double Band1Breakpoint
		{
			get
			{
				if (activeSymbol == null) return defaultValues.DefaultBand1BreakPoint;
				else return activeSymbol.GetBandBreakpoint(0);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band1BreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandBreakpoint(0))
					{
						double oldValue = activeSymbol.GetBandBreakpoint(0);
						if (SetBandBreakpoint(0, value)) //Returns the result of a set band breakpoint operation
							NotifyContainerChanged("Band1Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(0));
					}
				}
			}
		}

		/// <summary>
		/// Band2Breakpoint - Property to set and read the new and old Breakpoints of Band2
		/// </summary>
		[DefaultValue(80)]
		public double Band2Breakpoint
		{
			get
			{
				if (activeSymbol == null) return defaultValues.DefaultBand2BreakPoint;
				else return activeSymbol.GetBandBreakpoint(1);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band2BreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandBreakpoint(1))
					{
						double oldValue = activeSymbol.GetBandBreakpoint(1);
						if (SetBandBreakpoint(1, value)) //Returns the result of a set band breakpoint operation
							NotifyContainerChanged("Band2Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(1));
					}
				}
			}
		}

		/// <summary>
		/// Band3Breakpoint - Property to set and read the new and old Breakpoints of Band3
		/// </summary>
		[DefaultValue(70)]
		public double Band3Breakpoint
		{
			get
			{
				if (activeSymbol == null) return defaultValues.DefaultBand3BreakPoint;
				else return activeSymbol.GetBandBreakpoint(2);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band3BreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandBreakpoint(2))
					{
						double oldValue = activeSymbol.GetBandBreakpoint(2);
						if (SetBandBreakpoint(2, value)) //Returns the result of a set band breakpoint operation
							NotifyContainerChanged("Band3Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(2));
					}
				}
			}
		}

		/// <summary>
		/// Band4Breakpoint - Property to set and read the new and old Breakpoints of Band4
		/// </summary>
		[DefaultValue(50)]
		public double Band4Breakpoint
		{
			get
			{
				if (activeSymbol == null) return defaultValues.DefaultBand4BreakPoint;
				else return activeSymbol.GetBandBreakpoint(3);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band4BreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandBreakpoint(3))
					{
						double oldValue = activeSymbol.GetBandBreakpoint(3);
						if (SetBandBreakpoint(3, value)) //Returns the result of a set band breakpoint operation
							NotifyContainerChanged("Band4Breakpoint", oldValue, activeSymbol.GetBandBreakpoint(3));
					}
				}
			}
		}
		
		private void ResetBand1Color()
		{
			// Does nothing during initialization. Otherwise it applies the default colour with a
			// notification.
			if (_Initializing) return;
			SetBandColorAndNotify(0, defaultValues.DefaultBand1Color);
		}

		/// <summary>
		/// Band1Color - Property to set and read the fill color of band1
		/// </summary>
		public Color Band1Color
		{
			get
			{
 				if (activeSymbol != null)
				{
					Band band = activeSymbol.GetBand(0);
					if (band != null) return band.BandColor;
				}
				return defaultValues.DefaultBand1Color;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band1Color = value;
				}
				else SetBandColorAndNotify(0, value);
			}
		}
		
		private void ResetBand2Color()
		{
			if (_Initializing) return;
			SetBandColorAndNotify(1, defaultValues.DefaultBand2Color);
		}
		
		/// <summary>
		/// Band2Color - Property to set and read the fill color of band2
		/// </summary>
		public Color Band2Color
		{
 			get
			{
 				if (activeSymbol != null)
				{
					Band band = activeSymbol.GetBand(1);
					if (band != null) return band.BandColor;
				}
				return defaultValues.DefaultBand2Color;
 			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band2Color = value;
				}
				else SetBandColorAndNotify(1, value);
			}
		}
	
		private void ResetBand3Color()
		{
			if (_Initializing) return;
			SetBandColorAndNotify(2, defaultValues.DefaultBand3Color);
		}
				
		/// <summary>
		/// Band3Color - Property to set and read the fill color of band3
		/// </summary>
		public Color Band3Color
		{
 			get
			{
 				if (activeSymbol != null)
				{
					Band band = activeSymbol.GetBand(2);
					if (band != null) return band.BandColor;
				}
				return defaultValues.DefaultBand3Color;
 			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band3Color = value;
				}
				else SetBandColorAndNotify(2, value);
			}
		}

		private void ResetBand4Color()
		{
			if (_Initializing) return;
			SetBandColorAndNotify(3, defaultValues.DefaultBand4Color);
		}

		/// <summary>
		/// Band4Color - Property to set and read the fill color of band4
		/// </summary>
		public Color Band4Color
		{
			get
			{
				if (activeSymbol != null)
				{
					Band band = activeSymbol.GetBand(3);
					if (band != null) return band.BandColor;

				}
				return defaultValues.DefaultBand4Color;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band4Color = value;
				}
				else SetBandColorAndNotify(3, value);
			}
		}

		private void ResetBand5Color()
		{
			if (_Initializing) return;
			SetBandColorAndNotify(4, defaultValues.DefaultBand5Color);
		}

		/// <summary>
		/// Band5Color - Property to set and read the fill color of band5
		/// </summary>
		public Color Band5Color
		{
			get
			{
				if (activeSymbol != null)
				{
					Band band = activeSymbol.GetBand(4);
					if (band != null) return band.BandColor;
				}
				return defaultValues.DefaultBand5Color;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band5Color = value;
				}
				else SetBandColorAndNotify(4, value);
			}
		}

		/// <summary>
		/// Band1IntBreakpoint - Property to set and read the new and old Int Breakpoints of Band1
		/// </summary>
		[DefaultValue(90)] // the default value is the breakpoint of Band1.  the initial value is determined by the original breakpoints.
		public int Band1IntBreakpoint
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.GetBandIntBreakpoint(0);
				else return defaultValues.DefaultBand1IntBreakPoint;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band1IntBreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandIntBreakpoint(0))
					{
						int oldValue = activeSymbol.GetBandIntBreakpoint(0);
						if (SetBandIntBreakpoint(0, value)) //Returns the result of a set band int breakpoint operation
							NotifyContainerChanged("Band1IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(0));
					}
				}
			}
		}

		/// <summary>
		/// Band2IntBreakpoint - Property to set and read the new and old Int Breakpoints of Band2
		/// </summary>
		[DefaultValue(80)]
		public int Band2IntBreakpoint
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.GetBandIntBreakpoint(1);
				else return defaultValues.DefaultBand2IntBreakPoint;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band2IntBreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandIntBreakpoint(1))
					{
						int oldValue = activeSymbol.GetBandIntBreakpoint(1);
						if (SetBandIntBreakpoint(1, value)) //Returns the result of a set band int breakpoint operation
							NotifyContainerChanged("Band2IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(1));
					}
				}
			}
		}

		/// <summary>
		/// Band3IntBreakpoint - Property to set and read the new and old Int Breakpoints of Band3
		/// </summary>
		[DefaultValue(70)]
		public int Band3IntBreakpoint
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.GetBandIntBreakpoint(2);
				else return defaultValues.DefaultBand3IntBreakPoint;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band3IntBreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandIntBreakpoint(2))
					{
						int oldValue = activeSymbol.GetBandIntBreakpoint(2);
						if (SetBandIntBreakpoint(2, value)) //Returns the result of a set band int breakpoint operation
							NotifyContainerChanged("Band3IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(2));
					}
				}
			}
		}


		/// <summary>
		/// Band4IntBreakpoint - Property to set and read the new and old Int Breakpoints of Band4
		/// </summary>
		[DefaultValue(50)]
		public int Band4IntBreakpoint
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.GetBandIntBreakpoint(3);
				else return defaultValues.DefaultBand4IntBreakPoint;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band4IntBreakPoint = value;
				}
				else
				{
					if (activeSymbol != null && value != activeSymbol.GetBandIntBreakpoint(3))
					{
						int oldValue = activeSymbol.GetBandIntBreakpoint(3);
						if (SetBandIntBreakpoint(3, value)) //Returns the result of a set band int breakpoint operation
							NotifyContainerChanged("Band4IntBreakpoint", oldValue, activeSymbol.GetBandIntBreakpoint(3));
					}
				}
			}
		}
			
		/// <summary>
		/// Band1Style - Property to set and read the style of band1
		/// </summary>
		[DefaultValue(BandStyleOptions.Hit)]
		[CLSCompliant(false)]
		public BandStyleOptions Band1Style
		{
			get
			{
				if (activeSymbol == null) return BandStyleOptions.Hit;
				else return (BandStyleOptions)activeSymbol.GetBandStyle(0);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band1Style = value;
				}
				else
				{
					if (activeSymbol != null && (int)value != activeSymbol.GetBandStyle(0))
					{
						BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(0);
						if (SetBandStyle(0, (short)value))
							NotifyContainerChanged("Band1Style", oldValue, activeSymbol.GetBandStyle(0));
					}
				}
			}
		}

		/// <summary>
		/// Band2Style - Property to set and read the style of band2
		/// </summary>
		[DefaultValue(BandStyleOptions.LowAlarm)]
		[CLSCompliant(false)]
		public BandStyleOptions Band2Style
		{
			get
			{
				if (activeSymbol == null) return BandStyleOptions.LowAlarm;
				else return (BandStyleOptions)activeSymbol.GetBandStyle(1);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band2Style = value;
				}
				else
				{
					if (activeSymbol != null && (int)value != activeSymbol.GetBandStyle(1))
					{
						BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(1);
						if (SetBandStyle(1, (short)value)) //Returns the result of a set band style operation
							NotifyContainerChanged("Band2Style", oldValue, activeSymbol.GetBandStyle(1));
					}
				}
			}
		}

		/// <summary>
		/// Band3Style - Property to set and read the style of band3
		/// </summary>
		[DefaultValue(BandStyleOptions.DeviationAlarm)]
		[CLSCompliant(false)]
		public BandStyleOptions Band3Style
		{
			get
			{
				if (activeSymbol == null) return BandStyleOptions.DeviationAlarm;
				else return (BandStyleOptions)activeSymbol.GetBandStyle(2);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band3Style = value;
				}
				else
				{
					if (activeSymbol != null && (int)value != activeSymbol.GetBandStyle(2))
					{
						BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(2);
						if (SetBandStyle(2, (short)value)) //Returns the result of a set band style operation
							NotifyContainerChanged("Band3Style", oldValue, activeSymbol.GetBandStyle(2));
					}
				}
			}
		}

		/// <summary>
		/// Band4Style - Property to set and read the style of band4
		/// </summary>
		[DefaultValue(BandStyleOptions.HighAlarm)]
		[CLSCompliant(false)]
		public BandStyleOptions Band4Style
		{
			get
			{
				if (activeSymbol == null) return BandStyleOptions.HighAlarm;
				else return (BandStyleOptions)activeSymbol.GetBandStyle(3);
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band4Style = value;
				}
				else
				{
					if (activeSymbol != null && (int)value != activeSymbol.GetBandStyle(3))
					{
						BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(3);
						if (SetBandStyle(3, (short)value)) //Returns the result of a set band style operation
							NotifyContainerChanged("Band4Style", oldValue, activeSymbol.GetBandStyle(3));
					}
				}
			}
		}

		/// <summary>
		/// Band5Style - Property to set and read the style of band5
		/// </summary>
		[DefaultValue(BandStyleOptions.Miss)]
		[CLSCompliant(false)]
		public BandStyleOptions Band5Style
		{
			get
			{
				if (activeSymbol == null) return BandStyleOptions.Miss;
				else return (BandStyleOptions)activeSymbol.GetBandStyle(4);
				}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._band5Style = value;
				}
				else
				{
					if (activeSymbol != null && (int)value != activeSymbol.GetBandStyle(4))
					{
						BandStyleOptions oldValue = (BandStyleOptions)activeSymbol.GetBandStyle(4);
						if (SetBandStyle(4, (short)value)) //Returns the result of a set band style operation
							NotifyContainerChanged("Band5Style", oldValue, activeSymbol.GetBandStyle(4));
					}
				}
			}
		}

		/// <summary>
		/// BandCount - Property to read the number of bands Hit, LowAlarm, DeviationAlarm, HighAlarm, Miss
		/// </summary>
		[DefaultValue((short)7)]
		public short BandCount
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.BandCount;
				else return defaultValues.DefaultBandCount;
			}
			// Assignments are ignored. The count always comes from the symbol.
			set
			{
				// ignore setting band count
			}
		}

		/// <summary>
		/// BandsCollection - Property to set and read bands in the BandCollection
		/// </summary>
		public BandCollection BandsCollection
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.GetBands();
				else return null;
			}
			set
			{
				// After SetBands, each breakpoint is read back from the symbol and assigned again.
				// Outside initialization the equality check makes these no-ops with no
				// notifications. During initialization they copy the new values into the buffer
				// fields.
				if (activeSymbol != null)
				{
					activeSymbol.SetBands(value);

					//Assign the breakpoints to the symbol, we will not call notify outside if we do
					//the next 2 steps after we called "SetBands"
					Band1Breakpoint = activeSymbol.GetBandBreakpoint(0);
					Band2Breakpoint = activeSymbol.GetBandBreakpoint(1);
					Band3Breakpoint = activeSymbol.GetBandBreakpoint(2);
					Band4Breakpoint = activeSymbol.GetBandBreakpoint(3);

					Band1IntBreakpoint = activeSymbol.GetBandIntBreakpoint(0);
					Band2IntBreakpoint = activeSymbol.GetBandIntBreakpoint(1);
					Band3IntBreakpoint = activeSymbol.GetBandIntBreakpoint(2);
					Band4IntBreakpoint = activeSymbol.GetBandIntBreakpoint(3);

					ClearBlinkOnResource();
					ClearBlinkOffResource();

					// Notify container
					NotifyContainerChanged("BandsCollection", null, activeSymbol.GetBands());
					activeSymbol.SetModifiedFlag();
					this.InvalidateEx();
				}
			}
		} 

		private void ResetBlinkColor()
		{
			BlinkColor = defaultValues.DefaultBlinkColor;
		}

		/// <summary>
		/// BlinkColor - Property Color of blinking
		/// </summary>
		public Color BlinkColor
		{
			get
			{
				if (activeSymbol == null) return defaultValues.DefaultBlinkColor;
				else return activeSymbol.BlinkColor;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.BlinkColor)
				{
					Color oldValue = activeSymbol.BlinkColor;
					activeSymbol.BlinkColor = value;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("BlinkColor", oldValue, activeSymbol.BlinkColor);
					// Only the blink-on cache is dropped here. The blink-off bitmap and region are
					// kept.
					ClearBlinkOnResource();
					InvalidateEx();
				}
			}
		}

		/// <summary>
		/// BlinkMode - Property to set and read the blinking mode of the control
		/// </summary>
		[DefaultValue(BlinkModeOptions.Off)]
		[CLSCompliant(false)]
        public BlinkModeOptions BlinkMode
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return activeSymbol.ActiveBlinkMode;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.ActiveBlinkMode)
				{
					BlinkModeOptions oldValue = activeSymbol.ActiveBlinkMode;
					// Clamped to Off..Alarm. BlinkMode is kept equal to ActiveBlinkMode because
					// painting reads BlinkMode.
					activeSymbol.ActiveBlinkMode = (BlinkModeOptions)NetMisc.NetClamp((short)value, (short)BlinkModeOptions.Off, (short)BlinkModeOptions.Alarm);
					activeSymbol.BlinkMode = activeSymbol.ActiveBlinkMode;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("ActiveBlinkMode", oldValue, activeSymbol.ActiveBlinkMode);
					ClearBlinkOnResource();
					ClearBlinkOffResource();
					InvalidateEx();
				}
			}
		}

		/// <summary>
		/// BlinkSpeed - Property to set and read the bliking speed: 400ms, 800ms or 1200ms
		/// </summary>
		[DefaultValue(BlinkSpeedOptions.Slow)]
		[CLSCompliant(false)]
        public BlinkSpeedOptions BlinkSpeed
		{
			get
			{
				if (activeSymbol == null) return BlinkSpeedOptions.Slow;
				else return activeSymbol.BlinkSpeed;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.BlinkSpeed)
				{
					BlinkSpeedOptions oldValue = activeSymbol.BlinkSpeed;
					// Treated as milliseconds and snapped to one of three speeds.
					activeSymbol.BlinkSpeed = GetBlinkSpeedRange((short)value);
					NotifyContainerChanged("BlinkSpeed", oldValue, activeSymbol.BlinkSpeed);
					InvalidateEx();
				}
			}
		}

		/// <summary>
		/// Category - Property to set and read the category property
		/// </summary>
		public string Category
		{
			get
			{
				if (activeSymbol == null) return "1PMP.cat2";
				else return this.activeSymbol.CategoryName;				 
			}
			set
			{
				string oldValue;
				if (activeSymbol == null) return;
				// Case-insensitive, so "1PMP.cat2" and "1pmp.CAT2" count as the same. Only the
				// name is stored. No symbol is loaded here.
				if (string.Compare(value, this.activeSymbol.CategoryName, true) == 0) return; //Same get out                                 								
				oldValue = activeSymbol.CategoryName;
				this.activeSymbol.CategoryName = value;
				NotifyContainerChanged("Category", oldValue, activeSymbol.CategoryName);
			}
		}

		/// <summary>
		/// ClickTransparencyOn - Property to set and read ClickTransparencyOn property
		/// </summary>
		[DefaultValue(false)]
		public bool ClickTransparencyOn
		{
			get
			{
				return this.clickTransparencyOn;
			}
			set
			{
				this.clickTransparencyOn = value;
			}
		}
            
		/// <summary>
		/// DebugData - Property Returns a handle to DebugData which is only valid if symbol was started in debug mode
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[CLSCompliant(false)]
		public DebugClass DebugData
		{
			get
			{
				return debugData;
			}
			set
			{
				// A null value, or no symbol, only raises the version flag. The next OnPaint or
				// AlphaDraw then reloads the symbol through SetSymbol and clears the flag.
				if (activeSymbol == null || value == null)
				{
					isXamlVersionChanged = true;
					if (activeSymbol != null) this.activeSymbol.isXamlSymbolVersionChanged = true;
				}
				else //We assume that the data is coming from being dropped on the form
				{
					//Change the Symboldebug data as well to keep in sync
					DebugClass oldValue = new DebugClass();
					// The old info is copied into a new object first, because debugData is
					// replaced on the next line.
					oldValue.DebugInfo = this.debugData.DebugInfo;
					debugData = value;
					SymbolDebug symboldbg = new SymbolDebug(value.DebugInfo);
					this.activeSymbol.SymbolDebugData = symboldbg; //Symboldebug needs to be in sync with debug data
					NotifyContainerChanged("DebugData", oldValue, debugData);
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// DiscreteValue1 - Property to set and read first Boolean value
		/// </summary>
		[DefaultValue(false)]
		public bool DiscreteValue1
		{
			get
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.GetDiscreteValue(0);
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.GetDiscreteValue(0))
				{
					bool oldValue = activeSymbol.GetDiscreteValue(0);
					if (SetDiscreteValue(0, value))
						NotifyContainerChanged("DiscreteValue1", oldValue, activeSymbol.GetDiscreteValue(0));
				}
			}
		}

		/// <summary>
		/// DiscreteValue2 - Property to set and read second Boolean value
		/// </summary>
		[DefaultValue(false)]
		public bool DiscreteValue2
		{
			get
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.GetDiscreteValue(1);
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.GetDiscreteValue(1))
				{
					bool oldValue = activeSymbol.GetDiscreteValue(1);
					if (SetDiscreteValue(1, value)) //Return the result of SetDiscreteValue
						NotifyContainerChanged("DiscreteValue2", oldValue, activeSymbol.GetDiscreteValue(1));
				}
			}
		}

		/// <summary>
		/// DiscreteValue3 - Property to set and read third Boolean value
		/// </summary>
		[DefaultValue(false)]
		public bool DiscreteValue3
		{
			get
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.GetDiscreteValue(2);
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.GetDiscreteValue(2))
				{
					bool oldValue = activeSymbol.GetDiscreteValue(2);
					if (SetDiscreteValue(2, value))
						NotifyContainerChanged("DiscreteValue3", oldValue, activeSymbol.GetDiscreteValue(2));
				}
			}
		}

		/// <summary>
		/// DiscreteValue4 - Property to set and read fourth Boolean value
		/// </summary>
		[DefaultValue(false)]
		public bool DiscreteValue4
		{
			get
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.GetDiscreteValue(3);
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.GetDiscreteValue(3))
				{
					bool oldValue = activeSymbol.GetDiscreteValue(3);
					if (SetDiscreteValue(3, value))
						NotifyContainerChanged("DiscreteValue4", oldValue, activeSymbol.GetDiscreteValue(3));
				}
			}
		}

		/// <summary>
		/// DiscreteValue5 - Property to set and read fifth Boolean value
		/// </summary>
		[DefaultValue(false)]
		public bool DiscreteValue5
		{
			get
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.GetDiscreteValue(4);
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.GetDiscreteValue(4))
				{
					bool oldValue = activeSymbol.GetDiscreteValue(4);
					if (SetDiscreteValue(4, value))
						NotifyContainerChanged("DiscreteValue5", oldValue, activeSymbol.GetDiscreteValue(4));
				}
			}
		}
	
		private void ResetFillColor()
		{
			FillColor = Color.FromArgb(0,128,0);
		}

		/// <summary>
		/// FillColor - Property to set and read the fill Color property of the control
		/// </summary>
		public Color FillColor
		{
			get
			{
				if (activeSymbol == null) return Color.FromArgb(0,128,0);
 				else return activeSymbol.ActiveFillColor;
 			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.ActiveFillColor)
				{
					Color oldValue = activeSymbol.ActiveFillColor;
					activeSymbol.ActiveFillColor = value;
					// Both fields receive the same colour, so ActiveFillColor and FillColor stay
					// equal.
					activeSymbol.FillColor = value; //We need to set the symbol.fillcolor as well, otherwise we won't be able to read it later
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("FillColor", oldValue, activeSymbol.FillColor);
					// Only the blink-off bitmap is dropped. Its region and the blink-on cache are
					// kept.
					ClearBlinkOffBitmap();
					InvalidateEx();
				}
			}
		}

		/// <summary>
		/// FillColorMode - Property to set and read the fill mode of the control
		/// </summary>
		[DefaultValue(FillColorModeOptions.Solid)]
		[CLSCompliant(false)]
        public FillColorModeOptions FillColorMode
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return activeSymbol.ActiveFillColorMode;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.ActiveFillColorMode)
				{
					FillColorModeOptions oldValue = activeSymbol.ActiveFillColorMode;
					// Clamped to Solid..HorBlinkAlarm.
					activeSymbol.ActiveFillColorMode = (FillColorModeOptions)NetMisc.NetClamp((short)value, (short)FillColorModeOptions.Solid, (short)FillColorModeOptions.HorBlinkAlarm);
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("FillColorMode", oldValue, activeSymbol.ActiveFillColorMode);
					ClearBlinkOffBitmap();
					ClearBlinkOnResource();
					InvalidateEx();
				}

			}
		}

		/// <summary>
		/// Flip - Property to get or set the current symbol Flip
		/// </summary>
		[DefaultValue(FlipOptions.None)]
		[CLSCompliant(false)]
        public FlipOptions Flip
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return activeSymbol.Flip;
			}
			set
			{
				if (activeSymbol != null && activeSymbol.Flip != value)
				{
					// Values that are not defined members of FlipOptions, such as cast integers,
					// are ignored without notification.
					if (!Enum.IsDefined(activeSymbol.Flip.GetType(), value))
						return;
					FlipOptions oldValue = activeSymbol.Flip;
					activeSymbol.Flip = value;
					NotifyContainerChanged("Flip", oldValue, activeSymbol.Flip);  
					ClearBlinkOffResource();
					ClearBlinkOnResource();
					InvalidateEx();
				}
			}
		}
     
		/// <summary>
		/// Padding - Property to read and write the Padding of a symbol
		/// </summary>
		[DefaultValue(0)]
		public int Padding
		{
			get
			{
 				if (activeSymbol == null) return 0;
				else return activeSymbol.Padding;
			}
			set
			{
				 // Set before the equality check, so even assigning the current value stops the
				 // configured default padding from being applied.
				 isDefaultPaddingSet = true;
				if (value == activeSymbol.Padding) return;
				int oldValue = activeSymbol.Padding;
				this.padding = value;
				activeSymbol.Padding = value;
				NotifyContainerChanged("Padding", oldValue, activeSymbol.Padding);
                ClearBlinkOnResource();
                ClearBlinkOffResource();
                InvalidateEx();
			}
		}
    
		/// <summary>
		/// Rotation - Property to get or set the current symbol rotation
		/// </summary>
		[DefaultValue(RotationOptions.None)]
		[CLSCompliant(false)]
        public RotationOptions Rotation
		{
			get
			{
				if (activeSymbol == null) return 0;
				else return (RotationOptions)activeSymbol.Rotation;
			}
			set
			{
				if (activeSymbol == null) return;
				// Rounds to the nearest multiple of 90, with halves going away from zero. C#
				// integer division truncates toward zero, so 100 becomes 145/90*90 = 90, 44
				// becomes 89/90*90 = 0, and -50 becomes -95/90*90 = -90.
				short newValue = ((int)value >= 0) ? (short)(((short)value + 45) / 90 * 90) : (short)(((short)value - 45) / 90 * 90);
				if (newValue == activeSymbol.Rotation) return;                                
				bool adjustBounds = false;
				int x1 = 0;
				int x2 = 0;
				int y1 = 0;
				int y2 = 0;

				// Only a quarter turn (90 or 270 degrees apart) swaps width and height. For
				// example, rotating from 0 to 90 gives 90, and from 270 to 0 gives 270. A half
				// turn keeps the same bounds.
				int rotationDelta = Math.Abs(newValue - (short)this.Rotation) % 360;
				if (rotationDelta == 90 || rotationDelta == 270)
				{
					//We need to keep the symbol at the same center as the original
					Rectangle r = new Rectangle(this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height);
					int centerX = r.X + r.Width/2;
					int centerY = r.Y + r.Height/2;
					Point center = new Point(centerX, centerY);
					// Swaps width and height around the same centre. For example, location (10,20)
					// with size 100x40 has centre (60,40), so x1 = 40, x2 = 80, y1 = -10 and y2 =
					// 90, which gives new bounds (40,-10) with size 40x100.
					x1 = center.X - r.Height/2;
					x2 = x1 + r.Height;
					y1 = center.Y - r.Width/2;
					y2 = y1 + r.Width;
					adjustBounds = true;
					this.activeSymbol.SymbolSize = new Size(x2 - x1, y2 - y1);
				}
				short oldValue = activeSymbol.Rotation;
				activeSymbol.Rotation = newValue;
				this.activeSymbol.SetModifiedFlag();
				NotifyContainerChanged("Rotation", oldValue, activeSymbol.Rotation);
                ClearBlinkOnResource();
                ClearBlinkOffResource();
                InvalidateEx();
				// Applied last, so the symbol already holds the new rotation and the swapped
				// symbol size when the control itself is resized.
				if (adjustBounds) this.Bounds = new Rectangle(x1, y1, x2-x1, y2-y1);
			}
		}

 		/// <summary>
 		/// Always true, so the designer always serializes Size.
 		/// </summary>
 		private bool ShouldSerializeSize()
		{
			return (true);
		}

		/// <summary>
		/// Size - Property to get or set the Size of the Symbol
		/// </summary>
		public new Size Size
		{
			get 
			{
				return base.Size;
			}
			set
			{
				if (_Initializing) //Set the local so DesignTime can pick it up
				{
					this._size = value;
				}
				else
				{
					Size oldValue = base.Size;
					// With Stretch on, the symbol takes the control size exactly and the aspect
					// ratio is not kept.
					if (Stretch)
					{
						activeSymbol.SymbolSize = value;
						base.Size = value;
						NotifyContainerChanged("Size", oldValue, value);
                        ClearBlinkOnResource();
                        ClearBlinkOffResource();
                        InvalidateEx();
						return;
					}
					Size adjSize;
					//Make sure we account for the adjusted aspect size
					if (this.Rotation == RotationOptions.Rotate90 ||
						this.Rotation == RotationOptions.Rotate270)
					{
						// Flip the width and height for the rotated size
						Size origSize = new Size(this.activeSymbol.originalSize.Height, this.activeSymbol.originalSize.Width);
						adjSize = NetRectangle.GetAspectSize(origSize, value);
					}
					else
					{
						adjSize = NetRectangle.GetAspectSize(this.activeSymbol.originalSize, value);
					}
					if (activeSymbol != null)
					{
						activeSymbol.SymbolSize = adjSize;
						this.activeSymbol.SetModifiedFlag();
					}
					// The control takes the requested size, while the symbol gets the
					// aspect-fitted size inside it.
					base.Size = value;
					NotifyContainerChanged("Size", oldValue, value);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
				}
			}
		}

		/// <summary>
		/// Smoothing  - Enable or disable Smoothing, true = smoothing on
		/// </summary>
		[DefaultValue(true)]
		public bool Smoothing          
		{
			get 
			{
				if (activeSymbol == null) return true;
				else return activeSymbol.Smoothing;
			}
			set
			{
				if (activeSymbol != null && activeSymbol.Smoothing != value)
				{
					bool oldValue = activeSymbol.Smoothing;
					activeSymbol.Smoothing = value;
					NotifyContainerChanged("Smoothing", oldValue, value);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
				}
			}
		}

		/// <summary>
		/// Stretch - Enable or disable stretching of the symbol, true = stretch symbol to control size
		/// </summary>
		[DefaultValue(false)]
		public bool Stretch
		{
			get 
			{
				if (activeSymbol == null) return false;
				else return activeSymbol.Stretch;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.Stretch)
				{
					bool oldValue = activeSymbol.Stretch;
					activeSymbol.Stretch = value;
					NotifyContainerChanged("Stretch", oldValue, activeSymbol.Stretch);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
				}

			}
		}

		/// <summary>
		/// SymbolHandle - Read or Set the Symbol Handle
		/// </summary>
		public long SymbolHandle 
		{
			get
			{
				if (activeSymbol == null) return 26978524; // default 
				else return activeSymbol.SymbolHandle;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.SymbolHandle)
				{
					long oldValue = activeSymbol.SymbolHandle;
					activeSymbol.SymbolHandle = value;
					NotifyContainerChanged("SymbolHandle", oldValue, activeSymbol.SymbolHandle);
                    ClearBlinkOnResource();
                    ClearBlinkOffResource();
                    InvalidateEx();
				}
			}
		}

        /// <summary>
		/// Site 
		/// </summary>        
		public override System.ComponentModel.ISite Site
		{
			get
			{ 
				return base.Site;	
			}
			set
			{				
				base.Site = value;
				// Assigning a site reloads configuration and reapplies the design-time animation
				// setting. Clone relies on this when it copies Site.
				configData = GetConfig();
				this.SetDisableDesignAnimation();
			}
		}

		/// <summary>
		/// VisibleAnimationMode - Property to set and read the visiblity animated flags of the symbol
		/// </summary>
		public long VisibleAnimationMode
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.VisibleAnimationMode;
				else return visiableAnimationMode;
			}
			set
			{
				string itemValue;
				if (activeSymbol != null && value != activeSymbol.VisibleAnimationMode)
				{
					// Changes are accepted only when the config item AllowPropertyPageRuntime is
					// exactly "1". With no config loaded the assignment is ignored.
					if (config == null)
						this.FillConfig();
					itemValue = (config != null) ? config.GetItemValue("AllowPropertyPageRuntime") : null;
					if (itemValue != "1") return;            
				
					activeSymbol.VisibleAnimationMode = value;
				}
			}
		}

		/// <summary>
		/// UserNote1 - Property to set and read the UserNote1
		/// </summary>
		[DefaultValue("")]
		public string UserNote1
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.UserNote1;
				else return this.defaultValues.DefaultUserNote1;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.UserNote1)
				{
					string oldValue = activeSymbol.UserNote1;
					activeSymbol.UserNote1 = value;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("UserNote1", oldValue, activeSymbol.UserNote1);
				}
			}
		}

		/// <summary>
		/// UserNote2 - Property to set and read the UserNote2
		/// </summary>
		[DefaultValue("")]
		public string UserNote2
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.UserNote2;
				else return this.defaultValues.DefaultUserNote2;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.UserNote2)
				{
					string oldValue = activeSymbol.UserNote2;
					activeSymbol.UserNote2 = value;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("UserNote2", oldValue, activeSymbol.UserNote2);
				}
			}
		}

		/// <summary>
		/// UserNote3 - Property to set and read the UserNote3
		/// </summary>
		[DefaultValue("")]
		public string UserNote3
		{
			get
			{
				if (activeSymbol != null) return activeSymbol.UserNote3;
				else return this.defaultValues.DefaultUserNote3;
			}
			set
			{
				if (activeSymbol != null && value != activeSymbol.UserNote3)
				{
					string oldValue = activeSymbol.UserNote3;
					activeSymbol.UserNote3 = value;
					this.activeSymbol.SetModifiedFlag();
					NotifyContainerChanged("UserNote3", oldValue, activeSymbol.UserNote3);
				}
			}
		}

		/// <summary>
		/// Anchor - Over-ride ComControl Anchor property
		/// </summary>
        public override System.Windows.Forms.AnchorStyles Anchor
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
	 
		/// <summary>
		/// AutoScroll - Over-ride ComControl AutoScroll property
		/// </summary>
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

		/// <summary>
		/// AutoScrollMargin - Over-ride ComControl AutoScrollMargin property
		/// </summary>
		public new System.Drawing.Size AutoScrollMargin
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

		/// <summary>
		/// Font - Over-ride ComControl Font property
		/// </summary>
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

		/// <summary>
		/// ForeColor - Over-ride ComControl ForeColor property
		/// </summary>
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
		/// OnPaint - Over-ride ComControl OnPaint event
		/// </summary>
		/// <param name="e">Object of type arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{    
			// Nothing is drawn while initializing or after dispose has cleared the symbol.
			if (_Initializing || activeSymbol == null) return;
			try
			{
				// IsDemo is forced to true on every paint, whatever value the static IsDemo passed
				// in at construction.
				activeSymbol.IsDemo = true; // Set the symbol to the Toolbox Mode
				if (isXamlVersionChanged)
				{                    
					SetSymbol(this.Category, this.SymbolHandle, "SyrozaOnly");
					isXamlVersionChanged = false;
					if (activeSymbol != null) this.activeSymbol.isXamlSymbolVersionChanged = false;
				}
				DrawCachedBitmap(e);
			}
			catch (System.Exception exc)
			{
				System.Diagnostics.Debug.Assert(false, exc.Message);
			}
		}

		/// <summary>
		/// Lets a host draw this control into its own Graphics. The clip passed on is Bounds, which
		/// is in the parent's coordinates.
		/// </summary>
		public void AlphaDraw(Graphics gx)
		{
			PaintEventArgs e = new PaintEventArgs(gx, this.Bounds);
			activeSymbol.IsDemo = true; // Set the symbol to the Toolbox Mode
			if (isXamlVersionChanged)
			{                    
				SetSymbol(this.Category, this.SymbolHandle, "SyrozaOnly");
				isXamlVersionChanged = false;
				if (activeSymbol != null) this.activeSymbol.isXamlSymbolVersionChanged = false;
			}
			DrawCachedBitmap(e);
		}

		/// <summary>
        /// Draws the cached bitmap instead of drawing directly to the control.
        /// </summary>
		private void DrawCachedBitmap(PaintEventArgs e)
		{    
			// An opaque control with a transparent back colour is backed with the parent's back
			// colour.
			if (this.BackStyle == BackStyleOptions.Opaque &&
				this.BackColor == Color.Transparent &&
				m_ParentFm != null)
			{
				NetToolKit.GlobalFunctions.GetBrush(ref BackBrush, this.Parent.BackColor);
				SolidBrush br = BackBrush;
				e.Graphics.FillRectangle(br, base.ClientRectangle);
				br.Dispose();
			}

			// An empty clip rectangle falls back to the symbol size at the origin.
			Rectangle destRect = e.ClipRectangle;
			if (e.ClipRectangle.IsEmpty)
				destRect = new Rectangle(0, 0, activeSymbol.SymbolSize.Width, activeSymbol.SymbolSize.Height);
		
 			// Blink bitmaps and regions are caches. A null cache is rebuilt here on the next
 			// paint, so every setter that changes appearance only needs to clear them.
 			if (activeSymbol.BlinkMode != BlinkModeOptions.Off && activeSymbol.BlinkStateOn)
			{
				if (blinkOnBitmap == null)
					SetNewRegion(true, false); //create the bitmap and the region
				// previousBlinkOn records the last drawn phase. The window-region changes in the
				// off branch run only on the paint that follows an on phase.
				this.previousBlinkOn = activeSymbol.BlinkStateOn;
				if (blinkOnBitmap != null)
					NetToolKit.GlobalFunctions.DrawTransparentImage(blinkOnBitmap, destRect, e.Graphics, NetToolKit.GlobalFunctions.TransparentKeyColor);
			}
			else
			{
				if (blinkOffBitmap == null)
				{
					// Forces the off state before building, so the off bitmap is drawn without the
					// blink colouring.
					activeSymbol.BlinkStateOn = false;
					SetNewRegion(true, true);
				}
				else
				{
					// In Primary mode with a transparent back, the window region shrinks to one
					// pixel after an on phase. Combined with the check below, nothing is drawn
					// during the off phase.
					if (activeSymbol.BlinkMode == BlinkModeOptions.Primary && this.BackStyle == BackStyleOptions.Transparent && this.previousBlinkOn)
					{	// We want a tiny window so we can trap all mouse events as if the whole window was visible we
						// won't be able to tell what event we mean to trap
						this.Region = new Region(new Rectangle(0, 0, 1, 1));
					}
					else
					{
						if (this.BackStyle == BackStyleOptions.Transparent && activeSymbol.ActiveFillColorMode == FillColorModeOptions.BlinkAlarm && this.previousBlinkOn)
						{
							this.Region = null; // m_hBlinkOffRgn is never set, so this removes the window region
						}
					}
				}
				this.previousBlinkOn = activeSymbol.BlinkStateOn;
				if (blinkOffBitmap != null)
				{
					// In Primary mode the off bitmap is kept but never drawn, so the symbol only
					// appears during the on phase.
					if (activeSymbol.BlinkMode != BlinkModeOptions.Primary)
					{
							NetToolKit.GlobalFunctions.DrawTransparentImage(blinkOffBitmap, destRect, e.Graphics, NetToolKit.GlobalFunctions.TransparentKeyColor);
					}
				}
			}
		}

		private void DrawCachedBitmap1(System.Drawing.Graphics g) 
		{
		}

		/// <summary>
		/// Rebuilds one cached bitmap and region. isBlinkOff selects the off or on pair. The
		/// previous object is disposed before its field is replaced. If no bitmap could be created,
		/// the region is left unchanged.
		/// </summary>
		private void SetNewRegion(bool createBitmap, bool isBlinkOff)
		{
			try{ 
			Bitmap newbitmap=null;				
			Region newRegion=null;
		
			// update the cached bitmap
			if (createBitmap)
			{
				newbitmap = GetTransparentBitmap();
				if (newbitmap == null) return;
				if (isBlinkOff)
				{
					if (blinkOffBitmap != null)
						blinkOffBitmap.Dispose();
					blinkOffBitmap = newbitmap;
				}
				else
				{
					if (blinkOnBitmap != null)
						blinkOnBitmap.Dispose();
					blinkOnBitmap = newbitmap;
				}
			}

			// Now we update the region
			if (this.BackStyle == BackStyleOptions.Opaque)
			{
				if (newRegion != null) newRegion.Dispose();
				newRegion = new Region(new Rectangle(0, 0, this.Size.Width, this.Size.Height));
			}
			else
			{
				// Create a tiny region, otherwise if we created a region as big as the control the mouseup click event would never fire
                newRegion = new Region(new Rectangle(0, 0, 10, 10));
				if (newRegion == null) return;
			}
			
			if (isBlinkOff)
			{
				if (blinkOffRegion != null) blinkOffRegion.Dispose();
				blinkOffRegion = newRegion;
				m_hBlinkOffRgn = m_hBmpRgn; 
			}
			else
			{
				if (blinkOnRegion != null) blinkOnRegion.Dispose();
				blinkOnRegion = newRegion;
                // The on-state region handle is a fixed 100x100 rectangle, independent of the
                // control size.
                m_hBlinkOnRgn = NetToolKit.GlobalFunctions.CreateRectRgn(0, 0, 100, 100);
			}
			}
			catch (System.Exception exc)
			{
				System.Diagnostics.Debug.Assert(false, exc.Message);	
			}
		}

		private void ClearBlinkOffResource()
		{
			ClearBlinkOffBitmap();
			ClearBlinkOffRegion();
		}

		private void ClearBlinkOffBitmap()
		{
			if (blinkOffBitmap != null)
			{
				blinkOffBitmap.Dispose();
				blinkOffBitmap = null;
			}
		}

		private void ClearBlinkOffRegion()
		{
			if (blinkOffRegion != null)
			{
				blinkOffRegion.Dispose();
				blinkOffRegion = null;
			}
		}

		private void ClearBlinkOnResource()
		{
			ClearBlinkOnBitmap();
			ClearBlinkOnRegion();
		}

		private void ClearBlinkOnBitmap()
		{
			if (blinkOnBitmap != null)
			{
				blinkOnBitmap.Dispose();
				blinkOnBitmap = null;
			}
		}

		private void ClearBlinkOnRegion()
		{
			if (blinkOnRegion != null)
			{
				blinkOnRegion.Dispose();
				blinkOnRegion = null;
			}
		}

		// Given a bitmap and a color that specifies the transparency region in the bitmap
		// this function returns a region that specifies the non-transparent region
		private Region GetRegion(Bitmap sourceBitmap, Color color)
		{
			// Rebuilt with full alpha, so the key colour's alpha is ignored in the comparison.
			Color regionColor = Color.FromArgb(color.R, color.G, color.B);  //treat the color as a normal color and ignore transparency
			Region region = new Region();  // create an empty region
			region.MakeEmpty();
			Rectangle r = new Rectangle(0,0,0,0);
			bool bRunning = false;
			
			for (int i = 0; i < sourceBitmap.Height; i++)  // do a row wise search for the colored pixels
			{
				for (int j = 0; j < sourceBitmap.Width; j++)
				{
					if(!bRunning)
					{
						Color c = sourceBitmap.GetPixel(j,i);
						if(sourceBitmap.GetPixel(j,i) != regionColor)     // found a non transparent pixel
						{
							bRunning = true;
							r.X = j;
							r.Y = i;
							r.Height = 1;
						}
					}
					else
					{
						if(sourceBitmap.GetPixel(j,i) == regionColor)  // found the first transparent pixel
						{
							bRunning = false;
							r.Width = j - r.X;   // get the width of the non transparent region
							region.Union(r);     // insert the region into return
						}
					}
				}
				// Closes a run that reaches the right edge. With width 10 and a run starting at 7,
				// the width is 10 - 7 = 3.
				if(bRunning)                       // the last pixel in the row is non transparent
				{                                  // so add a rectangle explicitly with the width
					bRunning = false;              // specified.
					r.Width = sourceBitmap.Width - r.X;
					region.Union(r);               // insert the rectangle into region
				}
			}
			return region;                         // return the object
		}

		/// <summary>
		/// Returns a new bitmap the size of the control, and the caller owns it. Because the size
		/// is fixed at creation, every resize must clear the cached bitmaps.
		/// </summary>
		private Bitmap GetTransparentBitmap()
		{
			Bitmap transparentBmp = new Bitmap(base.Width, base.Height);
			Graphics bmpGraphics = Graphics.FromImage(transparentBmp);
			// The whole bitmap is first filled with the transparent key colour, so
			// DrawTransparentImage leaves every pixel the symbol does not cover see-through.
			NetToolKit.GlobalFunctions.GetBrush(ref TransBr, NetToolKit.GlobalFunctions.TransparentKeyColor);
			bmpGraphics.FillRectangle(TransBr, this.ClientRectangle);
			if (this.BackStyle == BackStyleOptions.Opaque)
			{
				// Copies the symbol's back colour into base.BackColor. The BackColor setter's
				// equality check makes this a no-op for the symbol, with no notification.
				this.BackColor = activeSymbol.BackColor;
				SolidBrush br = null;
				if (this.BackColor == Color.Transparent && m_ParentFm != null)
					NetToolKit.GlobalFunctions.GetBrush(ref BackBrush, Color.Transparent);
				else
					NetToolKit.GlobalFunctions.GetBrush(ref BackBrush, this.BackColor);
				br = BackBrush;
				bmpGraphics.FillRectangle(br, this.ClientRectangle);
				br.Dispose();
			}
			if (this.activeSymbol != null) this.activeSymbol.Draw(bmpGraphics, base.ClientRectangle, false);
			bmpGraphics.Dispose();  // save resource
			return transparentBmp;
		}

		/// <summary>
		/// Background is never erased here. Opaque backs are filled in DrawCachedBitmap and
		/// GetTransparentBitmap, and transparent areas are keyed out.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			//Don't paint the background, we don't need it
		}

		// used to round off the speed to on the of 400, 800 or 1200
		private BlinkSpeedOptions GetBlinkSpeedRange(short speed)
		{
			if (speed <= 400) return BlinkSpeedOptions.Fast;
			if (speed > 400 && speed < 1000) return BlinkSpeedOptions.Slow;
			return BlinkSpeedOptions.Slowest;
		}

		/// <summary>
		/// The cached bitmaps are sized to the control, so any resize must drop them.
		/// </summary>
		private void StandardControl_SizeChanged(object sender, System.EventArgs e)
		{
			base.Size = Size;
			ClearBlinkOnResource();
			ClearBlinkOffResource();
			this.Refresh();
		}

		/// <summary>
		/// Same fitting as the Size setter, and it also stores the fitted size on the symbol.
		/// </summary>
		private Size GetNewAspectSize(Size newSize)
		{
			Size adjSize;
			//Make sure we account for the adjusted aspect size
			if (this.Rotation == RotationOptions.Rotate90 ||
				this.Rotation == RotationOptions.Rotate270)
			{
				// Flip the width and height for the rotated size
				Size origSize = new Size(this.activeSymbol.originalSize.Height, this.activeSymbol.originalSize.Width);
				adjSize = NetRectangle.GetAspectSize(origSize, newSize);
			}
			else
			{
				adjSize = NetRectangle.GetAspectSize(this.activeSymbol.originalSize, newSize);
			}
			if (activeSymbol != null)
			{
				activeSymbol.SymbolSize = adjSize;
				this.activeSymbol.SetModifiedFlag();
			}
			return adjSize;
		}

		private void FillConfig()
		{
			// Fills both the instance field and the static configData, which is shared by all
			// instances.
			if (config == null)
			{
				configData = GetConfig();
				config = configData;	//We need to be able to configure the correct version of the Symbol .Config
			}
		}

		// used for blinking
		private void RedrawSymbol()
		{
			if (activeSymbol != null && activeSymbol.IsBandValueChanged == true)
			{
				activeSymbol.IsBandValueChanged = false;
				ClearBlinkOnResource();
				ClearBlinkOffResource();
			}
			this.Refresh();
		}

		/// <summary>
		/// Forwards the tick to the symbol. Repaints come back through callbackNotifyRedraw to
		/// RedrawSymbol.
		/// </summary>
		public void TimerNotify()
		{
			activeSymbol.TimerNotify();
		}

		
        /// <summary>
        /// Forces a repaint of the control. The actual repaint happens a bit later
        /// after the control has times to resize and position other controls.
        /// </summary>
		public override void Refresh()
		{
			// Invalidates the area in the parent, and in the parent form when one is set, so what
			// lies behind the transparent parts is repainted before this control. Nothing is
			// painted synchronously.
			if (base.Parent != null) base.Parent.Invalidate(base.Bounds);
			if (m_ParentFm != null) m_ParentFm.Invalidate(base.Bounds);			
		}

		private void InvalidateEx()
		{
			this.Refresh();
		}

		//This function is called when the symbol picker.ocx or dialog needs the library data of a certain symbol
		internal ArrayList GetDataList(string code)
		{
			// Returns null unless the code string matches and the symbol has an original element.
			if( code == "SyrozaOnly") 
				if(activeSymbol != null && activeSymbol.OriginalFrameworkElement != null) 
					return activeSymbol.OriginalFrameworkElement.ElementList;
			return null;
		}
      
		private void StandardControl_LocationChanged(object sender, System.EventArgs e)
		{
			InvalidateEx();
		}
		

		/// <summary>
		/// Shows the Symbol Properties page to allow for property changes.
		/// </summary>
		/// <param name="controlString"> The type of properties page to be shown</param> 
		public void ShowPropertyPage(string controlString)
		{
			this.showpropertypage(controlString); 
		}

		private void showpropertypage(string controlString)
		{
		
		}

		private SymbolConfig GetConfig()
		{
			 return null;
		}

		internal string GetComponentPath()
		{
			string path="";
			return path;
		}

		/// <summary>
		/// This function gets the config setting that are stored in the
		/// Graphic.config file
		/// </summary>
		private void SetConfigValues()
		{
			if(!this.isDefaultPaddingSet)
				SetDefaultPadding();
			SetDefaultVisibleAnimationMode();
			SetConfigAnimationValues();
		}


		//This function sets whether are able to animate the control at design time
		private void SetDisableDesignAnimation()
		{			
			if( config == null )
				this.FillConfig();

			// Any non-zero integer disables animation. A non-numeric value makes Convert.ToInt16
			// throw a FormatException.
			string result = (config != null) ? config.GetItemValue("DisableDesignAnimation") : null;
			if( result == null || activeSymbol == null) return;

			int value = Convert.ToInt16(result, 10);
			if(value!=0)
				activeSymbol.DisableAnimation = true;
			else
				activeSymbol.DisableAnimation = false;

		}


		// Get the config value for the default padding used at design time.
		// This value is overwritten when the user changes the property of the symbol.
		private void SetDefaultPadding()
		{
			if( config == null )
				this.FillConfig();
		
			string result = config.GetItemValue("DefaultPadding");
			if( result == null || activeSymbol == null) return;
		
			int value = Convert.ToInt16(result, 10);
			this.Padding = value;
		}

		//Gets the Visible Animation Mode config value from the config file and sets all the flags to show all
		//animations designtime
		private void SetDefaultVisibleAnimationMode()
		{
			if( config == null )
				this.FillConfig();
	
			string result = config.GetItemValue ("VisibleAnimationMode");
			if( activeSymbol == null) return;
			
			if(result == null)
			{
				// 0x63 is 99, the same value as the default of visiableAnimationMode.
				this.VisibleAnimationMode = 0x63;
			}
			else
			{
				long value = Convert.ToInt64(result, 10);
				this.VisibleAnimationMode = value;
			}
		
		}
		

		// Get the config values for the animation texts and notes used at design time.
		// These values are overwritten when the user changes the property of the symbol.
		internal void SetConfigAnimationValues()
		{	
			if( config == null )
				this.FillConfig();

			// The Hide flags below are only ever switched on here, never cleared.
			if( activeSymbol == null) return;

			string result = config.GetItemValue("AnimationModeCaptionText");
			if( result != null ) activeSymbol.AnimationModeCaptionText = result;
        
			result = config.GetItemValue("AnalogColorFillModeText");
			if( result != null ) activeSymbol.AnalogColorFillModeText = result;

			result = config.GetItemValue("DiscreteColorFillModeText");
			if( result != null ) activeSymbol.DiscreteColorFillModeText = result;

			result = config.GetItemValue("AnalogIntColorFillModeText");
			if( result != null ) activeSymbol.AnalogIntegerColorFillModeText = result;

			result = config.GetItemValue("HideBandCount");
			if( result != null ) 
			{
				int iValue = Convert.ToInt16(result, 10);
				if(iValue != 0)
					activeSymbol.HideBandCount = true;
			}

			result = config.GetItemValue("HideAnalogColorFillNotes");
			if( result != null ) 
			{
				int iValue = Convert.ToInt16(result, 10);
				if(iValue != 0)
					activeSymbol.HideAnalogColorFillNotes = true;
			}

			result = config.GetItemValue("HideDiscreteColorFillNotes");
			if( result != null ) 
			{
				int iValue = Convert.ToInt16(result, 10);
				if(iValue != 0)
					activeSymbol.HideDiscreteColorFillNotes = true;
			}

			result = config.GetItemValue("HideAnalogIntegerColorFillNotes");
			if( result != null ) 
			{
				int iValue = Convert.ToInt16(result, 10);
				if(iValue != 0)
					activeSymbol.HideAnalogIntegerColorFillNotes = true;
			}
		}

		// Set the color of band according to the index and notify the container that the Clolr changed
		// returns true the colors change; false if the color is the same as the request
		private bool SetBandColorAndNotify(int index, Color newValue)
		{
			// Valid indexes are 0..BandCount-1. Out-of-range indexes assert in debug builds and
			// return false, so no notification is sent.
			if (index < 0 || index >= activeSymbol.BandCount)
			{
				Debug.Assert(false, "Invalid Index", "Index for SetBandColor is out of range");
				return false;
			}
			if (newValue == activeSymbol.GetBandColor(index)) return false;
			Color oldValue = Color.Transparent;
			Band band = activeSymbol.GetBand(index);
			if (band != null)
				oldValue = band.BandColor;
			activeSymbol.SetBandColor(index, newValue);			
			switch (index)
			{
				case 0:
					// When the band does not exist yet, the old value reported is the default
					// colour for that band.
					if (band == null) oldValue = defaultValues.DefaultBand1Color; //If no value has been set default to default
					NotifyContainerChanged("Band1Color", oldValue, newValue);
					break;
				case 1:
					if (band == null) oldValue = defaultValues.DefaultBand2Color; //If no value has been set default to default
					NotifyContainerChanged("Band2Color", oldValue, newValue);
					break;
				case 2:
					if (band == null) oldValue = defaultValues.DefaultBand3Color; //If no value has been set default to default
					NotifyContainerChanged("Band3Color", oldValue, newValue);
					break;
				case 3:
					if (band == null) oldValue = defaultValues.DefaultBand4Color; //If no value has been set default to default
					NotifyContainerChanged("Band4Color", oldValue, newValue);
					break;
				case 4:
					if (band == null) oldValue = defaultValues.DefaultBand5Color; //If no value has been set default to default
					NotifyContainerChanged("Band5Color", oldValue, newValue);
					break;
			}
			this.activeSymbol.SetModifiedFlag();
			InvalidateEx();
			return true;
		}

		// Set the boolean value according to the index and notify the container that the boolean value has changed
		// returns true the boolean value change; false if the boolean value is the same as the request
		private bool SetDiscreteValue(int index, bool newValue)
		{
			// A fixed five discrete values, indexes 0 to 4, independent of BandCount.
			if (index < 0 || index >= 5)
			{
				Debug.Assert(false, "StandardControl:Invalid Index in SetDiscreteValue");
				return false;
			}
			if ( newValue == activeSymbol.GetDiscreteValue(index)) return false;
			activeSymbol.SetDiscreteValue(index, newValue);
			this.activeSymbol.SetModifiedFlag();
			InvalidateEx();
			return true;
		}

		// Set the Band style  according to the index and notify the container that the Band style has changed
		// returns true the style change; false if the style the same as the request
		private bool SetBandStyle(int index, short newValue)
		{
			if (index < 0 || index >= activeSymbol.BandCount)
			{
				Debug.Assert(false, "Invalid Index", "Index for SetBandStyle is out of range");
				return false;
			}
			if ( newValue == activeSymbol.GetBandStyle(index)) return false;
			activeSymbol.SetBandStyle(index, newValue);
			this.activeSymbol.SetModifiedFlag();
			InvalidateEx();
			return true;
		}
			
		// Set the Band int breakpoint according to the index and notify the container that it has changed
		// returns true the value change; false if the value the same as the request
		private bool SetBandIntBreakpoint(int index, int newValue)
		{
			if (index < 0 || index >= activeSymbol.BandCount)
			{
				Debug.Assert(false, "Invalid Index", "Index for SetBandIntBreakpoint is out of range");
				return false;
			}
			if ( newValue == activeSymbol.GetBandIntBreakpoint(index)) return false;
			activeSymbol.SetBandIntBreakpoint(index, newValue);
			this.activeSymbol.SetModifiedFlag();
			InvalidateEx();
			return true;
		}

		private void NotifyContainerChanged(string propertyName, object oldValue, object newValue)
		{		
		}

		// Set the Breakpoint value according to the index and notify the container that the Breakpoints value has changed
		// returns true the value change; false if the value the same as the request
		private bool SetBandBreakpoint(int index, double newValue)
		{
			if (index < 0 || index >= activeSymbol.BandCount)
			{
				Debug.Assert(false, "Invalid Index", "Index for SetBandBreakpoint is out of range");
				return false;
			}
			if ( newValue == activeSymbol.GetBandBreakpoint(index)) return false;
			activeSymbol.SetBandBreakpoint(index, newValue);
			this.activeSymbol.SetModifiedFlag();
			InvalidateEx();
			return true;
		}

	    /// <summary>
	    /// Set the symbol used for this control.
		/// The symbol is read from the category file with the given name (the extension .cat2 is used)
		/// in the category path, and is located by its handle within that category.
	    /// </summary>
	    /// <param name="CategoryName">Name of the category</param>
	    /// <param name="CategoryHandle">Handle of the symbol in the specified category</param>
	    /// <param name="code">the word "SyrozaOnly" must be passed.  This parameter is for internal use.</param>
	    public int SetSymbol(string CategoryName, long CategoryHandle, string code)
		{
			return this.setsymbol(CategoryName, CategoryHandle, code);
		}

		private int setsymbol(string CategoryName, long CategoryHandle, string code)
		{
			int returnValue = -1; // default indicate that calling function can override it with is own syntax
			// Returns -1 for a wrong code, an empty name, a negative handle, or any read failure.
			// It returns 1 only after the symbol is replaced.
			if( code != "SyrozaOnly" ) return returnValue; // we don't want to use code in this new method.

			if( CategoryName == "" || CategoryHandle < 0 ) return returnValue;
			// "Pumps.cat" becomes "Pumps.cat2", and "Pumps" becomes "Pumps.cat2". "Pumps.cat2" is
			// unchanged, because it does not end in ".cat".
			if( CategoryName.EndsWith(".cat") )
				CategoryName = CategoryName.Remove( CategoryName.Length - 4, 4 );
			if( !CategoryName.EndsWith(".cat2") ) CategoryName = CategoryName + ".cat2"; //make sure the filename ends in .cat2
			
			Category category = new Category();
			category.Path = SymbolFactoryNetEngine.CategoryTree.GetCategoryPath(GetComponentPath());
			category.FileName = CategoryName;    				
			if ( category.ReadCategoryFile(false) == -1 )
			{
				// The category is disposed on every exit path after it is created.
				category.Dispose();
				return returnValue;
			}
			int index = category.GetIndexFromHandle( CategoryHandle );
			if( index == -1 ) 
			{
				category.Dispose();
				return returnValue;
			}
			string otherdata = "";
			if (category.ReadSymData(index, ref otherdata) == -1) 
			{
				category.Dispose();
				return returnValue;
			}
			// Only the framework elements are copied into the active symbol, so its bands, colours
			// and modes are kept.
			Symbol tempSymbol = new Symbol(otherdata);
			this.activeSymbol.OriginalFrameworkElement = tempSymbol.OriginalFrameworkElement;
			this.activeSymbol.CacheFrameworkElement = tempSymbol.CacheFrameworkElement;
			this.activeSymbol.SetModifiedFlag();

			// Now update the debugData Property
			string ItemNames = DebugClass.ConvertElementToString(this.activeSymbol.OriginalFrameworkElement.ElementList, this.activeSymbol.OriginalFrameworkElement.canvasSize);
			// Goes through the DebugData setter with a non-null value, so SymbolDebugData is kept
			// in step with it.
			DebugData = new DebugClass(ItemNames);
			ClearBlinkOffResource();
			ClearBlinkOnResource();
			InvalidateEx();
			category.Dispose(); // save resource
			return 1;
		}
	


		private void StandardControl_Load(object sender, System.EventArgs e)
		{
			configData = GetConfig();
			config = configData;
			SetConfigValues();
			// The configured opaque default applies only if BackStyle was never assigned.
			if (config.GetItemValue("DefaultBackStyle") == "Opaque" && !this._BackStyleInitialized)
			{
				//If they make it opaque in the configuration then back it with the background color
				this.BackStyle = BackStyleOptions.Opaque;
			}
		}
    
		#region ICONE

		/// <summary>
		/// Clone will make a copy of the current control
		/// </summary>
		public object Clone()
		{
			StandardControl ctrl = new StandardControl();

			// The clone gets its own symbol copy. Its redraw callback points at the new control so
			// blinking repaints the copy.
			ActiveSymbol tempsymbol = (ActiveSymbol)this.activeSymbol.Clone();
			if (tempsymbol != null)
			{
				tempsymbol.callbackNotifyRedraw += new ActiveSymbol.NotifyRedrawDelegate(ctrl.RedrawSymbol);
				ctrl.activeSymbol = tempsymbol;
			}
			else
			{
				Debug.Assert(false, "Not able to Clone the object");
				return null;
			}
			// Size is copied through the Size setter, which fits the cloned symbol to it.
			ctrl.Size = this.Size;
			ctrl.Site = this.Site;
			ctrl.clickTransparencyOn = this.ClickTransparencyOn;
			// The cached bitmaps and regions are cleared so the clone builds its own on first
			// paint.
			ctrl.ClearBlinkOffResource();
			ctrl.ClearBlinkOnResource();
			return ctrl;
		}

        #region IDisposable Members

		/// <summary>
		/// Explicit interface implementation, so this runs only when called through IDisposable.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (components != null) 
			{				
				components.Dispose();
			}
			base.Dispose();
			if (activeSymbol != null)
			{
				this.activeSymbol.callbackNotifyRedraw -= new ActiveSymbol.NotifyRedrawDelegate(this.RedrawSymbol);
				this.activeSymbol.Dispose();
			}
			// With the symbol null, the getters fall back to their defaults and OnPaint does
			// nothing.
			this.activeSymbol = null;
		}

		#endregion

		#region ISupportInitialize Members

		public void BeginInit()
		{
			begininit();
		}

		/// <summary>
		/// While _Initializing is set, setters for band values, Size and BackColor only write their
		/// buffer fields, and OnPaint draws nothing.
		/// </summary>
		private void begininit()
		{
			this._Initializing = true;
			// The band values are buffered first, so that those the designer does not set keep
			// their values when endinit rebuilds the bands.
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
			// This is a hack so the Symbol creation code gets called for the rest of the fields
			if (activeSymbol != null) activeSymbol.BandCount = 0;
		}
		
		public void EndInit()
		{
			endinit();
		}

		/// <summary>
		/// Size, BackColor and, unless a BandsCollection was set meanwhile, the band values are
		/// pushed from their buffers through the normal setters here. Clearing _Initializing first
		/// makes those setters take effect instead of buffering again.
		/// </summary>
		private void endinit()
		{
			_Initializing = false;
			// Bands emptied at begininit that no BandsCollection replaced come back as the default
			// bands given the buffered band values.
			if (activeSymbol != null && activeSymbol.BandCount == 0)
			{
				activeSymbol.BandCount = defaultValues.DefaultBandCount;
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
			// Marks padding as set, so a padding loaded by the designer is not replaced by the
			// configured default.
			this.isDefaultPaddingSet = true;
			// _size keeps its default value if Size was never assigned during initialization.
			Size = this._size;
			// set the back color property
			this.BackColor = this._backColor;
		}
		#endregion
		


        #endregion
 
    }
}
