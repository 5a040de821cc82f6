/*
 * Rectangle geometry in integer pixels: subtracting one rectangle from another, ordering edges,
 * remapping a child proportionally between bounds, centring, fitting a size inside a rectangle
 * while keeping aspect, grid cells, and aspect-preserving sizes. NetBoundObjectInRect relies on
 * NetScaleToSize to fit, while ScaleSizeInRectagle and NetMisc.GetScaleFactor build on
 * GetAspectSize. Integer division truncates throughout, so results can be a pixel short.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace NetToolKit
{
	#region ...class NetRectangle...

	public class NetRectangle
	{
		public NetRectangle()
		{ 

		}

		/// <summary>
		/// Returns what is left of src1Rect after removing src2Rect for the overlap shapes tested
		/// below; an empty src2Rect returns src1Rect, an equal one returns an empty rectangle, and
		/// a shape no branch handles also ends empty.
		/// </summary>
		public Rectangle SubtractRect(Rectangle src1Rect, Rectangle src2Rect)
		{
			Rectangle	resultRect;

			if( src1Rect.IsEmpty == true )
				Debug.Assert(false, "NetRectangle: SubtractRect, Source1 rect is empty");
			if( src2Rect.IsEmpty == true )
				return src1Rect;
			resultRect = new Rectangle(0, 0, 0, 0);
			if( (src1Rect == src2Rect) ) 
				return resultRect;
            
			// src1 starts at or below and right of src2's corner: keep the strip of src1 below
			// src2's bottom unless src1 reaches past src2's right edge, so LTRB(0, 0, 10, 20)
			// minus LTRB(0, 0, 10, 8) gives LTRB(0, 8, 10, 20).
			if ( (src1Rect.Left >= src2Rect.Left) && (src1Rect.Top >= src2Rect.Top) )
			{
				if (src1Rect.Right > src2Rect.Right)
					return resultRect;
				resultRect = Rectangle.FromLTRB(src1Rect.Left, src2Rect.Bottom, src1Rect.Right, src1Rect.Bottom);
            
			}
			else if ( (src1Rect.Left <= src2Rect.Left) && (src1Rect.Top >= src2Rect.Top) && 
								(src1Rect.Right <= src2Rect.Right) && (src1Rect.Bottom <= src2Rect.Bottom) )
				resultRect = Rectangle.FromLTRB(src1Rect.Left, src1Rect.Top, src2Rect.Left, src1Rect.Bottom);

			else  if ( (src1Rect.Top < src2Rect.Top) && (src1Rect.Left >= src2Rect.Left) )
			{
				if (src1Rect.Right > src2Rect.Right)
					return resultRect;
				resultRect = Rectangle.FromLTRB(src1Rect.Left, src1Rect.Top, src1Rect.Right, src2Rect.Top);
			}
			else if ( (src1Rect.Top > src2Rect.Top) && (src1Rect.Left > src2Rect.Left) )
			{
				if (src1Rect.Bottom > src2Rect.Bottom)
					return resultRect;
				resultRect = Rectangle.FromLTRB(src2Rect.Right, src1Rect.Top, src1Rect.Right, src1Rect.Bottom);
			}

			return resultRect;
		}

		public Rectangle NetNormalizeRect(Rectangle rect)
		{
			try
			{
				// An all-zero Rectangle counts as empty. Otherwise edges are ordered, so
				// Rectangle(10, 10, -5, -5), with Left 10 and Right 5, becomes LTRB(5, 5, 10, 10).
				if (rect.IsEmpty)
					return Rectangle.FromLTRB(0, 0, 0, 0);

				int left = Math.Min(rect.Left, rect.Right);
				int right = Math.Max(rect.Left, rect.Right);
				int top = Math.Min(rect.Top, rect.Bottom);
				int bottom = Math.Max(rect.Top, rect.Bottom);

				return Rectangle.FromLTRB(left, top, right, bottom);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
				return Rectangle.FromLTRB(0, 0, 0, 0);
			}
		}

		public Rectangle NetScaleRect2(Rectangle rcBoundsOrig, Rectangle rcChildOrig, Rectangle rcBoundsNew)
		{
			//save old one for future
			Rectangle	rcOld = rcChildOrig;

			NetRectangle netRect = new NetRectangle();
			rcBoundsOrig = netRect.NetNormalizeRect(rcBoundsOrig);
			rcChildOrig = netRect.NetNormalizeRect(rcChildOrig);
			rcBoundsNew = netRect.NetNormalizeRect(rcBoundsNew);  

			if( rcBoundsOrig == rcBoundsNew )
				return rcChildOrig;

			// Zero-size original bounds are widened to 1 so the divisions below cannot divide by
			// zero.
			if( rcBoundsOrig.Width == 0 )
				rcBoundsOrig = Rectangle.FromLTRB(rcBoundsOrig.Left, rcBoundsOrig.Top,
				   rcBoundsOrig.Left + 1, rcBoundsOrig.Bottom);

			if( rcBoundsOrig.Height == 0 )
				rcBoundsOrig = Rectangle.FromLTRB(rcBoundsOrig.Left, rcBoundsOrig.Top, rcBoundsOrig.Right, rcBoundsOrig.Top + 1);

			// now we have to scale it to new		
			int left = rcBoundsNew.Left + ((rcChildOrig.Left - rcBoundsOrig.Left)*rcBoundsNew.Width)/rcBoundsOrig.Width;

			int right = rcBoundsNew.Left + ((rcChildOrig.Right - rcBoundsOrig.Left)*rcBoundsNew.Width)/rcBoundsOrig.Width;

			int top = rcBoundsNew.Top + ((rcChildOrig.Top - rcBoundsOrig.Top)*rcBoundsNew.Height)/rcBoundsOrig.Height;

			int bottom = rcBoundsNew.Top + ((rcChildOrig.Bottom - rcBoundsOrig.Top)*rcBoundsNew.Height)/rcBoundsOrig.Height;

			return Rectangle.FromLTRB(left, top, right, bottom);

		}

		public static Rectangle CenterRect(Rectangle rcOrig, Point ptCenter, 
										bool bCenterH, bool bCenterV)
		{
			Rectangle	result = rcOrig;

			int	dLeft = rcOrig.Left;
			int	dRight = rcOrig.Right;
			int	dTop = rcOrig.Top;
			int	dBottom = rcOrig.Bottom;

			if (bCenterH)
			{
				// Size is kept and the rectangle is centred on ptCenter; an odd width of 5 around
				// X 10 gives left 8 and right 13.
				dLeft = ptCenter.X - (rcOrig.Right - rcOrig.Left)/2;
				dRight = dLeft + (rcOrig.Right - rcOrig.Left);
			}

			if (bCenterV)
			{
				dTop = ptCenter.Y - (rcOrig.Bottom - rcOrig.Top)/2;
				dBottom = dTop + (rcOrig.Bottom - rcOrig.Top);
			}

			return Rectangle.FromLTRB(dLeft, dTop, dRight, dBottom);



		}
        public Point CenterPoint(Rectangle rect)
        {
            Point pt = new Point(0, 0);
    
            // Only the all-zero rectangle counts as empty; centres truncate, so width 5 at X 0
            // gives 2.
            if (rect.IsEmpty)
                return pt;

            int x = rect.X + rect.Width / 2;
            int y = rect.Y + rect.Height / 2;

            pt = new Point(x, y);

            return pt;
        }

        public static Rectangle NetBoundObjectInRect(
                    Rectangle rect, int nWidth, int nHeight, bool bDontGrow)		
		{
            //try to keep the aspect ratio with out growing and then
            //fill the rectangle
            Rectangle	rcDest;
            Size	size = new Size(nWidth, nHeight);
            Size	rectSize = rect.Size;
    
            //if size fits in rectangle, keep the size, else scale it
            if( bDontGrow &&  
                  size.Width <= rectSize.Width &&
                  size.Height <= rectSize.Height )
            {
            }
            else
            {
                // With bDontGrow a size that already fits is kept as is; otherwise it is scaled to
                // fill one dimension of the rectangle.
                size = NetScaleToSize( rectSize, size);
            }

            //now calc destrect maintaining the aspect ratio and fill up complete
            //rectangle

            rcDest = new Rectangle(rect.Left, rect.Top, size.Width, size.Height);
            // Leftover space is split to centre the result, rounding the offset up: rect 100 by 50
            // and object 200 by 200 scale to 50 by 50, offset 25 across and 0 down.
            if(size.Width < rectSize.Width)
                size.Width = (rectSize.Width - size.Width + 1)/2;
            else
                size.Width = 0;

            if(size.Height < rectSize.Height)
                size.Height = ( rectSize.Height - size.Height + 1)/2;
            else
                size.Height = 0;


            rcDest.Offset(size.Width, size.Height);

            return rcDest;
		}

		public static Size NetScaleToSize(Size boundingSize, Size scaledSize)
		{
            Size newScale = boundingSize; 

			//safe check
			if( scaledSize.Width == 0 || scaledSize.Height == 0 || boundingSize.Width == 0 || boundingSize.Height == 0 )
			{	return newScale;
			}
    
			// Ratios are width over height in thousandths, so integer maths keeps three decimals.
			long scaledRatio = (scaledSize.Width*1000L)/scaledSize.Height;
			long boundingRatio = (boundingSize.Width*1000L)/boundingSize.Height;
	
			// A relatively wider object keeps the full width and loses height; otherwise it keeps
			// the full height and loses width. For bounds 100 by 50 and object 200 by 200 the
			// ratios are 2000 and 1000, so width drops to 50.
			if( scaledRatio > boundingRatio )
			{
				newScale.Height -= (int)(boundingSize.Height - ( boundingSize.Width*1000L)/scaledRatio);
			}
			else
			{
				newScale.Width -= (int)(boundingSize.Width - (boundingSize.Height*scaledRatio)/1000);
			}

			return newScale;
		}
	
         /// <summary>
        /// does'nt grow
        /// </summary>
        public static Rectangle GetAlignedRect(Rectangle rcBase, 
                                                int numberOfHoriz, 
                                                int numberOfVertical, 
                                                int nXPos, int nYPos)
		{
		    //certain error checks
            if( numberOfVertical < 1 || numberOfHoriz < 1 ||
                    nXPos < 0 || nYPos < 0 )
                return rcBase;
            // nXPos is checked against numberOfVertical, which divides the width, and nYPos
            // against numberOfHoriz, which divides the height; an index out of range returns
            // rcBase unchanged.
            if( nXPos >= numberOfVertical || nYPos >= numberOfHoriz )
                return rcBase;
            
            if(rcBase.IsEmpty)
                return rcBase;

            int nWidth = rcBase.Width / numberOfVertical;
            int nHeight = rcBase.Height / numberOfHoriz;

            // Base 300 by 200 at the origin, numberOfVertical 3, numberOfHoriz 2 and position (1,
            // 1) give a 100 by 100 cell at (100, 100).
            Rectangle rcResult = new Rectangle(0, 0, nWidth, nHeight);
            int l = rcBase.Left + nXPos * nWidth;
            int t = rcBase.Top + nYPos * nHeight;
            rcResult.Location = new Point(l, t);

            return rcResult;
		}

		/// <summary>
		/// Based on width
		/// </summary>
		public static Size GetAspectSize(Size originalSize, Size targetSize)
		{
			if( ! ( targetSize.Width != 0 && targetSize.Height != 0 &&
				originalSize.Width > 0) )
			{
				return originalSize;
			}

			// Multiplying before dividing limits truncation: 640 by 480 with target width 320
			// gives 320 by 240. targetSize.Height is only checked for zero, not used.
			int newHeight = originalSize.Height * targetSize.Width/originalSize.Width;
			return new Size(targetSize.Width, newHeight);
		}

		public static Size GetAspectSize(Size originalSize, Size targetSize, bool isBasedOnWidth)
		{
			if( ! ( targetSize.Width != 0 && targetSize.Height != 0 &&
				originalSize.Width > 0) )
			{
				return originalSize;
			}

			int newHeight; 
            int newWidth;
			if(isBasedOnWidth)
			{
				newHeight = originalSize.Height * targetSize.Width/originalSize.Width;
                newWidth = targetSize.Width;
            }
			else
			{
				// The height-based branch needs a nonzero original height, which the shared check
				// above does not cover.
				if( originalSize.Height == 0 )
					return originalSize;
				newWidth = originalSize.Width * targetSize.Height/originalSize.Height;
                newHeight = targetSize.Height;
			}
                
			return new Size(newWidth, newHeight);
		}

	
		/// <summary>
		/// Adjust height of rectangle so that it fits in with same aspect
		/// as sizeTarget
		/// </summary>
		public static void AdjustAspectOfRect(ref Rectangle rcRect, Size sizeTarget, 
									Size oldSize, bool bCenter)
		{
			float newRatio = sizeTarget.Width;
			float oldRatio = sizeTarget.Height;

			newRatio /= oldRatio;

			newRatio = rcRect.Width;
			oldRatio = rcRect.Height;

			float ratio = newRatio / oldRatio;

			int	oldHeight = rcRect.Height;
			int	oldWidth = rcRect.Width;

			// Left, right and width stay; only the height follows sizeTarget's ratio. Width 200
			// with target 16 by 9 gives height 112, and centring in a 200-high rect puts the top
			// 44 below the old top. A zero sizeTarget.Width throws DivideByZeroException.
			int newHeight = rcRect.Width * sizeTarget.Height / sizeTarget.Width;

			int top = rcRect.Top;

			if (bCenter == true)
				top = rcRect.Top + (rcRect.Height - newHeight)/2;
			

			int bottom = top + newHeight;
			rcRect = Rectangle.FromLTRB(rcRect.Left, top, rcRect.Right, bottom);
		}


		/// <summary>
		/// Adjust height of rectangle so that it fits in with same aspect
		/// as sizeTarget
		/// </summary>
		public static void AdjustAspectOfRect(ref RectangleF rcRect, SizeF sizeTarget, SizeF oldSize, 
			bool bCenter)
		{
			float newRatio = sizeTarget.Width;
			float oldRatio = sizeTarget.Height;

			newRatio /= oldRatio;

			newRatio = rcRect.Width;
			oldRatio = rcRect.Height;

			float ratio = newRatio / oldRatio;

			float	oldHeight = rcRect.Height;
			float	oldWidth = rcRect.Width;

			// Same calculation in floats without truncation; a zero target width yields an
			// infinite or NaN height instead of throwing.
			float newHeight = rcRect.Width * sizeTarget.Height / sizeTarget.Width;

			float top = rcRect.Top;

			if (bCenter == true)
				top = rcRect.Top + (rcRect.Height - newHeight)/2;
			
			float bottom = top + newHeight;
			rcRect = RectF.FromLTRB(rcRect.Left, top, rcRect.Right, bottom);
		}

		public static Size ScaleSizeInRectagle(Rectangle rectangle, Size size)
		{
			// A wider-than-tall rectangle has its own size rescaled to size.Height, otherwise to
			// size.Width, keeping the rectangle's proportions.
			if (rectangle.Width > rectangle.Height)
			{
				return GetAspectSize(rectangle.Size, size, false);
			}
			else
			{
				return GetAspectSize(rectangle.Size, size, true);
			}
		}

	}

	#endregion  ...class NetRectangle...

}
