using System;
using System.Drawing;
using System.Collections;                               // Arraylist;
using System.Reflection;

using NetToolKit;                                       // RectF
using SymbolFactoryNetEngine;
using System.Diagnostics;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Holds the state and drawing of a tank level gauge: level range, fill and empty colours,
	/// optional liquid surface, border, and bands that recolour or blink the fill.
	/// </summary>
	internal sealed class Cutaway : ICloneable, IDisposable
	{
		// Methods

		// Class constructor
		public Cutaway()
		{
			// First copy the blink mode to active
			ActiveBlinkMode			= BlinkMode;
			// The active values start from the configured defaults, and Draw reads them on every
			// frame.
			ActiveBlinkColor		= BlinkColor;
			ActiveFillColor			= FillColor;
			// timerDelegate is static, so every instance subscribes to the same timer.
			timerDelegate.StartTimer(400);
			timerDelegate.callbackNotifyTimer += new NetToolKit.NetTimerDelegate.NotifyTimerDelegate(TimerNotify);							
			
		} // Cutaway


		// Functions to set or retrieve properties of all objects
		public SymbolFactoryNetEngine.AnimationModeOptions AnimationMode
		{
			get
			{
				return animationMode;
			}
			set
			{
							
				if (animationMode == value)
					return;					// no change in value

				// Undefined enum values are ignored without any error.
				if (!Enum.IsDefined(typeof(AnimationModeOptions),value))
					return;					// Invalid Value

				animationMode = value;
				SetModifiedFlag();
			} // set
		}


		public short BandCount
		{
			get
			{
				return (short)bands.Count;
			}
			set 
			{
				if (value < MinimumBandCount)		// No Bands
					return;

				int oldCount = bands.Count;
								
				// Surplus bands are removed from the end, so the lower-index bands keep their
				// settings.
				if (oldCount > value)
				{
					int removeCount = oldCount-value;			// Bands to remove
					for (int i=0;i<removeCount;i++)
						bands.RemoveAt(oldCount-1-i);
				}
				else
				{
					int addCount	= value-oldCount;			// Bands to Add
					for (int i = oldCount;i<value;i++)
					{
						string cap = "Band";
						// Captions are one-based: index 0 is "Band1".
						cap += (i+1).ToString();
						CutawayBands band;

						// Once the collection already held 7 or more bands, every added band gets
						// breakpoint -1 and a transparent colour. Below that, new bands take
						// descending preset breakpoints by index, which GetBandFromValue's
						// first-match scan relies on.
						if (oldCount >= 7)
							band	= new CutawayBands(-1,-1,false,CutawayBandStyleOptions.OriginalColor,	Color.Transparent,cap);
						else
						{
							switch(i)
							{
								case 0:
									band	= new CutawayBands(90,90,false,CutawayBandStyleOptions.Blink,	Color.Red,cap);
									break;
								case 1:
									band	= new CutawayBands(80.0,80,false,CutawayBandStyleOptions.ChangeColor,	Color.Yellow,cap);
									break;
								case 2:
									band	= new CutawayBands(70.0,70,false,CutawayBandStyleOptions.OriginalColor,	Color.Green,cap);
									break;
								case 3:
									band	= new CutawayBands(50.0,50,false,CutawayBandStyleOptions.ChangeColor,	Color.Yellow,cap);
									break;
								case 4:
									band	= new CutawayBands(30.0,30,false,CutawayBandStyleOptions.Blink,	Color.Red,cap);
									break;
								case 5:
									band	= new CutawayBands(20.0,20,false,CutawayBandStyleOptions.ChangeColor,	Color.Yellow,cap);
									break;
								case 6:
									band	= new CutawayBands(10.0,10,false,CutawayBandStyleOptions.Blink,	Color.Red,cap);
									break;
								default:
									band	= new CutawayBands(-1,-1,false,CutawayBandStyleOptions.OriginalColor,	Color.Transparent,cap);
									break;
							}
						}
						bands.Add(band);
					}
				}
				bandCount			= (short)bands.Count;
				SetModifiedFlag();
			}
		}
		

		public Color BlinkColor
		{
			get
			{
				return blinkColor;
			}
			set
			{
				if (blinkColor == value)
					return;

				blinkColor		= value;

				SetModifiedFlag();
			}
		}


		public CutawayBlinkModeOptions BlinkMode
		{
			
			get
			{
				return blinkMode;
			}
			set
			{
				blinkMode		= value;
				SetModifiedFlag();
			}
		}


		public SymbolFactoryNetEngine.BlinkSpeedOptions BlinkSpeed
		{
			get
			{
				return blinkSpeed;
			}
			set
			{
				blinkSpeed		= value;	
				SetModifiedFlag();
			}
		}


		public SymbolFactoryNetEngine.BorderTypeOptions BorderType
		{
			get
			{
				return borderType;
			}
			set
			{
				if (value == borderType)
					return;

				borderType		= value;	
				SetModifiedFlag();
			}
		}


		public Color EmptyColor
		{
			get
			{
				return emptyColor;
			}
			set
			{
				if (value == emptyColor)
					return;

				emptyColor		= value;
				SetModifiedFlag();
			}
		}


		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				if (value == fillColor)
					return;

				fillColor		= value;
				SetModifiedFlag();
			}
		}

		public double Level
		{
			get
			{
				return level;
			}
			set
			{
				if (value == level)
					return;

				level			= value;
				SetModifiedFlag();
			}
		}


		public short LevelInt
		{
			get
			{
				return levelInt;
			}
			set
			{
				if (value == levelInt)
					return;

				levelInt		= value;

				SetModifiedFlag();
			}
		}


		public double LevelMax
		{
			get
			{
				return levelMax;
			}
			set
			{
				if (value == levelMax)
					return;

				levelMax		= value;

				SetModifiedFlag();
			}
		}


		public double LevelMin
		{
			get
			{
				return levelMin;
			}
			set
			{
				if (value == levelMin)
					return;

				levelMin		= value;				
				SetModifiedFlag();
			}
		}

		
		public bool MultiColorFill
		{
			get
			{
				return multiColorFill;
			}
			set
			{
				if (value == multiColorFill)
					return;

				multiColorFill	= value;

				SetModifiedFlag();
			}
		}


		public string UserNote1
		{
			get
			{
				return userNote1;
			}
			set
			{
				if (value == userNote1)
					return;

				userNote1		= value;

				SetModifiedFlag();
			}
		}


		public string UserNote2
		{
			get
			{
				return userNote2;
			}
			set
			{
				if (value == userNote2)
					return;

				userNote2	= value;

				SetModifiedFlag();
			}
		}


		public string UserNote3
		{
			get
			{
				return userNote3;
			}
			set
			{
				if (value == userNote3)
					return;

				userNote3		= value;

				SetModifiedFlag();
			}
		}

		
		public bool WaterSurface
		{
			get
			{
				return waterSurface;
			}
			set
			{
				if (value == waterSurface)
					return;

				waterSurface		= value;

				SetModifiedFlag();
			}
		}

		public SymbolFactoryNetEngine.CutawayBlinkModeOptions ActiveBlinkMode
		{
			
			get
			{
				return activeBlinkMode;
			}
			
			set
			{
				// Undefined enum values are ignored and the current mode is kept.
				if (Enum.IsDefined(typeof(CutawayBlinkModeOptions),value))
					activeBlinkMode		= value;
			}
		}


		public Color ActiveBlinkColor
		{
			get
			{
				return activeBlinkColor;
			}

			set
			{
				if (activeBlinkColor == value)
					return;

				activeBlinkColor		= value;
			}
		}


		public Color ActiveFillColor
		{
			get
			{
				return activeFillColor;
			}
			set
			{
				if (activeFillColor == value)
					return;

				activeFillColor		= value;

				SetModifiedFlag();
			}
		}


		public bool BlinkStateOn
		{
			get
			{
				return blinkStateOn;
			}
			set
			{
				blinkStateOn		= value;
			}
		}


		public bool DisableAnimation
		{
			get
			{
				return disableAnimation;
			}
			set
			{
				// A redraw is requested at once, so the change shows without waiting for the
				// timer.
				disableAnimation			= value;
				if (null != callbackNotifyRedraw)
					callbackNotifyRedraw(); 
			}
		}


		public RectangleF EmptyRectangle
		{
			get
			{
				return emptyRectangle;
			}
			set
			{
				emptyRectangle		= value;
			}
		}


		public RectangleF FillRectangle
		{
			get
			{
				return fillRectangle;
			}
			set
			{
				fillRectangle		= value;
			}
		}

		
		public RectangleF InsetRectangle
		{
			get
			{
				return insetRectangle;
			}
			set
			{
				insetRectangle		= value;
			}
		}


		public bool IsModified
		{
			get
			{
				return isModified;
			}
			set
			{
				// Marking the object modified always invalidates the data cache.
				isModified		= value;
				if (value)		// if new value is true clear the cache valid variable as well
					IsDataCacheValid	= false;
			} // set
		}


		public bool IsDataCacheValid
		{
			get
			{
				return isDataCacheValid;
			}
			set
			{
				isDataCacheValid	= value;
			} // set
		}


		public long VisibleAnimationMode
		{
			get
			{
				return visibleAnimationMode;
			}
			set
			{
				visibleAnimationMode	= value;
			} // set
		}

		public RectangleF SurfaceRectangle
		{
			get
			{
				return surfaceRectangle;
			}
			set
			{
				surfaceRectangle	= value;
			} // set
		}
		// This function computes the sub pieces rectangles of the object
		public void ComputePieces(Rectangle bounds)
		{
			InsetRectangle	= bounds;
			// The BorderType enum's integer value is used directly as the border width in pixels.
			int borderWidth	= (int)BorderType;
			InsetRectangle	= RectF.Inflate(InsetRectangle,-borderWidth,-borderWidth);

			FillRectangle		= InsetRectangle;
            FillRectangle       = RectF.FromLTRB(FillRectangle.Left, GetInsetCoordFromLevel(Level), FillRectangle.Right ,FillRectangle.Bottom);


			SurfaceRectangle	= InsetRectangle;
			SurfaceRectangle	= RectF.FromLTRB(SurfaceRectangle.Left,SurfaceRectangle.Top,SurfaceRectangle.Right,FillRectangle.Top);
			// The surface is a strip 7% of the inset height that sits directly above the fill top.
			// For example, an inset height of 100 gives a 7 px strip.
			SurfaceRectangle	= RectF.FromLTRB(SurfaceRectangle.Left, SurfaceRectangle.Bottom-(int)(InsetRectangle.Height*0.07),
                                                                                   SurfaceRectangle.Right,SurfaceRectangle.Bottom);
			// Clip to keep surface rect visible
			SurfaceRectangle	= RectF.FromLTRB(SurfaceRectangle.Left,Math.Max(SurfaceRectangle.Top,(float)bounds.Top),
                                                                                   SurfaceRectangle.Right,SurfaceRectangle.Bottom);
			// At the minimum level (within 0.0001) or with the surface disabled, the strip
			// collapses to zero height at the fill top, and DrawSurface then draws nothing.
			if (Level-LevelMin < 0.0001 || !WaterSurface)	// Level at minimum or surface disabled so no Water Surface
				SurfaceRectangle = RectF.FromLTRB(SurfaceRectangle.Left,SurfaceRectangle.Bottom,SurfaceRectangle.Right,SurfaceRectangle.Bottom);

			EmptyRectangle	= InsetRectangle;
			// The empty area runs from the inset top down to the surface top, so empty, surface
			// and fill stack with no gap.
			EmptyRectangle	= RectF.FromLTRB(EmptyRectangle.Left,EmptyRectangle.Top,SurfaceRectangle.Right,SurfaceRectangle.Top);

		} // Compute Size



		// Primary Drawing function
		public void Draw(Graphics g, Rectangle boundsRectangle, Rectangle invalidRectangle)
		{
			SolidBrush myBrush	= null;
			// Setup the brush color
			FillColor		= ActiveFillColor;


			BlinkMode		    = ActiveBlinkMode;
			BlinkColor			= ActiveBlinkColor;

			// check for the special modes
			if ((AnimationModeOptions.ContinuousMode ==AnimationMode) ||
				(AnimationModeOptions.ContinuousInteger ==AnimationMode))    // Continuous Color Change Mode
			{
				// Find out which band we are in
				int band			    = GetBandFromValue(Level);
				switch (GetBandStyle(band))                             // Change the color according to band attributes
				{
					case (short)CutawayBandStyleOptions.OriginalColor:          // No Change, use the fill color
						break;
					
					case (short)CutawayBandStyleOptions.ChangeColor:            // Change the Color enabled
                        FillColor		= GetBandColor(band);
						break;
					
					// Setting BlinkMode to Blink is what makes TimerNotify start toggling
					// BlinkStateOn.
					case (short)CutawayBandStyleOptions.Blink:                  // Change the blink color nenabled
                        BlinkColor		= GetBandColor(band);
                        BlinkMode       = CutawayBlinkModeOptions.Blink;
						break;

				} // switch

			} // if


			if (AnimationModeOptions.DiscreteColorChange == AnimationMode)    // Discrete Color Change Mode
			{
				// Find out which band we are in
				int band			= GetBandFromDiscreteValues();       // First check the discrete Bands
				// -1 means no discrete value is set, so the configured colours are kept.
				if (band >= 0)
				{
					switch (GetBandStyle(band))                             
					{
						case (short)CutawayBandStyleOptions.OriginalColor:  // No Change, use the fill color
							break;
						
						case (short)CutawayBandStyleOptions.ChangeColor:    // Change the Color enabled
							FillColor		= GetBandColor(band);
							break;
						
						case (short)CutawayBandStyleOptions.Blink:          // Change the blink color nenabled
							BlinkColor		= GetBandColor(band);
							BlinkMode		= CutawayBlinkModeOptions.Blink;
							break;

					} // switch
				}
			} // if

				
			// Disabling animation overrides any band result and shows the plain fill with no
			// blink.
			if (DisableAnimation)
			{
				FillColor		            = ActiveFillColor;
				BlinkMode		            = CutawayBlinkModeOptions.NoBlink;
				BlinkColor			        = ActiveBlinkColor;
                BlinkStateOn                = true;     // Start with the default value
			} // if


            // Set to the default color
			Color tempFillColor				= FillColor;
			Color tempEmptyColor			= EmptyColor;
			// During the on phase the empty and fill areas both take the blink colour, so the
			// whole gauge flashes.
			if (CutawayBlinkModeOptions.NoBlink != BlinkMode)
			{
				if (BlinkStateOn)	
				{
					tempFillColor				= BlinkColor;
					tempEmptyColor				= BlinkColor;
				}
				else
				{
					tempFillColor				= FillColor;
					tempEmptyColor				= EmptyColor;
				}
			}

            // Jot down the pieces
            ComputePieces(boundsRectangle);


			// First Draw the Empty Rect.
			RectangleF drawRect				= EmptyRectangle;	
			drawRect						= RectF.Intersect(drawRect,invalidRectangle);		// intersect with invalid rect
			GlobalFunctions.GetBrush(ref tempEmptyBr,tempEmptyColor);
			myBrush							= tempEmptyBr;
			g.FillRectangle(myBrush,RectF.ToRectangle(drawRect));		// Empty Color filled rectangle 
			myBrush.Dispose();
			myBrush							= null;
					
			bool needDraw					= false;
			if (CutawayBlinkModeOptions.NoBlink !=BlinkMode)
				needDraw					= true;

			// Multicolour fill applies only in the continuous modes with at least two bands, and
			// not during a blink-on phase. In the on phase the single-colour path shows the blink
			// colour across the fill.
			if (MultiColorFill && ((AnimationModeOptions.ContinuousMode ==AnimationMode) ||
				(AnimationModeOptions.ContinuousInteger == AnimationMode)) && BandCount > 1 && (!needDraw || !BlinkStateOn))
			{
				DrawMulticolorFill(g,GetBandFromValue(Level),invalidRectangle);
			}
			else					// Maintain the original code
			{
				drawRect					= fillRectangle;
				drawRect					= RectF.Intersect(drawRect,invalidRectangle);		// intersect with invalid rect
				GlobalFunctions.GetBrush(ref tempFillBr,tempFillColor);
				myBrush						= tempFillBr;
				g.FillRectangle(myBrush,RectF.ToRectangle(drawRect));		// Fill Color filled rectangle 
				myBrush.Dispose();
				myBrush						= null;
				
				DrawSurface(g,tempFillColor);
			}


			// Check whether the invalid area reaches the border
			bool flag						= false;
			// The border is redrawn only when the invalid area reaches outside the inset, i.e.
			// into the border strip.
			if (invalidRectangle.Left <InsetRectangle.Left || invalidRectangle.Top <InsetRectangle.Top ||
				invalidRectangle.Right >InsetRectangle.Right || invalidRectangle.Bottom >InsetRectangle.Bottom)
				flag						= true;

			// Third draw the border
			if (flag && (BorderType == BorderTypeOptions.Inset))
			{
				// Inset border: two grey lines on the top and left and two white lines on the
				// bottom and right give a sunken look.
				Pen myPen					= new Pen(Color.FromArgb(128,128,128),1);
				g.DrawLine(myPen,boundsRectangle.Left,boundsRectangle.Bottom,boundsRectangle.Left,boundsRectangle.Top);	// Horizontal
				g.DrawLine(myPen,boundsRectangle.Left,boundsRectangle.Top,boundsRectangle.Right,boundsRectangle.Top);	// Horizontal
				
				g.DrawLine(myPen,boundsRectangle.Left+1,boundsRectangle.Bottom-1,boundsRectangle.Left+1,boundsRectangle.Top+1);	// Horizontal
				g.DrawLine(myPen,boundsRectangle.Left+1,boundsRectangle.Top+1,boundsRectangle.Right-1,boundsRectangle.Top+1);	// Horizontal
				myPen.Dispose();
				myPen						= null;


				myPen						= new Pen(Color.White,1);
				g.DrawLine(myPen,boundsRectangle.Right-1,boundsRectangle.Top+1,boundsRectangle.Right-1,boundsRectangle.Bottom-1);	// Horizontal
				g.DrawLine(myPen,boundsRectangle.Right-1,boundsRectangle.Bottom-1,boundsRectangle.Left,boundsRectangle.Bottom-1);	// Horizontal

				g.DrawLine(myPen,boundsRectangle.Right-2,boundsRectangle.Top+2,boundsRectangle.Right-2,boundsRectangle.Bottom-2);	// Horizontal
				g.DrawLine(myPen,boundsRectangle.Right-2,boundsRectangle.Bottom-2,boundsRectangle.Left+1,boundsRectangle.Bottom-2);	// Horizontal
				myPen.Dispose();
				myPen						= null;
			}
			else if (flag && (BorderType == BorderTypeOptions.FixedSingle))
			{
				// Width-1 and Height-1 keep the rectangle's right and bottom edges inside the
				// bounds.
				Pen myPen					= new Pen(Color.Black,2);
                g.DrawRectangle(myPen, boundsRectangle.Left,  boundsRectangle.Top,
                                       boundsRectangle.Width- 1, boundsRectangle.Height- 1); 
				myPen.Dispose();
				myPen						= null;
			}
			else if (flag && (BorderType == BorderTypeOptions.None))
			{
			}
		} // Draw



        // Draw the multicolor fill
        public void DrawMulticolorFill(Graphics g,int bandIndex, Rectangle invalidRectangle)
        {
            SolidBrush myBrush              = null;

            ArrayList rects = new ArrayList();

            // First Copy the Inset Rectangle
            for (int i=0;i<BandCount;i++)
                rects.Add(InsetRectangle);

            // For each rectangle compute cordinates
            if (AnimationModeOptions.ContinuousInteger == this.AnimationMode)
            {
                for (int i=1;i<BandCount;i++)
                {
                    // Band i starts at the y of breakpoint i-1, and band 0 keeps the inset top.
                    // The bands stack top to bottom only while the breakpoints descend with index,
                    // as the defaults do.
                    int tempY       = GetInsetCoordFromLevel(GetBandIntBreakpoint(i-1));
                    rects[i]        =  RectF.FromLTRB(((RectangleF)rects[i]).Left, tempY, ((RectangleF)rects[i]).Right ,((RectangleF)rects[i]).Bottom);
                }
            } // if
            else
            {
                for (int i=1;i<BandCount;i++)
                {
                    int tempY       = GetInsetCoordFromLevel(GetBandBreakpoint(i-1));
                    rects[i]        =  RectF.FromLTRB(((RectangleF)rects[i]).Left, tempY, ((RectangleF)rects[i]).Right ,((RectangleF)rects[i]).Bottom);
                }
            } // else

            // Each band ends where the next one starts, and the last band keeps the inset bottom.
            // With defaults on a 0..100 inset, band 0 spans y 0..10 and band 1 spans y 10..20.
            for (int i=0;i<BandCount-1;i++)
                rects[i]   = RectF.FromLTRB(((RectangleF)rects[i]).Left, ((RectangleF)rects[i]).Top,((RectangleF)rects[i]).Right,((RectangleF)rects[i+1]).Top);
            
            // Now Draw the rectangles
            for (int i=0;i<BandCount;i++)
            {
                RectangleF  tempRect    = (RectangleF)rects[i];
                // Clipping to the fill rectangle paints only the liquid part, so bands above the
                // level come out empty.
                tempRect                = RectF.Intersect(tempRect, fillRectangle); 
                tempRect		        = RectF.Intersect(tempRect,invalidRectangle);		// intersect with invalid rect
                
                // Bands with the OriginalColor style use the normal fill colour.
                Color tempColor         = ActiveFillColor;
                if(GetBandStyle(i) != (short)CutawayBandStyleOptions.OriginalColor)
                    tempColor           = GetBandColor(i);

    			GlobalFunctions.GetBrush(ref tempFillBr,tempColor);
                myBrush                 = tempFillBr;
				g.FillRectangle(myBrush,RectF.ToRectangle(tempRect));		// Band Color filled rectangle 
				myBrush.Dispose();
				myBrush					= null;
                
                // The surface takes the colour of the band containing the level. It is drawn after
                // that band's rectangle so the fill does not cover it.
                if (i == bandIndex)
                    DrawSurface(g,tempColor);
            } // for i

        } // DrawMulticolorFill


		// Function to draw the water surface
		public void DrawSurface(Graphics g,Color surfaceColor)
		{

			if (SurfaceRectangle.Height > 0)
			{
                // A lighter (+40) and darker (-60) version of the fill colour give the surface its
                // gradient.
                Color lightColor    = NetColor.GetAdjustColorBrightness(surfaceColor,40);
                Color darkColor     = NetColor.GetAdjustColorBrightness(surfaceColor,-60);

                NetColor.DrawGradientRectangle(g,SurfaceRectangle,true,10,darkColor,lightColor);
			}
		} // DrawSurface



		// Band Function Definition
		// These function modify the band value
		public double GetBandBreakpoint(int index)
		{
			if (index < 0 || index >= bands.Count)
			{
				return 0;
			}
			return bands[index].BandBreakPoint;
		}


		public void  SetBandBreakpoint(int index,double Value)
		{
			if (index < 0 || index >= bands.Count)
			{
				return;
			}
			if (Value == bands[index].BandBreakPoint)
				return;

			bands[index].BandBreakPoint		= Value;
		}
		

		public bool  GetDiscreteValue(int index)
		{
			if (index < 0 || index >= bands.Count)
			{
				return false;
			}
			return bands[index].DiscreteValue;
		}


		public void  SetDiscreteValue(int index,bool Value)
		{
			if (index < 0 || index >= bands.Count)
			{
				return ;
			}
			if (Value == bands[index].DiscreteValue)
				return;

			bands[index].DiscreteValue	= Value;
		}
		

		public CutawayBands GetBand(int index)
		{
			if (this.bands == null || bands.Count <= index )
			{
				return null;
			} // if
			return bands[index];
		}


		public void  SetBand(int index,CutawayBands band)
		{
			// An index at or past the end appends the band instead of storing it at that index.
			if (bands.Count <= 0 || bands.Count <= index)
				bands.Add(band);
			else
				bands[index]		    = band;
		}


		public void  SetBands(CutawayBandCollection newBands)
		{
			// The given collection is stored by reference, not copied.
			bands	= newBands;
		}
		

		public CutawayBandCollection GetBands()
		{
			return bands;	
		}


		public bool RemoveBand(int index)
		{
			if (index < 0 || index >= bands.Count)
				return false;

			bands.RemoveAt(index);
			return true;
		}

		
		public void  SetBandColor(int index,Color Value)
		{
			if (index < 0 || index >= bands.Count)
			{
				Debug.Assert(false,"Cutaway:Invalid Index in SetBandColor");
				return;
			}

			if (Value == bands[index].BandColor)
				return;

			bands[index].BandColor		= Value;
		} // set


		public Color GetBandColor(int index)
		{
			if (index < 0 || index >= bands.Count)
			{
				return Color.Transparent;
			}
			return bands[index].BandColor;
		}


		public int  GetBandIntBreakpoint(int index)
		{
			if (index < 0 || index >= bands.Count)
			{
				return 0;
			}
			return bands[index].BandIntBreakPoint;
		}


		public void  SetBandIntBreakpoint(int index,int Value)
		{
			if (index < 0 || index >= bands.Count)
			{
				return;
			}
			if (Value == bands[index].BandIntBreakPoint)
				return;
			
			bands[index].BandIntBreakPoint		= Value;
		}


		public void  SetBandStyle(int index,short Value)
		{
			if (index < 0 || index >= bands.Count)
			{
				return;
			}

			if (Value == (int)bands[index].BandStyle)
				return;

            CutawayBandStyleOptions op  = CutawayBandStyleOptions.OriginalColor;
			// Undefined style values fall back to OriginalColor.
			if (Enum.IsDefined(op.GetType(), (int)Value))
				bands[index].BandStyle = (CutawayBandStyleOptions)(int)Value;
			else
   				bands[index].BandStyle = CutawayBandStyleOptions.OriginalColor;
		}


		public short GetBandStyle(int index)
		{
			if (index < 0 || index >= bands.Count)
			{
				return 0;
			}
			return ((short)(int)bands[index].BandStyle);
		}


        // Function to return the y cordinate given a value
        public int GetInsetCoordFromLevel(double levelValue)
        {
            // A zero range would divide by zero, so every level maps to the fill bottom.
            // ComputePieces sets FillRectangle to the inset just before calling this, so that
            // bottom is the inset bottom.
            if (LevelMax == LevelMin)
                return (int)FillRectangle.Bottom;

            // Linear map from level to y. With min 0, max 100, an inset bottom of 200 and a height
            // of 100, a level of 25 gives 200 - 25 = 175. The result is truncated to int.
            double factor      = (levelValue-LevelMin)/(LevelMax-LevelMin);
			return (int)InsetRectangle.Bottom - (int)(InsetRectangle.Height*factor);
        } // GetInsetCoordFromLevel


		// Set the modify flag
		public void SetModifiedFlag()
		{
			SetModifiedFlag(true);
		}


		/// <summary>
		/// Clearing the modified flag also marks the cached data valid.
		/// </summary>
		public void SetModifiedFlag(bool modified)
		{
			IsModified				= modified;
			if (modified)	// if new value is true clear the cache valid variable as well
				IsDataCacheValid	= false;
			else
				IsDataCacheValid	= true;
		}	// SetModifiedFlag


		// Gets the invalid rectangle 
		public RectangleF GetInvalidRectFromLevelChange(Rectangle clientRectangle, double oldLevel, double newLevel)
		{
            // Check if level change will effect the band values
            if ((AnimationModeOptions.ContinuousMode ==AnimationMode) ||
                (AnimationModeOptions.ContinuousInteger ==AnimationMode))    // Continuous Color Change Mode
			{
                // A band change can alter the fill or blink colour of the whole gauge, so the
                // whole client area is invalidated.
                if (GetBandFromValue(newLevel) != GetBandFromValue(oldLevel))
                {
                    return (RectangleF)clientRectangle;
                }
            } // if

			// calculate rect, that changes color
			Level				= NetMisc.NetClamp(oldLevel ,LevelMin,LevelMax);
			ComputePieces(clientRectangle);
			RectangleF rectA	= SurfaceRectangle;
			Level				= NetMisc.NetClamp(newLevel ,LevelMin,LevelMax);
			ComputePieces(clientRectangle);
			// The union of the old and new surface rectangles, padded by 1 px, spans the strip
			// between the two fill tops. That covers every pixel that changes between empty and
			// fill colour.
			rectA				= RectF.FromLTRB(rectA.Left,Math.Min(rectA.Top-1,SurfaceRectangle.Top-1),rectA.Right,Math.Max(rectA.Bottom+1,SurfaceRectangle.Bottom+1));
			
			return rectA;
		}
		// Function to retrieve the band number
		public int GetBandFromValue(double Value)
		{
			if (AnimationModeOptions.ContinuousInteger == this.AnimationMode)
			{
				// Only the first BandCount-1 breakpoints are tested, and the last band catches
				// everything below them. The first band whose breakpoint is <= the value wins.
				// With the default breakpoints 90, 80, 70, 50, 30, 20, 10, a level of 55 returns
				// band 3. With zero bands this returns -1.
				for (int i=0;i<BandCount-1;i++)
				{
					if (Value >= GetBandIntBreakpoint(i))
						return (i);
				} // for
			} // if
			else
			{
                for (int i=0;i<BandCount-1;i++)
                {
                    if (Value >= GetBandBreakpoint(i))
                        return (i);
                } // for
			} // else
			return (BandCount-1);
		}


		// Function to get the discrete band values
		public int GetBandFromDiscreteValues()
		{
			int	i			= 0;
			for ( ;i<BandCount;i++)
			{
				if (GetDiscreteValue(i))
					return (i);
			} // for
			return (-1);
		} // GetBandFromDiscreteValues
  

		// Callback for the timers to notfify when they timeout
		public void TimerNotify()
		{
            // A pending band change takes priority over blinking: it redraws once, clears the
            // flag, and skips the blink update for this tick.
            if (IsBandValueChanged)
            {
                if (null != callbackNotifyRedraw)
                    callbackNotifyRedraw();
                IsBandValueChanged  = false;
            }
            else
            {
                // check
                if ((CutawayBlinkModeOptions.NoBlink == BlinkMode) && !BlinkStateOn)
                {
                    BlinkStateOn    = true;
                    if (null != callbackNotifyRedraw)
                        callbackNotifyRedraw();
                
                    return;
                }
			    // BlinkMode is assigned in Draw from ActiveBlinkMode and any Blink band, so a
			    // band-triggered blink only starts ticking after a Draw has run.
			    if (CutawayBlinkModeOptions.NoBlink == BlinkMode)
				    return;

                // Always draw in blink mode
			    bool oldBlinkMode	= BlinkStateOn;
			    // Blink phase comes from the system tick count, not from counting ticks. With
			    // BlinkSpeed's integer value N, the state is on for the first N ms of every 2N ms
			    // cycle. The 400 ms timer only samples the phase, and a redraw is requested only
			    // when the phase flips.
			    BlinkStateOn		= (Environment.TickCount & int.MaxValue) %((int)BlinkSpeed*2 ) < (int)BlinkSpeed;

			    if (BlinkStateOn != oldBlinkMode)	// Value has changed
			    {
				    if (null != callbackNotifyRedraw)
					    callbackNotifyRedraw();
			    }
            }
		} // TimerNotify


		// Copies the internal properties 
		public static void CopyProperties(Cutaway source,ref Cutaway  dest)
		{
			if (source == null || dest == null)
			{
				Debug.Assert(false,"Null referance for Exchange Properties");
				return;
			}
			// GetFields() with no binding flags returns only public fields, so private state is
			// not copied here. The internal Hide* flags are copied explicitly below for the same
			// reason.
			FieldInfo[] sourceFields		= source.GetType().GetFields();
			FieldInfo[] destFields			= dest.GetType().GetFields();	
			if (sourceFields != null && destFields != null)
			{
	 			if (sourceFields.Length != destFields.Length)
				{
					Debug.Assert(false,"ExchangeProperites: Source and Destinatin field count does not match");
					return;
				} // if

				
				for (int i=0;i<sourceFields.Length;i++)
				{
					// The redraw callback and timer belong to each control instance and are never
					// taken from the source.
					if (sourceFields[i].Name == "callbackNotifyRedraw" || 
						sourceFields[i].Name == "timerDelegate" || 
                        sourceFields[i].Name == "callbackCollectionChangeNotify" )
						continue;			// Skip these field they are control specific

					if (destFields.IsReadOnly)	// Skip
						continue;
					destFields[i].SetValue(dest,sourceFields[i].GetValue(source)); 
				} //for 
			} // if
			

			PropertyInfo[] sourceProperties	= source.GetType().GetProperties();
			PropertyInfo[] destProperties	= dest.GetType().GetProperties();

			if (sourceProperties.Length != destProperties.Length)
			{
				Debug.Assert(false,"ExchangeProperites: Source and Destinatin property count does not match");
				return;
			} // if

			// Properties are copied through their public setters, so the setters' validation and
			// SetModifiedFlag run on dest. BandCount's setter may add or remove bands on dest, but
			// the band collection is replaced below anyway.
			for (int i=0;i<sourceProperties.Length;i++)
			{
				if (destProperties.IsReadOnly)			// Skip read only properties
					continue;
				destProperties[i].SetValue(dest,sourceProperties[i].GetValue(source,null),null);
			} // for

			// Copy the band's specific fix
			dest.bands					= new CutawayBandCollection();
			if (source.bands != null && source.bands.Count >= 0)
			{
				for (int i=0;i<source.bands.Count;i++)
				{
					CutawayBands tempBand	= new CutawayBands();
					tempBand.BandBreakPoint	= source.bands[i].BandBreakPoint;
					tempBand.BandCaption	= source.bands[i].BandCaption;
					tempBand.BandColor		= source.bands[i].BandColor;
					tempBand.BandIntBreakPoint	= source.bands[i].BandIntBreakPoint;
					tempBand.BandStyle		= source.bands[i].BandStyle;
					tempBand.DiscreteValue	= source.bands[i].DiscreteValue;
					dest.bands.Add(tempBand); 
				}// for
			} // if
		
            // Write in dest to hide the bandcount
			dest.HideBandCount				= source.HideBandCount;
			dest.HideAnalogColorFillNotes	= source.HideAnalogColorFillNotes;
			dest.HideDiscreteColorFillNotes	= source.HideDiscreteColorFillNotes;
			dest.HideAnalogIntegerColorFillNotes = source.HideAnalogIntegerColorFillNotes;
		
		} // CopyProperites
 

		// Display string in designer propeteries windows
		// convert from integer to proper value for Visual Studio properties window
		public string BandStyleString()
		{
			// Comma-separated display names for the designer property grid.
			return "OriginalColor,ChangeColor,Blink";
		} // BandStyleString


		public string BlinkModeString()
		{
			return "NoBlink,Blink";
		} // BlinkModeString


		public string BlinkSpeedString()
		{
			return "Fast_400,Medium_800,Slow_1200";
		} // BlinkSpeedString


		public string BorderTypeString()
		{
			return "None,Fixed Single,Inset";
		} // BorderTypeString


		public Size GetDefaultSize()
		{
			return new Size(30,120);
		} // GetDefaultSize

		public void OnTimerNotify()
		{

		} // OnTimerNotify


		public object Clone()
		{
			Cutaway cloneControl		= new Cutaway();
            if (cloneControl != null)
            {
			    CopyProperties(this,ref cloneControl);
            }
			return cloneControl;
		}


		public void Dispose()
		{
			if (bands != null)
				bands.Clear();
			timerDelegate.callbackNotifyTimer -= new NetToolKit.NetTimerDelegate.NotifyTimerDelegate(TimerNotify);
		}


		// Datamembers
		private SymbolFactoryNetEngine.AnimationModeOptions		animationMode				= AnimationModeOptions.NoAnimation;	// Enable Animation to the fill
		/// <summary>
		/// Starts at zero to match the empty band collection.
		/// </summary>
		private short						bandCount					= MinimumBandCount;					// has limitations
		private Color						blinkColor					= Color.Red;
		private SymbolFactoryNetEngine.CutawayBlinkModeOptions	blinkMode					= DefaultBlinkMode;					// Indicates the blink mode
		private SymbolFactoryNetEngine.BlinkSpeedOptions			blinkSpeed					= SymbolFactoryNetEngine.BlinkSpeedOptions.MediumMode;				// Speed if blink
		private SymbolFactoryNetEngine.BorderTypeOptions			borderType					= SymbolFactoryNetEngine.BorderTypeOptions.Inset;				// Type of Border
		private Color						emptyColor					= Color.FromArgb(50,50,50);
		private Color						fillColor					= Color.FromArgb(0,0,255);			// Color of the fill rectangle
		private double						level						= 50;								// Initial value
		private short						levelInt					= 50;								// Initial value in Int
		private double						levelMax					= 100;								// Maximum value
		private double						levelMin					= 0;								// Minimum Value
		private bool						multiColorFill				= false;							// Enable making the fill partitions for each band
		private string						userNote1					= "";	
		private string						userNote2					= "";	
		private string						userNote3					= "";								// User defined notes 1,2 and 3
		private bool						waterSurface				= true;								// Indicates whether water surface is to be drawn


		internal bool HideBandCount				= false;
		internal bool HideAnalogColorFillNotes	= false;
		internal bool HideDiscreteColorFillNotes	= false;
		internal bool HideAnalogIntegerColorFillNotes = false;

		/// <summary>
		/// Setting this makes the next timer tick request one redraw.
		/// </summary>
		public  bool IsBandValueChanged             = false;

		
		// Nonproperty data members
		[NonSerialized] 
		public static NetToolKit.NetTimerDelegate	timerDelegate		= new NetToolKit.NetTimerDelegate();
		[NonSerialized] 
		public NotifyRedrawDelegate					callbackNotifyRedraw= null;				// callback to the main control

		internal string AnalogColorFillModeText			="Enable Analog Color Fill Animations";
		internal string DiscreteColorFillModeText			="Enable Discrete Color Fill Animations";
		internal string AnalogIntegerColorFillModeText	="Enable Analog Integer Color Fill Animations";
		internal string AnimationModeCaptionText			= "";



		// Private Datamembers
		// Bands Collections
		private CutawayBandCollection			    bands					= new CutawayBandCollection();	// Collection of bands


		// Variables Cached for drawing
		private CutawayBlinkModeOptions			activeBlinkMode			    = CutawayBlinkModeOptions.NoBlink;
		private Color							activeBlinkColor		    ;
		private Color							activeFillColor ;
		private bool							blinkStateOn			    = true;
		private bool							disableAnimation		    = false;
		private RectangleF						emptyRectangle			    = new Rectangle(0,0,0,0);
		private RectangleF						fillRectangle			    = new Rectangle(0,0,0,0);
		private RectangleF						insetRectangle			    = new Rectangle(0,0,0,0);
		private bool							isModified				    = true;
		private bool							isDataCacheValid		    = false;					// indicator which indicate wheather cached values are valid
		private long							visibleAnimationMode	    = 99;	// indicates any of these three modes, NoAnimation, Continuous or Discrete. Required to reduce the invalid Rect
		private RectangleF						surfaceRectangle		    = new Rectangle(0,0,0,0);
		/// <summary>
		/// Zero bands are allowed, and GetBandFromValue then returns -1.
		/// </summary>
		private const short						MinimumBandCount		    = 0;	// miniumum number of bandst
		private const SymbolFactoryNetEngine.CutawayBlinkModeOptions	DefaultBlinkMode		= CutawayBlinkModeOptions.NoBlink;
		private const int						DefaultBandCount		    = 7;


		// For reusable objects
		private SolidBrush						tempEmptyBr				    = null;					// Temporary variables for portions of drawing code
		private SolidBrush						tempFillBr				    = null;					//
		public		delegate void				NotifyRedrawDelegate		();
	} // Cutaway Class
}
