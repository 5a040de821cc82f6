using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
  /// <summary>
  /// Creates digital display similar to electronic counters
  /// </summary>
  public class DigitsDisplay
  {
    #region Internal Types
    /// <summary>
    /// The bit order must match the index order of segmentPaths. PaintDigit tests bit 0 against
    /// path 0, shifts right, and tests the next bit against the next path. Reordering either one
    /// lights the wrong segments.
    /// </summary>
    [Flags]
    private enum Segments
    {
      Top = 1,
      Bottom = 2,
      LeftTop = 4,
      RightTop = 8,
      LeftBottom = 16,
      RightBottom = 32,
      Middle = 64,
      None = 0,
      All = 127
    }
    #endregion
    #region Private Static Fields
    private static Hashtable CharSegments;
    #endregion
    #region Private Fields
    private int digitWidth = 12, digitHeight = 24;
    private int digitSpace = 3;
    private int segmentThickness = 2;
    private int segmentSpace = 1;
    private Color activeColor = Color.Lime;
    private Color inactiveColor = Color.DarkGreen;
    private SolidBrush activeBrush;
    private SolidBrush inactiveBrush;
    #endregion
    #region Constructors
    static DigitsDisplay()
    {
      // Only these characters draw as digits. Letters are upper case only, so lower case hex falls
      // through and takes no width.
      CharSegments = new Hashtable();
      CharSegments.Add('0', Segments.All & ~Segments.Middle);
      CharSegments.Add('1', Segments.RightTop | Segments.RightBottom);
      CharSegments.Add('2', Segments.Middle | Segments.Top | Segments.RightTop | Segments.LeftBottom | Segments.Bottom);
      CharSegments.Add('3', Segments.Middle | Segments.Top | Segments.RightTop | Segments.RightBottom | Segments.Bottom);
      CharSegments.Add('4', Segments.Middle | Segments.LeftTop | Segments.RightTop | Segments.RightBottom);
      CharSegments.Add('5', Segments.Middle | Segments.Top | Segments.LeftTop | Segments.RightBottom | Segments.Bottom);
      CharSegments.Add('6', Segments.Middle | Segments.Top | Segments.LeftTop | Segments.LeftBottom | Segments.Bottom | Segments.RightBottom);
      CharSegments.Add('7', Segments.Top | Segments.RightTop | Segments.RightBottom);
      CharSegments.Add('8', Segments.All);
      CharSegments.Add('9', Segments.Middle | Segments.Top | Segments.RightTop | Segments.RightBottom | Segments.LeftTop | Segments.Bottom);
      CharSegments.Add(' ', Segments.None);
      CharSegments.Add('-', Segments.Middle);
      CharSegments.Add('A', Segments.All & ~Segments.Bottom);
      CharSegments.Add('B', Segments.LeftBottom | Segments.Middle | Segments.Bottom | Segments.LeftTop | Segments.RightBottom);
      CharSegments.Add('C', Segments.Top | Segments.LeftTop | Segments.LeftBottom | Segments.Bottom);
      CharSegments.Add('D', Segments.Middle | Segments.RightTop | Segments.RightBottom | Segments.LeftBottom | Segments.Bottom);
      CharSegments.Add('E', Segments.All & ~Segments.RightTop & ~Segments.RightBottom);
      CharSegments.Add('F', Segments.All & ~Segments.RightBottom & ~Segments.RightTop & ~Segments.Bottom);
    }
    Vector[][] segmentPaths;
    #endregion
    #region Constructors
    public DigitsDisplay()
    { }
    public DigitsDisplay(Color activeColor, int digitHeight, int digitSpace, int digitWidth, Color inactiveColor, int segmentSpace, int segmentThickness)
    {
      this.activeColor = activeColor;
      this.digitHeight = digitHeight;
      this.digitSpace = digitSpace;
      this.digitWidth = digitWidth;
      this.inactiveColor = inactiveColor;
      this.segmentSpace = segmentSpace;
      this.SegmentThickness = segmentThickness;
    }
    #endregion
    #region Public Properties
    /// <summary>
    /// digit width in pixel(include space)
    /// </summary>
    public int DigitWidth
    {
      get { return digitWidth; }
      set
      {
        if (digitWidth != value)
        {
          digitWidth = value;
          ClearRegions();
        }
      }
    }
    public int DigitHeight
    {
      get { return digitHeight; }
      set
      {
        if (digitHeight != value)
        {
          digitHeight = value;
          ClearRegions();
        }
      }
    }
    public int DigitSpace
    {
      get { return digitSpace; }
      set
      {
        if (digitSpace != value)
        {
          digitSpace = value;
        }
      }
    }
    public int SegmentThickness
    {
      get { return segmentThickness; }
      set
      {
        if (segmentThickness != value)
        {
          segmentThickness = value;
          ClearRegions();
        }
      }
    }
    public int SegmentSpace
    {
      get { return segmentSpace; }
      set
      {
        if (segmentSpace != value)
        {
          segmentSpace = value;
          ClearRegions();
        }
      }
    }
    public Color ActiveColor
    {
      get { return activeColor; }
      set
      {
        if (activeColor != value)
        {
          activeColor = value;
        }
      }
    }
    public Color InactiveColor
    {
      get { return inactiveColor; }
      set
      {
        if (inactiveColor != value)
        {
          inactiveColor = value;
        }
      }
    }
    #endregion
    #region StateChanged Methods
    /// <summary>
    /// Cached paths depend on digit size, thickness and spacing, and setting any of these rebuilds
    /// them on the next PaintString. Digit spacing and colours do not change the shapes, so their
    /// setters leave the cache alone.
    /// </summary>
    private void ClearRegions()
    {
      segmentPaths = null;
    }
    private void AddSegmentRegion(int num, Vector[] path)
    { }
    private void CalculateRegions()
    {
      // Paths are kept relative to the digit's top-left corner and offset by the paint position on
      // every draw.
      if (segmentPaths == null)
      {
        // Each segment is a trapezoid inset by segmentSpace at its ends and segmentThickness deep,
        // with its wide side on the digit's outer edge. Vertical segments stop segmentSpace short
        // of half the height so the upper and lower halves do not touch. The middle slot is filled
        // below.
        segmentPaths = new Vector[][]
		  {
			  new Vector[] 
			  { 
				  new Vector(segmentSpace, 0), new Vector(digitWidth - segmentSpace, 0), 
				  new Vector(digitWidth - segmentSpace - segmentThickness, segmentThickness),
				  new Vector(segmentSpace + segmentThickness, segmentThickness)
			  },
			  new Vector[] 
			  { 
				  new Vector(segmentSpace, digitHeight), new Vector(digitWidth - segmentSpace, digitHeight), 
				  new Vector(digitWidth - segmentSpace - segmentThickness, digitHeight - segmentThickness),
				  new Vector(segmentSpace + segmentThickness, digitHeight - segmentThickness)
			  },
			  new Vector[] 
			  { 
				  new Vector(0, segmentSpace), new Vector(0, digitHeight / 2 - segmentSpace), 
				  new Vector(segmentThickness, digitHeight / 2 - segmentSpace - segmentThickness),
				  new Vector(segmentThickness, segmentSpace + segmentThickness)
			  },
			  new Vector[] 
			  { 
				  new Vector(digitWidth, segmentSpace), new Vector(digitWidth, digitHeight / 2 - segmentSpace), 
				  new Vector(digitWidth - segmentThickness, digitHeight / 2 - segmentSpace - segmentThickness),
				  new Vector(digitWidth - segmentThickness, segmentSpace + segmentThickness)
			  },
			  new Vector[] 
			  { 
				  new Vector(0, digitHeight - segmentSpace), new Vector(0, digitHeight - digitHeight / 2 + segmentSpace), 
				  new Vector(segmentThickness, digitHeight - digitHeight / 2 + segmentSpace + segmentThickness),
				  new Vector(segmentThickness, digitHeight - segmentSpace - segmentThickness)
			  },
			  new Vector[] 
			  { 
				  new Vector(digitWidth, digitHeight - segmentSpace), new Vector(digitWidth, digitHeight - digitHeight / 2 + segmentSpace), 
				  new Vector(digitWidth - segmentThickness, digitHeight - digitHeight / 2 + segmentSpace + segmentThickness),
				  new Vector(digitWidth - segmentThickness, digitHeight - segmentSpace - segmentThickness)
			  },		
			  null
		  };
        // Both values use integer division before widening to decimal. Example: height 25 and
        // thickness 3 give halfH 12 and l 1.
        decimal halfH = digitHeight / 2, l = segmentThickness / 2;
        // A one-pixel middle bar is a trapezoid above the half line. Thicker bars are hexagons
        // with pointed ends, spanning halfH - l to halfH + l.
        if (segmentThickness == 1) segmentPaths[6] = new Vector[]
	  {
      new Vector(segmentSpace, halfH), 
      new Vector(digitWidth - segmentSpace, halfH), 
      new Vector(digitWidth - segmentSpace - segmentThickness, halfH - segmentThickness),
      new Vector(segmentSpace + segmentThickness, halfH - segmentThickness)
	  };
        else
          segmentPaths[6] = new Vector[]
	  {		
      new Vector(segmentSpace, halfH), 
      new Vector(segmentSpace + l, halfH - l), 
      new Vector(digitWidth - segmentSpace - l, halfH - l),
      new Vector(digitWidth - segmentSpace, halfH), 
      new Vector(digitWidth - segmentSpace - l, halfH + l),
      new Vector(segmentSpace + l, halfH + l)
	  };
      }
    }
    #endregion
    #region Painting Methods
    private void PaintDigit(Graphics g, Vector pos, Segments digit)
    {
      activeBrush = GlobalFunctions.GetBrush(activeColor);
      inactiveBrush = GlobalFunctions.GetBrush(inactiveColor);

      SolidBrush brush;
      int digitSegments = (int)digit;
      // All seven segments are walked every time, so a segment that is off is still painted in the
      // inactive colour.
      for (int i = 0; i < 7; i++)
      {
        Point[] path = new Point[segmentPaths[i].Length];
        for (int j = 0; j < path.Length; j++)
        {
          path[j].X = (int)Math.Round(segmentPaths[i][j].X + pos.X, 0); path[j].Y = (int)Math.Round(segmentPaths[i][j].Y + pos.Y, 0);
        }
        if (segmentPaths[i] != null)
        {
          if ((digitSegments & 1) == 1) brush = activeBrush;
          else brush = inactiveBrush;
          // A transparent brush skips the fill and leaves the background visible for that segment.
          if (brush.Color != Color.Transparent) g.FillPolygon(brush, path);
          digitSegments >>= 1;
        }
      }
    }
    /// <summary>
    /// This must advance by the same amounts as PaintString so that measured and painted text line
    /// up. Example with the defaults: "12.5" is 15 + 15 + 5 + 15 = 50 pixels.
    /// </summary>
    public int GetDigitsWidth(string text)
    {
      int vW = 0;
      foreach (char ch in text)
      {
        if (CharSegments.ContainsKey(ch))
        {
          vW = vW + (digitSpace + digitWidth);
        }
        else
          switch (ch)
          {
            case ':':
              vW = vW + (digitSpace + SegmentThickness);
              break;
            case '.':
            case ',':
              vW = vW + (digitSpace + SegmentThickness);
              break;
            default:
              break;
          }
      }
      return vW;
    }

    /// <summary>
    /// Paint digits and use ":" as ":" and "." or "," as ".", other chars dissapear
    /// </summary>
    /// <param name="g">Graphics</param>
    /// <param name="pos">position</param>
    /// <param name="text">what to paint</param>
    public void PaintString(Graphics g, Vector pos, string text)
    {
      CalculateRegions();
      activeBrush = GlobalFunctions.GetBrush(activeColor);
      inactiveBrush = GlobalFunctions.GetBrush(inactiveColor);

      foreach (char ch in text)
      {
        if (CharSegments.ContainsKey(ch) == true)
        {
          PaintDigit(g, pos, (Segments)CharSegments[ch]);
          // digitSpace is added after every character, so a painted string ends with one trailing
          // gap.
          pos.X += digitSpace + digitWidth;
        }
        else
          switch (ch)
          {
            case ':':
              if (activeBrush.Color != Color.Transparent)
              {
                // The colon dots sit at 30% and 70% of the height using integer maths. Example:
                // height 24 gives offsets 7 and 16.
                g.FillRectangle(activeBrush, (int)Math.Round(pos.X, 0), (int)Math.Round(pos.Y + digitHeight * 3 / 10, 0),
                  (int)Math.Round((decimal)segmentThickness, 0), (int)Math.Round((decimal)segmentThickness, 0));
                g.FillRectangle(activeBrush, (int)Math.Round(pos.X, 0), (int)Math.Round(pos.Y + digitHeight * 7 / 10, 0),
                  (int)Math.Round((decimal)segmentThickness, 0), (int)Math.Round((decimal)segmentThickness, 0));
              }
              pos.X += digitSpace + SegmentThickness;
              break;
            case '.':
            case ',':
              if (activeBrush.Color != Color.Transparent)
                g.FillRectangle(activeBrush, (int)Math.Round(pos.X, 0), (int)Math.Round(pos.Y + digitHeight, 0),
                  (int)Math.Round((decimal)segmentThickness, 0), (int)Math.Round((decimal)segmentThickness, 0));
              pos.X += digitSpace + SegmentThickness;
              break;
            default:
              break;
          }
      }
    }
    #endregion
  }
}
