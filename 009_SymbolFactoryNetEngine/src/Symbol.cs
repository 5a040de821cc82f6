/*
 * Represents one drawable symbol built from shape markup in a XAML-like form. It holds a parsed
 * original element list, a recolored working copy of that list, and display options such as fill
 * color mode, back style, flip, rotation, stretch and padding. DrawDoubleBuffer first calls
 * CheckCacheFrameworkElement, which rebuilds the working copy from the original whenever the cache
 * flag is false. It then paints every polygon, polyline and ellipse into an off-screen bitmap,
 * flips and rotates that bitmap, and copies it onto the target Graphics. Most option setters call
 * SetModifiedFlag, which clears the cache flag so that a changed option shows on the next draw.
 * ApplyOptionsToSymbol pushes the shared static options onto an instance, and Clone copies public
 * fields and properties by reflection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using NetToolKit;
using System.IO;
using System.Reflection;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// Cloning shares the parsed shapes: Clone copies property values, so the clone refers to the
	/// same NetXamlParser objects as the source until its own cache is rebuilt.
	/// </summary>
	[Serializable]
	public class Symbol : ICloneable, IDisposable
	{
		/// <summary>
		/// Returned by the drawing and scaling methods when nothing could be drawn; a successful
		/// draw returns 1 instead.
		/// </summary>
		private const int SymbolNull = -1;

		#region Default Values

		private const int DefaultFillColorMode = 0;

		private static Color DefaultFillColor = Color.FromArgb(0, 128, 0);
		/// <summary>
		/// Static field initializers run before the static constructor body, which then sets this
		/// to white. Instance fields read it only after that, so a new Symbol's backColor starts
		/// white, not this initial value.
		/// </summary>
		private static Color DefaultBackColor = Color.FromArgb(236, 233, 217);

		private const int DefaultBackStyle = 0;

		private const int DefaultFlip = 1;
		private const int DefaultRotation = 1;
		private const bool DefaultStretch = false;
		private const int DefaultPadding = 1;

		private const long DefaultSymbolHandle = 26978524;
		private const string DefaultCategoryName = "1PMP.cat2";

		private const int PolygonType = 1;
		private const int PolylineType = 2;
		private const int EllipseType = 3;

		#endregion Default Values

		#region Static Options

		/// <summary>
		/// Sets the shared defaults in symbolOptions that ApplyOptionsToSymbol later copies onto
		/// instances. It runs once, before the first Symbol is created or any static member is
		/// used. Rotation gets DefaultRotation, which is 1 and not one of 0, 90, 180 or 270, so
		/// DoRotate passes angle 0 for it.
		/// </summary>
		static Symbol()
		{
			DefaultBackColor = Color.White;
            symbolOptions.FillColorMode = FillColorModeOptions.Original;
			symbolOptions.FillColor =  DefaultFillColor;
			symbolOptions.BackColor = DefaultBackColor;
			symbolOptions.Flip = FlipOptions.Horizontal;
			symbolOptions.Rotation = DefaultRotation;
		}

        /// <summary>
        /// Shared by all symbols; changing it affects only the symbols passed to
        /// ApplyOptionsToSymbol afterwards.
        /// </summary>
        public static SymbolOptions symbolOptions;

		/// <summary>
		/// Chooses, for every Symbol at once, whether ApplyBitmapTransformations flips before
		/// rotating or rotates before flipping.
		/// </summary>
		public static bool FlipFirst = true;
		#endregion Satic Options


		#region Version Implementation

        /// <summary>
        /// Starts at 1000 by 960; the constructors and SetData overwrite it with the parsed canvas
        /// size.
        /// </summary>
        public Size originalSize = new Size(1000, 960);

		/// <summary>
		/// Raw markup kept for GetData. It is set only by the string constructor and SetData, and
		/// because it is private, CopyProperties does not carry it over to a clone.
		/// </summary>
		private string xaml;

		// Symbol Version Current
		internal static string xamlSymbolCurrentVersion = "001";		// may hard code also, but assign directly with this
		public string xamlSymbolStoredVersion = "";
		public bool isXamlSymbolVersionChanged = false;

		#endregion

		#region OriginalPropertiesBackingValue

		private string categoryName = DefaultCategoryName;
        private long symbolHandle = DefaultSymbolHandle;
		private int symbolIndex = 0;
		private Color fillColor = Color.FromArgb(0, 128, 0);
		private Color backColor = DefaultBackColor;

        private BackStyleOptions backStyle = BackStyleOptions.Transparent;

		private string description;
		private int categoryIndex;

		private SymbolTypeOptions symbolType;
        private FillColorModeOptions fillColorMode;
        private FlipOptions flip;
		private short rotation;
		private bool stretch;
		/// <summary>
		/// Number of pixels removed from every side of the target bounds before the symbol is
		/// placed.
		/// </summary>
		private int padding = 0;

		/// <summary>
		/// False means CacheFrameworkElement must be rebuilt from OriginalFrameworkElement before
		/// drawing. It starts false, so the first draw always rebuilds.
		/// </summary>
		private bool isDataCacheValid = false;
		/// <summary>
		/// When true and no original markup is set, the first draw loads the built-in default
		/// markup instead of drawing nothing.
		/// </summary>
		private bool enableDefaultXamlFile = false;

		/// <summary>
		/// Both parser fields are left out of serialization, so a deserialized Symbol keeps its
		/// markup string and option values but has no parsed element lists.
		/// </summary>
		[NonSerialized]
		private NetXamlParser originalFrameworkElement;

		/// <summary>
		/// Working copy that drawing reads. Its element colors are rewritten for FillColorMode each
		/// time the cache is rebuilt, which leaves the original untouched.
		/// </summary>
		[NonSerialized]
		private NetXamlParser cacheFrameworkElement;

		private string data;

		private Size size = new Size(0, 0);			// if terminal

		#endregion OriginalPropertiesBackingValue

		/// <summary>
		/// Description and CategoryName do not touch the cache flag, because no drawing code here
		/// reads them.
		/// </summary>
		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		public string CategoryName
		{
			get { return this.categoryName; }
			set { this.categoryName = value; }
		}

		public int CategoryIndex
		{
			get { return this.categoryIndex; }
			set
			{
				this.categoryIndex = value;
				SetModifiedFlag();
			}
		}


		#region Properties
		public SymbolTypeOptions SymbolType
		{
			get { return this.symbolType; }
			// Unlike the color and layout setters below, this setter invalidates the cache even
			// when the value is unchanged.
			set
			{
				this.symbolType = value;
				SetModifiedFlag();
			}
		}

		public long SymbolHandle
		{
			get { return this.symbolHandle; }
			set
			{
				// A negative value is ignored silently: the old handle stays and the cache flag is
				// not touched.
				if (value < 0) return;
				this.symbolHandle = value;
				SetModifiedFlag();
			}
		}

		public int SymbolIndex
		{
			get { return this.symbolIndex; }
			set
			{
				// A negative index is dropped in the same way, with no invalidation.
				if (value < 0) return;
				this.symbolIndex = value;
				SetModifiedFlag();
			}
		}

		public Color FillColor
		{
			get { return this.fillColor; }
			set
			{
				// An equal value returns early, so reassigning the same color does not force a
				// cache rebuild.
				if (this.fillColor == value) return;
				this.fillColor = value;
				SetModifiedFlag();
			}
		}

        public FillColorModeOptions FillColorMode
		{
			get { return this.fillColorMode; }
			set
			{
				// A new mode makes CheckCacheFrameworkElement recolor a fresh clone of the
				// original, so modes never stack on colors that were already recolored.
				if (this.fillColorMode == value) return;
				this.fillColorMode = value;
				SetModifiedFlag();
			}
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				// The back color also feeds the Hollow fill and the opaque background, so a change
				// must invalidate the cache.
				if (this.backColor == value) return;
				this.backColor = value;
				SetModifiedFlag();
			}
		}

        public BackStyleOptions BackStyle
		{
			get { return this.backStyle; }
			set
			{
				// Transparent paints GlobalFunctions.TransparentKeyColor behind shapes and inside
				// hollow ones; Opaque uses BackColor for both.
				if (this.backStyle == value) return;
				this.backStyle = value;
				SetModifiedFlag();
			}
		}

		public FlipOptions Flip
		{
			get { return this.flip; }
			set
			{
				if (this.flip == value) return;
				this.flip = value;
				SetModifiedFlag();
			}
		}

		public short Rotation
		{
			get { return this.rotation; }
			set
			{
				// Only 90, 180 and 270 rotate the bitmap. With 90 and 270, width and height are
				// also swapped when the placed rectangle and the bitmap are sized.
				if (this.rotation == value) return;
				this.rotation = value;
				SetModifiedFlag();
			}
		}


		public bool Stretch
		{
			get { return this.stretch; }
			set
			{
				// When true, the symbol fills the padded bounds exactly instead of being fitted by
				// NetRectangle.NetBoundObjectInRect.
				if (this.stretch == value) return;
				this.stretch = value;
				SetModifiedFlag();
			}
		}

		public int Padding
		{
			get { return this.padding; }
			set
			{
				// Padding is applied on all four sides, so one unit removes two pixels from each
				// dimension.
				if (this.padding == value) return;
				this.padding = value;
				SetModifiedFlag();
			}
		}

		public bool EnableDefaultXamlFile
		{
			get { return this.enableDefaultXamlFile; }
			// Not tied to the cache flag. A failed CheckCacheFrameworkElement leaves the flag
			// false, so turning this on later still loads the default markup on the next draw.
			set { this.enableDefaultXamlFile = value; }
		}

		public bool IsDataCacheValid
		{
			get { return this.isDataCacheValid; }
			// The public setter lets callers mark the cache valid or invalid directly; setting it
			// true skips recoloring even if options changed.
			set { this.isDataCacheValid = value; }
		}

		public virtual NetXamlParser OriginalFrameworkElement
		{
			get { return this.originalFrameworkElement; }
			set
			{
				// A new original invalidates the cache, so the next draw replaces
				// CacheFrameworkElement with a clone of it.
				this.originalFrameworkElement = value;
				SetModifiedFlag();
			}
		}

		public NetXamlParser CacheFrameworkElement
		{
			get { return this.cacheFrameworkElement; }
			set
			{
				// Assigning the cache also clears the flag. While an original is set, a cache
				// assigned from outside is therefore replaced by a fresh clone on the next draw,
				// unless the flag is set true afterwards.
				this.cacheFrameworkElement = value;
				SetModifiedFlag();
			}
		}

		public string Data
		{
			get { return this.data; }
			set
			{
				this.data = value;
				SetModifiedFlag();
			}
		}

        string thumbData = null;
        public string ThumbData
        {
            get { return this.thumbData; }
            set
            {
                // The thumbnail string is stored without invalidating the cache.
                this.thumbData = value;
            }
        }

        private bool isDemo = true;

        public bool Smoothing
        {
            get { return smoothing; }
            set
            {
                if (smoothing == value) return;
                smoothing = value;
                SetModifiedFlag();
            }
        }
        private bool smoothing = true;

        #endregion Properties

        #region Size

        public Size SymbolSize
		{
			get { return this.size; }
			set { this.size = value; }
		}

        #endregion Size

        public bool IsDemo
        {
             get
             {
                return isDemo;
             }
             set
             {
                // Does not invalidate the cache; DrawDemo is a separate call and DrawDoubleBuffer
                // does not make it.
                if (isDemo == value)
                  return;

                isDemo = value;
             }
        }

		public string FillColorModeString()
		{
			// Returns a fixed literal of names separated by commas. It is not read from
			// FillColorModeOptions, so it does not follow changes to that enum.
			return "Original,Shaded,Solid,Hollow";
		}

		public string BackStyleString()
		{
			return "Transparent,Opaque";
        }

        public string BlinkModeString()
		{
			return "NoBlink,BlinkInvisible,BlinkShaded,BlinkSolid";
		}

		public string BlinkSpeedString()
		{
			return "Fast_400,Medium_800,Slow_1200";
		}

        public string FlipString()
		{
			// Fixed literal in the same form; DoFlip maps Horizontal, Vertical and Both and treats
			// any other value alike.
			return "None,Horizontal,Vertical,Both";
		}

		public string RotationString()
		{
			// Lists the only rotation values that DoRotate acts on.
			return "0,90,180,270";
		}
		#region Construction Destruction

		/// <summary>
		/// Leaves OriginalFrameworkElement unset, so drawing returns SymbolNull unless
		/// EnableDefaultXamlFile is true or markup is supplied later through SetData or the
		/// property.
		/// </summary>
		public Symbol()
		{
			ThumbData = null;
			Data = null;
			IsDataCacheValid = false;

			this.SymbolSize = new Size(1000, 960);
			originalSize = this.SymbolSize;
		}

		/// <summary>
		/// Parses the markup, keeps a clone as the working cache and takes the symbol size from the
		/// parsed canvas. Because the cache setter clears the flag, the first draw still re-clones
		/// and recolors the elements.
		/// </summary>
		public Symbol(string xamlData)
		{
			ThumbData = null;
			Data = null;
			IsDataCacheValid = false;
            xaml = xamlData;

			this.OriginalFrameworkElement = new NetXamlParser(xamlData);
			this.CacheFrameworkElement = this.OriginalFrameworkElement.GetClone();

			SymbolSize = this.OriginalFrameworkElement.canvasSize;
			originalSize = SymbolSize;
		}

		#endregion Construction Destruction


		#region Loading resources
		
		/// <summary>
		/// Replaces both element lists with the default markup. On a null string it asserts in
		/// debug builds and leaves the current lists as they are.
		/// </summary>
		public void LoadDefaultXaml()
		{
			string xaml = GetDefaultXamlString();
			
			if(xaml == null)
			{
				Debug.Assert(false,"GetDefaultXamlString, returns null");
				return;
			}

			this.OriginalFrameworkElement = new NetXamlParser(xaml);
			this.CacheFrameworkElement = this.OriginalFrameworkElement.GetClone();
		}
		
		/// <summary>
		/// Reads the embedded resource named below when the assembly holds it, and otherwise builds
		/// the inline markup. Any exception is reported only through Debug.Assert, and the method
		/// then returns whatever string it had, which can be null.
		/// </summary>
		public static string GetDefaultXamlString()
		{
			string xaml = null;

			Assembly currentAssembly = Assembly.GetExecutingAssembly();
            Stream stream = null;

			try
			{
				if(currentAssembly != null)
					stream = currentAssembly.GetManifestResourceStream("SymbolFactoryNetEngine.DefaultPump.xaml");

				if(stream != null)
				{
					// The buffer is sized from the stream length, and the bytes are turned into
					// text by NetString.ByteArrayToString.
					System.Byte[] byteArray = new System.Byte[stream.Length];
					int iRead = stream.Read(byteArray, 0, (int)stream.Length);
					xaml = NetString.ByteArrayToString(byteArray);
                    stream.Close();
                    stream = null;
				}
                else
                {
                    // Inline fallback: a 998 by 959 canvas of grey polygons, ellipses and
                    // outlines, all of the three element types that DrawDoubleBuffer handles.
                    xaml = "<Canvas Width=\"998\" Height=\"959\" >";
                    xaml += "<Polygon Fill=\"#666666\" Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"108,930 186,657 657,657 735,930 577,930 421,695 263,930 108,930\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\"  Points=\"797,359 799,365 801,371 803,377 804,383 805,389 807,396 808,402 809,408 810,415 810,421 811,427 812,434 812,440 812,446 812,453 812,459 812,479 810,499 808,519 805,538 800,557 795,575 789,594 782,611 774,629 765,646 756,662 745,678 735,694 723,709 711,723 698,737 684,750 670,762 655,774 640,785 624,795 608,805 591,813 573,821 556,829 537,835 519,840 500,844 481,848 461,850 441,852 421,853 401,852 381,850 362,848 342,844 323,840 305,835 287,829 269,821 251,813 234,805 218,795 202,785 186,774 172,762 157,750 144,737 131,723 118,709 106,694 95,678 85,662 76,646 67,629 59,611 52,594 46,575 40,557 36,538 32,519 30,499 28,479 28,459 28,439 30,419 32,400 36,380 40,361 46,343 52,325 59,307 67,290 76,273 85,256 95,241 106,225 118,210 131,196 144,183 157,170 172,157 186,146 202,135 218,124 234,115 251,106 269,99 287,92 305,85 323,80 342,76 362,72 381,70 401,68 421,68 970,68 970,361 797,359\" />";
                    xaml += "<Polygon Fill=\"#cccccc\"  Points=\"970,143 421,143 421,68 970,68 970,143\" />";
                    xaml += "<Polygon Fill=\"#b2b2b2\"  Points=\"970,210 421,210 421,134 970,134 970,210\" />";
                    xaml += "<Polygon Fill=\"#999999\"  Points=\"970,286 421,286 421,210 970,210 970,286\" />";
                    xaml += "<Polygon Fill=\"#cccccc\"  Points=\"421,459 143,737 137,730 130,723 124,716 118,709 112,701 106,694 101,686 95,678 90,670 85,662 80,653 75,645 71,636 67,627 63,619 59,610 55,601 52,592 49,583 45,573 43,564 40,554 38,545 36,536 34,526 32,517 31,507 30,497 29,488 28,478 28,469 28,459 28,439 30,419 32,400 36,380 40,361 46,343 52,325 59,307 67,290 76,273 85,256 95,241 106,225 118,210 131,196 144,183 157,170 172,157 186,146 202,135 218,124 234,115 251,106 269,99 287,92 305,85 323,80 342,76 362,72 381,70 401,68 421,68 431,68 440,68 450,69 460,70 469,71 479,72 488,74 497,75 507,77 516,80 525,82 535,85 544,88 553,91 562,94 571,98 580,102 589,105 597,110 606,114 614,119 623,123 631,128 639,133 647,139 655,144 663,150 670,156 678,162 685,168 692,175 699,181 421,459\" />";
                    xaml += "<Polygon Fill=\"#999999\"  Points=\"421,459 699,181 706,188 712,195 718,203 724,210 730,218 736,225 741,233 747,241 752,249 757,258 762,266 766,274 771,283 775,292 779,300 782,309 786,318 789,327 793,336 795,346 798,355 800,364 803,373 805,383 807,392 808,402 809,411 810,421 811,430 812,440 812,449 812,459 812,479 810,499 808,519 805,538 800,557 795,575 789,594 782,611 774,629 765,646 756,662 745,678 735,694 723,709 711,723 698,737 684,750 670,762 655,774 640,785 624,795 608,805 591,813 573,821 556,829 537,835 519,840 500,844 481,848 461,850 441,852 421,853 412,852 402,852 392,851 383,850 373,849 364,848 354,846 345,844 335,842 326,840 316,838 307,835 298,832 289,829 280,825 271,821 262,818 253,814 244,809 236,805 227,800 219,795 210,790 202,785 194,780 187,774 179,768 172,762 164,756 157,750 150,743 143,737 421,459\" />";
                    xaml += "<Ellipse Fill=\"#b2b2b2\"  Canvas.Left=\"68\" Canvas.Top=\"106\" Width=\"707\" Height=\"706\" />";
                    xaml += "<Ellipse Fill=\"#7f7f7f\"  Canvas.Left=\"263\" Canvas.Top=\"303\" Width=\"314\" Height=\"314\" />";
                    xaml += "<Ellipse Fill=\"#333333\"  Canvas.Left=\"303\" Canvas.Top=\"341\" Width=\"236\" Height=\"236\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\"  Points=\"303,450 539,450 539,468 303,468 303,450\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\"  Points=\"355,557 472,352 488,361 370,566 355,557\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\"  Points=\"370,352 488,557 472,566 355,361 370,352\" />";
                    xaml += "<Ellipse Fill=\"#cccccc\"  Canvas.Left=\"397\" Canvas.Top=\"435\" Width=\"49\" Height=\"49\" />";
                    xaml += "<Polyline Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"797,359 799,365 801,371 803,377 804,383 805,389 807,396 808,402 809,408 810,415 810,421 811,427 812,434 812,440 812,446 812,453 812,459 812,479 810,499 808,519 805,538 800,557 795,575 789,594 782,611 774,629 765,646 756,662 745,678 735,694 723,709 711,723 698,737 684,750 670,762 655,774 640,785 624,795 608,805 591,813 573,821 556,829 537,835 519,840 500,844 481,848 461,850 441,852 421,853 401,852 381,850 362,848 342,844 323,840 305,835 287,829 269,821 251,813 234,805 218,795 202,785 186,774 172,762 157,750 144,737 131,723 118,709 106,694 95,678 85,662 76,646 67,629 59,611 52,594 46,575 40,557 36,538 32,519 30,499 28,479 28,459 28,439 30,419 32,400 36,380 40,361 46,343 52,325 59,307 67,290 76,273 85,256 95,241 106,225 118,210 131,196 144,183 157,170 172,157 186,146 202,135 218,124 234,115 251,106 269,99 287,92 305,85 323,80 342,76 362,72 381,70 401,68 421,68 970,68 970,361 797,359\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\"  Points=\"877,28 970,28 970,401 877,401 877,28\" />";
                    xaml += "<Polygon Fill=\"#999999\"  Points=\"877,50 970,50 970,379 877,379 877,50\" />";
                    xaml += "<Polygon Fill=\"#b2b2b2\"  Points=\"877,90 970,90 970,339 877,339 877,90\" />";
                    xaml += "<Polygon Fill=\"#cccccc\"  Points=\"877,130 970,130 970,299 877,299 877,130\" />";
                    xaml += "<Polygon Fill=\"#e5e5e5\"  Points=\"877,159 970,159 970,268 877,268 877,159\" />";
                    xaml += "<Polygon Fill=\"#ffffff\"  Points=\"877,192 970,192 970,237 877,237 877,192\" />";
                    xaml += "<Polyline Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"877,28 970,28 970,401 877,401 877,28\" />";
                    xaml += "<Polyline Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"310,570 307,567 305,565 302,562 300,559 297,556 295,553 293,550 291,547 289,543 286,540 284,537 283,534 281,530 279,527 277,523 276,520 274,516 273,513 272,509 271,505 270,501 268,498 267,494 267,490 266,486 265,483 265,479 264,475 264,471 264,467 263,463 263,459 264,451 264,443 265,435 267,427 268,420 271,413 273,405 276,398 279,391 283,384 286,378 291,372 295,366 300,360 305,354 310,349 315,344 321,339 327,334 333,330 340,326 346,322 353,319 360,316 367,313 375,310 382,308 390,307 397,305 405,304 413,304 421,303 425,303 429,304 432,304 436,304 440,305 444,305 448,306 451,306 455,307 459,308 463,309 466,310 470,311 474,312 477,313 481,315 485,316 488,318 492,320 495,321 499,323 502,325 505,327 509,329 512,331 515,333 518,335 521,338 524,340 527,343 530,345 532,348\" />";
                    xaml += "<Polyline Stroke=\"#ffffff\" StrokeThickness=\"3\"  Points=\"532,348 535,351 538,353 540,356 543,359 545,362 547,365 549,369 552,372 554,375 556,378 557,382 559,385 561,389 562,392 564,396 565,399 567,403 568,407 569,410 570,414 571,418 572,421 573,425 574,429 575,433 575,437 576,440 576,444 576,448 577,452 577,455 577,459 577,467 576,475 575,483 574,491 572,498 570,506 567,513 565,520 561,527 558,534 554,541 550,547 546,553 542,559 537,565 532,571 526,576 521,581 515,585 509,590 502,594 496,598 489,601 482,604 475,607 468,610 460,612 453,614 445,615 437,616 429,617 421,617 417,617 413,617 409,616 406,616 402,616 398,615 394,614 390,614 386,613 382,612 379,611 375,610 371,609 368,607 364,606 361,604 357,603 354,601 350,599 347,598 343,596 340,594 337,592 334,590 331,587 327,585 324,583 321,580 318,578 316,575 313,573 310,570\" />";
                    xaml += "<Polyline Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"670,210 676,216 682,222 688,229 693,236 699,242 704,249 709,256 714,263 718,271 723,278 727,286 731,293 736,301 739,309 743,317 747,325 750,333 753,341 756,349 759,357 761,366 763,374 765,382 767,391 769,399 771,408 772,416 773,425 774,433 774,442 774,451 775,459 774,477 773,495 771,513 767,530 763,548 759,564 753,581 747,597 739,612 732,628 723,642 714,657 704,671 693,684 682,697 670,709 658,721 645,732 632,742 618,752 604,761 589,770 574,778 558,785 542,791 526,797 509,801 492,805 475,808 457,811 439,812 421,812 413,812 404,812 395,812 386,811 378,810 369,809 360,807 352,806 343,804 335,802 327,800 318,797 310,795 302,792 294,789 286,786 278,782 270,779 262,775 254,771 246,767 239,763 231,758 224,753 217,749 210,744 203,738 196,733 189,728 183,722 176,716 170,710\" />";
                    xaml += "<Polyline Stroke=\"#ffffff\" StrokeThickness=\"3\"  Points=\"170,710 164,704 158,697 152,691 147,684 142,677 137,670 132,663 127,656 122,649 118,641 113,634 109,626 105,618 102,611 98,603 95,595 91,587 88,578 86,570 83,562 81,554 78,545 76,537 75,528 73,520 72,511 70,503 69,494 69,485 68,477 68,468 68,459 68,441 70,423 72,406 75,388 79,371 84,355 89,338 95,322 102,307 110,291 119,277 128,262 138,248 148,235 159,222 171,210 183,198 196,187 210,176 223,166 238,157 253,149 268,141 284,134 300,127 316,122 333,117 350,113 367,110 385,107 403,106 421,106 430,106 438,106 447,107 456,107 464,108 473,110 481,111 489,113 498,115 506,117 515,119 523,122 531,124 540,127 548,130 556,134 564,137 572,141 579,145 587,149 595,153 602,157 610,162 617,167 624,171 631,176 638,182 645,187 651,193 658,198 664,204 670,210\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\" Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"28,890 303,890 303,930 28,930 28,890\" />";
                    xaml += "<Polygon Fill=\"#7f7f7f\" Stroke=\"#000000\" StrokeThickness=\"3\"  Points=\"539,890 812,890 812,930 539,930 539,890\" />";
                    xaml += "</Canvas>";
                }
			}
			catch(Exception e)
			{
				Debug.Assert(false, e.Message);
			}

			return xaml;
		}

		#endregion Loading resources


		#region Drawing

		public virtual short Draw(Graphics g, Rectangle bounds)
		{
			// Passes DrawThum as false; returns 1 on success or SymbolNull.
			return this.Draw(g, bounds, false);
		}

        public virtual short Draw(Graphics g, Rectangle bounds, bool DrawThum)
        {
            return this.DrawDoubleBuffer(g, bounds, DrawThum);
        }

        private SolidBrush FillBrush;
        private SolidBrush TransBrush;
        private SolidBrush BackBrush;
		#region Drawing DoubleBuffer

        /// <summary>
        /// Returns SymbolNull for a null Graphics, a zero-width or zero-height rectangle, an
        /// unavailable cache, or a bitmap smaller than 2 pixels on a side; otherwise it draws and
        /// returns 1. The DrawThum argument does not change what is drawn.
        /// </summary>
        public virtual short DrawDoubleBuffer(Graphics g, Rectangle bounds, bool DrawThum)
        {
            if (g == null)
            {
                Debug.Assert(false, "Symbol::Draw() : Invalid Graphics object");
                return SymbolNull;
            }
            if (bounds.Width == 0 || bounds.Height == 0)
                return SymbolNull;

            // Rebuilds and recolors the cache here if any setter invalidated it. Without markup
            // and without the default option, nothing is drawn.
            if (!this.CheckCacheFrameworkElement())
                return SymbolNull;

            GlobalFunctions.GetBrush(ref FillBrush, FillColor);
            SolidBrush fillBrush = FillBrush;
            Pen errPen = new Pen(Color.Red, 1f);

            // Example: bounds (10, 10, 100, 50) with Padding 2 give (12, 12, 96, 46).
            Rectangle paddedBounds = new Rectangle(bounds.X + Padding, bounds.Y + Padding,
                bounds.Width - (Padding * 2), bounds.Height - (Padding * 2));

            // Fits the symbol into a rectangle at the origin, then shifts the result by the padded
            // offset so that it is in target coordinates.
            Rectangle placedBounds = GetNewScaledRectangle(new Rectangle(0, 0, paddedBounds.Size.Width, paddedBounds.Size.Height));
            placedBounds.X += paddedBounds.X;
            placedBounds.Y += paddedBounds.Y;

            // Element points are in canvas coordinates, so the canvas rectangle is the source that
            // NetGeometry.StretchPoints maps from.
            Rectangle innerBounds = new Rectangle(0, 0, CacheFrameworkElement.canvasSize.Width,
                CacheFrameworkElement.canvasSize.Height);

            Rectangle outerBounds;
            // The bitmap is drawn unrotated and turned afterwards, so for 90 and 270 its sides are
            // swapped. For example, a placed area of 200 by 100 gives a 100 by 200 bitmap, which
            // becomes 200 by 100 after turning.
            if (Rotation != 90 && Rotation != 270)
                outerBounds = new Rectangle(0, 0, placedBounds.Width, placedBounds.Height);
            else
                outerBounds = new Rectangle(0, 0, placedBounds.Height, placedBounds.Width);

            int bmpWidth = outerBounds.Width;
            int bmpHeight = outerBounds.Height;

            // Sizes below 2 are rejected here before the Bitmap is created, including zero or
            // negative sizes left by a Padding larger than half the bounds.
            if (bmpWidth < 2 || bmpHeight < 2)
                return SymbolNull;
            Bitmap bmp = new Bitmap(bmpWidth, bmpHeight);
            Graphics bmpGraph = Graphics.FromImage(bmp);
            // Transparent fills the bitmap with the key color, the same color Hollow mode uses for
            // shape interiors.
            if (this.BackStyle == BackStyleOptions.Transparent)
            {
                GlobalFunctions.GetBrush(ref TransBrush, GlobalFunctions.TransparentKeyColor);
                bmpGraph.FillRectangle(TransBrush, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            else
            {
                this.DrawBackground(bmpGraph, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }

            { // Stretch Points and put to bitmap
                Element element;
                // Elements are drawn in list order, so later ones paint over earlier ones; types
                // other than the three constants are skipped.
                for (int i = 0; i < CacheFrameworkElement.ElementList.Count; i++)
                {
                    element = (Element)CacheFrameworkElement.ElementList[i];
                    // The shared brush and pen are reloaded from each element so that colors do
                    // not carry over from the previous one.
                    fillBrush.Color = element.fillColor;
                    errPen.Color = element.stroke;
                    errPen.Width = 1f;

                    switch (element.type)
                    {
                        case PolygonType:
                            this.DrawPolygon(bmpGraph, fillBrush, errPen, innerBounds,
                                outerBounds, element);
                            break;

                        case PolylineType:
                            this.DrawPolyline(bmpGraph, fillBrush, errPen, innerBounds,
                                outerBounds, element);
                            break;

                        case EllipseType:
                            this.DrawEllipse(bmpGraph, fillBrush, errPen, innerBounds,
                                outerBounds, element);
                            break;
                    }
                }
                // Flip and rotation act on the finished bitmap, and the result is drawn at the
                // placed top-left corner without further scaling.
                this.ApplyBitmapTransformations(ref bmp);
                g.DrawImage(bmp, placedBounds.Left, placedBounds.Top);
            }

            fillBrush.Color = Color.Red;

            bmpGraph.Dispose();
            bmp.Dispose();
            fillBrush.Dispose();
            errPen.Dispose();
            return 1;
        }

        /// <summary>
        /// Writes a repeated red DEMO text twice: once from the left edge at mid-height, and once
        /// from the middle of the top edge.
        /// </summary>
        public void DrawDemo(Graphics g, Rectangle bounds)
        {
            Color color = Color.FromArgb(255, 0, 0);
            SolidBrush brush = new SolidBrush(color);
            Pen pen = new Pen(color, 5);
            Font font = new Font("Arial", 10);
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            g.DrawString("DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO", font, brush,
                    bounds.Left, bounds.Height / 2 - 5 + bounds.Top, format);
            g.DrawString("DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO DEMO", font, brush,
                    bounds.Width / 2 - 5 + bounds.Left, bounds.Top, format);

            // free all gdi object immediately
            pen.Dispose();
            pen = null;
            font.Dispose();
            font = null;
            format.Dispose();
            format = null;

        }

		#endregion Drawing DoubleBuffer

        #endregion Drawing

        #region Internal Implementation
        /// <summary>
        /// Point type is struct, hence it is passed by value
        /// But here we are passing it by ref by internationally to speed up the 
        /// process and also since we are not changing the value of source point
        /// it won't affetc us
        /// </summary>
        /// <param name="points"></param>
        /// <param name="sourceRectangle"></param>
        /// <param name="destinationRectangle"></param>
        /// <returns></returns>
		private int ScaleXamlPoints(ref Point[] points , Rectangle sourceRectangle, Rectangle destinationRectangle)
		{
			// A null array asserts in debug builds and returns SymbolNull.
			if(points == null)
			{
				Debug.Assert(false,"Points Array is null");
                return SymbolNull;
			}

			// Zero source sizes become 1 so that the divisions below cannot divide by zero.
			int sourceRectWidth = Math.Abs(sourceRectangle.Right - sourceRectangle.Left);
			if(sourceRectWidth == 0)
				sourceRectWidth = 1;

			int sourceRecHeight = Math.Abs(sourceRectangle.Bottom - sourceRectangle.Top);
			if(sourceRecHeight == 0)
				sourceRecHeight = 1;

			// Integer division truncates the factors: a destination 1500 wide over a source 1000
			// wide gives 1, and a destination narrower than the source gives 0.
			int verticalScale = destinationRectangle.Height/sourceRecHeight;
			int horizontalScale = destinationRectangle.Width/sourceRectWidth;
			
			points[0].X = 10;
			for(int index = 0; index < points.Length; index++)
			{
				points[index].X = points[index].X * horizontalScale;
				points[index].Y = points[index].Y * verticalScale;
			}
            return 1;
		}
        /// <summary>
        /// Without Stretch, passes the canvas size to NetRectangle.NetBoundObjectInRect, with width
        /// and height swapped for 90 and 270, and uses the result as the area the symbol occupies.
        /// With Stretch, the bounds come back unchanged.
        /// </summary>
        private Rectangle GetNewScaledRectangle(Rectangle bounds)
        {
            Rectangle outSize;
            if (!Stretch)
            {

                if (Rotation == 90 || Rotation == 270)
                {
                    outSize = NetRectangle.NetBoundObjectInRect(bounds, CacheFrameworkElement.canvasSize.Height,
                                CacheFrameworkElement.canvasSize.Width, false);
                }
                else
                    outSize = NetRectangle.NetBoundObjectInRect(bounds, CacheFrameworkElement.canvasSize.Width,
                                CacheFrameworkElement.canvasSize.Height, false);
            }
            else
            {
                outSize = new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
            }
            return outSize;
        }
        /// <summary>
        /// Makes the same choice as GetNewScaledRectangle, but for a given inner size instead of
        /// the cached canvas.
        /// </summary>
        private Rectangle GetNewDestRectangle(Rectangle bounds, Size innerSize)
        {
            Rectangle outSize;
            if (!Stretch)
            {
                if (Rotation == 90 || Rotation == 270)
                    outSize = NetRectangle.NetBoundObjectInRect(bounds, innerSize.Height, innerSize.Width, false);
                else
                    outSize = NetRectangle.NetBoundObjectInRect(bounds, innerSize.Width, innerSize.Height, false);
            }
            else
                outSize = bounds;
            return outSize;

        }
		/// <summary>
		/// Converts the element's point list to an array, maps it from canvas to bitmap
		/// coordinates, fills it and then outlines it.
		/// </summary>
		private void DrawPolygon(Graphics g, SolidBrush brush, Pen pen, 
			 Rectangle sourceRectangle,Rectangle destinationRectangle, Element element)
		{
            Point tmpPoint = new Point(0, 0);
			// ArrayList.ToArray with the Point type throws if the list holds anything other than
			// Point values.
			Point[] points = (Point[])element.points.ToArray( tmpPoint.GetType() );
			// An element with no points draws nothing.
			if(points.Length <= 0)
				return;

            // A single point is doubled so that it can still be drawn
            if (points.Length == 1)
            {
                ArrayList pointsCountDuplicate = new ArrayList(3);

                pointsCountDuplicate.Add(points[0]);
                pointsCountDuplicate.Add(points[0]);

                points = (Point[])pointsCountDuplicate.ToArray(tmpPoint.GetType());

                pointsCountDuplicate.Clear();
                pointsCountDuplicate = null;
            }
		
            NetGeometry geometry = new NetGeometry();
			// The mapped points come back through the ref array, so the fill and outline below use
			// bitmap coordinates.
			geometry.StretchPoints(sourceRectangle, destinationRectangle, ref points);

			// Outside Hollow mode, the brush already holds the element's recolored fill, set by
			// DrawDoubleBuffer.
			if( !(FillColorMode == FillColorModeOptions.Hollow))
				g.FillPolygon(brush, points);
			else
			{
				// Hollow interiors get the key color or BackColor, matching the background painted
				// under them.
				if (this.backStyle == BackStyleOptions.Transparent)
					brush.Color = GlobalFunctions.TransparentKeyColor;
				else
					brush.Color = BackColor;
				g.FillPolygon(brush, points);
			}
			
			// Pure white strokes are not outlined on polygons. The check ignores alpha, and
			// DrawPolyline has no such check.
			if(pen.Color.R == 255  && pen.Color.G == 255 && pen.Color.B == 255 )
				return;

			g.DrawPolygon(pen, points);
		}

		/// <summary>
		/// Draws only the open line through the mapped points, using the element's stroke pen; the
		/// brush and fill mode are not used.
		/// </summary>
		private void DrawPolyline(Graphics g, SolidBrush brush, Pen pen,
			Rectangle sourceRectangle, Rectangle destinationRectangle, Element element)
		{
            Point tmpPoint = new Point(0, 0);
			Point[] points = (Point[])element.points.ToArray(tmpPoint.GetType());
			if(points.Length <= 0)
				return;

            // A single point is doubled so that it can still be drawn
            if (points.Length == 1)
            {
                ArrayList pointsCountDuplicate = new ArrayList(3);

                pointsCountDuplicate.Add(points[0]);
                pointsCountDuplicate.Add(points[0]);

                points = (Point[])pointsCountDuplicate.ToArray(tmpPoint.GetType());

                pointsCountDuplicate.Clear();
                pointsCountDuplicate = null;
            }
		
			NetGeometry geometry = new NetGeometry();
			geometry.StretchPoints(sourceRectangle, destinationRectangle, ref points);

			// After a single point is doubled, DrawLines gets two equal points, which makes a
			// zero-length segment.
			g.DrawLines(pen,points);
		}

		/// <summary>
		/// The element's first point is the top-left corner and its second is width and height. The
		/// size is turned into the opposite corner before stretching so that both corners are
		/// mapped, then turned back into a size.
		/// </summary>
		private void DrawEllipse(Graphics g, SolidBrush brush, Pen pen,
			Rectangle sourceRectangle, Rectangle destinationRectangle, Element element)
		{
            Point tmpPoint = new Point(0, 0);
			Point topPoint = new Point(0,0);
			Size size = new Size(0,0);

			if( element.points.Count <= 0)
				return;

			Point[] points = (Point[])element.points.ToArray(tmpPoint.GetType());
			if(points.Length >1 )
			{
				topPoint = points[0];
				size = new Size(points[1].X, points[1].Y);
				// Example: corner (68, 106) and size (707, 706) give the opposite corner (775,
				// 812).
				points[1].X += points[0].X;
				points[1].Y += points[0].Y;
			}

			NetGeometry geometry = new NetGeometry();
			geometry.StretchPoints(sourceRectangle, destinationRectangle, ref points);
			
			// Uses its own 1-pixel pen in the element's stroke color instead of the shared pen,
			// and disposes it at the end.
			Pen myPen = new Pen(element.stroke,1 );
			brush.Color = element.fillColor;

			Point tp = points[0];
			Point cs = points[1];

			cs.X -= tp.X;
			cs.Y -= tp.Y;

			// Fill and outline are each drawn only when the element marks that color as used,
			// unlike polygons, which are always filled.
			if(element.IsFillColorUsed == true)
				g.FillEllipse(brush, tp.X,tp.Y, cs.X, cs.Y);
	
			if(element.IsStrokeColorUsed == true)
				g.DrawEllipse(myPen, tp.X, tp.Y, cs.X, cs.Y);

			myPen.Dispose();
		}

		/// <summary>
		/// Returns true at once while the cache flag is set. Otherwise it clones the original, or
		/// loads the default markup when no original exists and EnableDefaultXamlFile is on. It
		/// then recolors every element for FillColorMode and marks the cache valid. With neither
		/// markup nor the default option, it returns false and leaves the flag false.
		/// </summary>
		protected bool CheckCacheFrameworkElement()
		{
			if(IsDataCacheValid == true)
				return true;

			if(OriginalFrameworkElement == null)
			{
				if(EnableDefaultXamlFile == true)
					this.LoadDefaultXaml();
				else
				{
					return false;
				}
			}
			else
				this.CacheFrameworkElement = this.OriginalFrameworkElement.GetClone();

			if(CacheFrameworkElement != null)
			{
                for (int i = 0; i < this.CacheFrameworkElement.ElementList.Count; i++)
				{
					Element element = (Element)this.CacheFrameworkElement.ElementList[i];

                    if (FillColorMode == FillColorModeOptions.Shaded)
                    {
                        // Shaded first maps the element color with FillColor through
                        // NetColor.GrayscaleToColorGradient, then interpolates toward that mix.
                        Color mixedColor = NetColor.GrayscaleToColorGradient(element.fillColor, FillColor);
                        Color newColor = NetColor.GetInterpolatedColor(element.fillColor, mixedColor, 1000); // 1000 percent, i.e 10 times shades
                        element.fillColor = newColor;
                    }
                    else if (FillColorMode == FillColorModeOptions.Solid)
                    {
                        Color newColor = NetColor.GetInterpolatedColor(element.fillColor, FillColor, 1000); // 1000 percent, i.e 10 times shades
                        element.fillColor = newColor;
                    }
					else if (FillColorMode == FillColorModeOptions.Hollow)
                    {
						// Hollow replaces every fill with the same color the background uses, so
						// shapes show only their outlines.
						if (this.BackStyle == BackStyleOptions.Transparent)
							element.fillColor = GlobalFunctions.TransparentKeyColor;
						else
							element.fillColor = BackColor;

                    }

                    // Writes the element back so that the change is kept even when Element is a
                    // value type copied out of the list.
                    this.CacheFrameworkElement.ElementList[i] = element;
				}
			}


			// Clears the invalid state that the cache and original setters set during the rebuild
			// above.
			SetModifiedFlag(false);
			return true;
		}

		public void DrawThumb(Graphics g, Size size)
		{
			// Draws into a rectangle at the origin of the given size and ignores the return value.
			Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
			this.DrawDoubleBuffer(g, rect, true);
		}

		/// <summary>
		/// Both steps replace the bitmap through the ref parameter, so the second step works on the
		/// output of the first.
		/// </summary>
		private void ApplyBitmapTransformations(ref Bitmap bmp)
		{
			if( FlipFirst == true)
			{
				this.DoFlip(ref bmp);
				this.DoRotate(ref bmp);
			}
			else
			{
				this.DoRotate(ref bmp);
				this.DoFlip(ref bmp);
			}
		}

		/// <summary>
		/// Reads the field directly and maps Horizontal to code 1, Vertical to 2, Both to 3 and any
		/// other value to 0, always with angle 0.
		/// </summary>
		private void DoFlip(ref Bitmap bmp)
		{
			switch( flip )
			{
				case FlipOptions.Vertical:
                    GlobalFunctions.RotateImage(2, 0, ref bmp);
					break;

				case FlipOptions.Horizontal:
                    GlobalFunctions.RotateImage(1, 0, ref bmp);
					break;

				case FlipOptions.Both:
                    GlobalFunctions.RotateImage(3, 0, ref bmp);
					break;

				default:
                    GlobalFunctions.RotateImage(0, 0, ref bmp);
					break;
			}
		}

        private void DoRotate(ref Bitmap bmp)
        {
            // Only 90, 180 and 270 pass an angle; any other Rotation, such as the shared default
            // of 1, passes 0.
            switch (Rotation)
            {
                case 90:
                    GlobalFunctions.RotateImage(0, 90, ref bmp);
                    break;

                case 180:
                    GlobalFunctions.RotateImage(0, 180, ref bmp);
                    break;

                case 270:
                    GlobalFunctions.RotateImage(0, 270, ref bmp);
                    break;

                default:
                    GlobalFunctions.RotateImage(0, 0, ref bmp);
                    break;
            }
        }

        /// <summary>
        /// Fill with the background
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        public void DrawBackground(Graphics g, Rectangle bounds)
        {
            // Paints the whole bounds with BackColor; this is the Opaque back style.
            GlobalFunctions.GetBrush(ref BackBrush, BackColor);
            SolidBrush brush = BackBrush;
            g.FillRectangle(brush, bounds);
            brush.Dispose();
        }
		#endregion Internal Implementation
        #region Events Implementation
        public void GetDataSource()
		{
			// Process not known
		}
		
		public void CopyToClipboard()
		{
			// Process not known
		}
		
		public void OnSymbolNotifyPropertyChanged()
		{
        }
		
		public void Export()
		{
			// Process not known
		}

		#endregion Events Implementation

		#region Applying Options to Symbol

		/// <summary>
		/// Copies the five shared options through the property setters, so each value that differs
		/// invalidates the cache and the next draw recolors. Stretch, Padding and BackStyle are not
		/// taken from the shared options.
		/// </summary>
		public static void ApplyOptionsToSymbol(ref Symbol symbol)
		{
            symbol.FillColorMode = Symbol.symbolOptions.FillColorMode;
			symbol.FillColor = Symbol.symbolOptions.FillColor;
			symbol.BackColor = Symbol.symbolOptions.BackColor;
			symbol.Flip = Symbol.symbolOptions.Flip;
			symbol.Rotation = Symbol.symbolOptions.Rotation;
		}

		#endregion Applying Options to Symbol

		#region Data Cache Invalidation

		public void SetModifiedFlag()
		{
			this.SetModifiedFlag(true);
		}

		/// <summary>
		/// True clears the cache flag so the next draw rebuilds; false marks the current cache as
		/// up to date.
		/// </summary>
		public void SetModifiedFlag(bool modified)
		{
			if(modified)
				this.IsDataCacheValid = false;
			else
				this.IsDataCacheValid = true;
		}

		#endregion Data Cache Invalidation

		#region Overrides

		/// <summary>
		/// Prefers the parsed canvas of the cache and falls back to SymbolSize, which is 1000 by
		/// 960 after the default constructor, when no cache is loaded.
		/// </summary>
		public Size GetCanvasSize()
		{
			if(this.CacheFrameworkElement != null)
				return this.CacheFrameworkElement.canvasSize;

			return this.SymbolSize;
		}
		#endregion Overrides

		#region NewProperty

		/// <summary>
		/// Returns the stored markup only when the code equals the literal checked below, and an
		/// empty string for any other code. The result can be null if no markup was stored.
		/// </summary>
		public string GetData(string code)
		{
			// Actually this is Your Custom Xaml, at the time programing you have store this, during get property, you have
			// return on the code bases, you have a choise

			if (code != "SwtbOnly")
				return "";
            
			return xaml;
		}

		// In this Method you have to cache Your Installed XAML Information, and while 
		// Painting you have to paint Orginal Symbol as well as your Installed xaml
		// remember the entire asymbol now displayed selection consideration only with your XAML
		public void SetData(string xamlData, string code)
		{
			// A null string or any other code leaves the symbol unchanged.
			if (xamlData == null || code != "SwtbOnly")
				return;

            // Replaces the original, clones it as the cache and adopts its canvas as both
            // SymbolSize and originalSize. The setters leave the cache flag false, so the next
            // draw recolors.
            OriginalFrameworkElement = new NetXamlParser(xamlData);
			if(OriginalFrameworkElement != null)
			{
                CacheFrameworkElement = OriginalFrameworkElement.GetClone();
				this.SymbolSize		= CacheFrameworkElement.canvasSize;
				originalSize        = CacheFrameworkElement.canvasSize;
			}
			xaml = xamlData;
		}	
		#endregion NewProperty

		#region Cloning

		/// <summary>
		/// Copies in two passes: first the public fields by reflection, then every public property
		/// through its setter. Members are paired by index, so source and destination must have the
		/// same members in the same order. A count mismatch asserts and stops that pass.
		/// </summary>
		public static void CopyProperties(Symbol source, ref Symbol dest)
		{
			if(source == null || dest == null)
			{
				Debug.Assert(false,"Null referance for Exchange Properties");
				return;
			}

			// GetFields without flags returns only public fields, so private backing fields such
			// as xaml are not copied here; the property pass below copies most of their values
			// instead.
			FieldInfo[] sourceFields = source.GetType().GetFields();
			FieldInfo[] destFields = dest.GetType().GetFields();

			if( sourceFields != null && destFields != null)
			{
				if(sourceFields.Length != destFields.Length)
				{
					Debug.Assert(false,"ExchangeProperites: Source and Destinatin field count does not match");
					return;
				}
				for(int index = 0; index < sourceFields.Length; index++)
				{
					// Fields with these two names are never copied.
					if(sourceFields[index].Name == "callbackNotifyRedraw" ||
						sourceFields[index].Name == "timerDelegate")
						continue;

					if(destFields.IsReadOnly)
						continue;
					// Public static fields such as symbolOptions and FlipFirst are in this list
					// too; writing them back assigns the shared value to itself.
					destFields[index].SetValue(dest,sourceFields[index].GetValue(source));
				}
			}

			PropertyInfo[] sourceProperties = source.GetType().GetProperties();
			PropertyInfo[] destProperties =  dest.GetType().GetProperties();

			if(sourceProperties.Length != destProperties.Length)
			{
				Debug.Assert(false,"ExchangeProperites: Source and Destinatin property count does not match");
				return;
			}
			for(int index = 0; index < sourceProperties.Length; index++)
			{
				if(destProperties.IsReadOnly)
					continue;
				// Going through setters means the invalidating setters run, so the clone's
				// IsDataCacheValid ends as whichever ran last: the copied flag or one of those
				// setters. Parser objects are copied by reference, not duplicated.
				destProperties[index].SetValue(dest, 
					sourceProperties[index].GetValue(source,null), null);
			}
		}

		
		/// <summary>
		/// Always creates a plain Symbol, whatever the runtime type of this, and fills it through
		/// CopyProperties.
		/// </summary>
		public object Clone()
		{
			Symbol dest = new Symbol();
			if(dest == null)
				return null;
			CopyProperties(this, ref dest);
			return dest;
		}
		#endregion Cloning

		#region IDisposable Implementation
		public virtual void Dispose()
		{
		}
		#endregion IDisposable Implementation
	}
}
