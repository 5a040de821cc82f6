using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace ControlsLib
{
    /// <summary>
    /// General implementation protractor. This may be used with any user interface widget.
    /// </summary>
    public abstract class LinearControl : ValuePresenter
    {
        #region Drawing engine
        /// <summary>
        /// The scale is drawn here and is redrawn only after InvalidateStatic. The current value is
        /// drawn separately in DrawDynamic.
        /// </summary>
        protected override void DrawStatic(Graphics g)
        {
            DrawScale(g);
        }

        Pen LinePen;
        SolidBrush TextBrush;
        SolidBrush BkgBrush;

        /// <summary>
        /// v1 to v2 is the tick half above the scale band and v4 to v3 the half below;
        /// TicksPosition picks which halves are drawn. Color.Transparent draws nothing at all.
        /// </summary>
        void DrawLine(Graphics g, Color c, Vector v1, Vector v2, Vector v3, Vector v4)
        {
            if (c == Color.Transparent)
                return;
            LinePen = GlobalFunctions.GetPen(c, 1f);
            if (TicksPosition == SliderElementsPosition.TopLeft || TicksPosition == SliderElementsPosition.Both)
                g.DrawLine(LinePen,
                     (int)Math.Round(v1.X, 0),
                     (int)Math.Round(v1.Y, 0),
                     (int)Math.Round(v2.X, 0),
                     (int)Math.Round(v2.Y, 0));
            if (TicksPosition == SliderElementsPosition.BottomRight || TicksPosition == SliderElementsPosition.Both)
                g.DrawLine(LinePen,
                      (int)Math.Round(v4.X, 0),
                      (int)Math.Round(v4.Y, 0),
                      (int)Math.Round(v3.X, 0),
                      (int)Math.Round(v3.Y, 0));
        }

        void DrawText(Graphics g, decimal k, string text, SliderElementsPosition position, Color color)
        {
            // k is a 0..1 fraction, while section limits are percentages, hence k * 100.
            Color TextColor = GetColor(k * 100);

            BkgBrush = GlobalFunctions.GetBrush(color);
            TextBrush = GlobalFunctions.GetBrush(TextColor);
            Vector size = new Vector(g.MeasureString(text, Font).ToSize());
            Vector ClipPoint = FromPoint(k);
            // The top label ends just above the ticks. With centre 50, TicksLength 8, ScaleWidth
            // 20 and a text height of 13, it starts at 50 - 8 - 10 - 2 - 13 = 17. ScaleWidth / 2
            // is integer division, so 21 also gives 10.
            Vector fp = new Vector(Direction, ClipPoint.X - size[Direction] / 2, ClipPoint.Y - ((TicksPosition == SliderElementsPosition.Both || TicksPosition == SliderElementsPosition.TopLeft) ? TicksLength : 0) - (decimal)(ScaleWidth / 2) - 2 - size.GetSecondaryValue(Direction));
            // The bottom label starts just below the ticks. With the same numbers it starts at 50
            // + 8 + 10 + 2 = 70.
            Vector sp = new Vector(Direction, ClipPoint.X - size[Direction] / 2, ClipPoint.Y + ((TicksPosition == SliderElementsPosition.Both || TicksPosition == SliderElementsPosition.BottomRight) ? TicksLength : 0) + (decimal)(ScaleWidth / 2) + 2);

            if (position == SliderElementsPosition.TopLeft || position == SliderElementsPosition.Both)
            {
                if (color != Color.Transparent)
                    g.FillRectangle(BkgBrush, Round(fp.X), Round(fp.Y), Round(size.Width), Round(size.Height));
                if (TextBrush.Color != Color.Transparent)
                    g.DrawString(text, Font, TextBrush, (float)Round(fp.X), (float)Round(fp.Y));
            }
            if (position == SliderElementsPosition.BottomRight || position == SliderElementsPosition.Both)
            {
                if (color != Color.Transparent)
                    g.FillRectangle(BkgBrush, Round(sp.X), Round(sp.Y), Round(size.Width), Round(size.Height));
                if (TextBrush.Color != Color.Transparent)
                    g.DrawString(text, Font, TextBrush, (float)Round(sp.X), (float)Round(sp.Y));
            }
            if (position == SliderElementsPosition.Internal)
            {
                // Internal centres the text on the scale point itself, ignoring ticks and band
                // width.
                fp = new Vector(ClipPoint[Direction] - size.Width / 2, ClipPoint.GetSecondaryValue(Direction) - size.Height / 2);
                if (color != Color.Transparent)
                    g.FillRectangle(BkgBrush, Round(fp.X), Round(fp.Y), Round(size.Width), Round(size.Height));
                if (TextBrush.Color != Color.Transparent)
                    g.DrawString(text, Font, TextBrush, (float)Round(fp.X), (float)Round(fp.Y));
            }
        }

        protected virtual void DrawScale(Graphics g)
        {
            if (SliderElementsPosition.None != TicksPosition)
            {
                // Draws ScaleDivisions + 1 major ticks, including both ends. With 10 divisions and
                // 5 subdivisions that is 11 major and 40 minor ticks.
                for (int i = 0; i <= ScaleDivisions; i++)
                {
                    Vector v = FromPoint((decimal)i /(decimal)ScaleDivisions);
                    Vector level1 = new Vector(Direction, v.X, v.Y - TicksLength - (decimal)(ScaleWidth / 2));
                    Vector level2 = new Vector(Direction, v.X, v.Y - (decimal)(ScaleWidth / 2));
                    Vector level3 = new Vector(Direction, v.X, v.Y + (decimal)(ScaleWidth / 2));
                    Vector level4 = new Vector(Direction, v.X, v.Y + TicksLength + (decimal)(ScaleWidth / 2));
                    // Integer arithmetic: tick 1 of 3 asks for the colour at 33 percent, not
                    // 33.33.
                    DrawLine(g, GetColor(i * 100 / ScaleDivisions), level1, level2, level3, level4);
                    // No minor ticks follow the last major tick. A ScaleSubDivisions below 2 gives
                    // no minor ticks at all.
                    if (i != ScaleDivisions)
                        for (int j = 1; j < ScaleSubDivisions; j++)
                        {
                            // Minor tick 3 after major tick 2, with 10 divisions and 5
                            // subdivisions, lies at 0.2 + 0.06 = 0.26.
                            decimal kk =(decimal) i / (decimal)ScaleDivisions + (decimal)j / (decimal)ScaleSubDivisions / (decimal)ScaleDivisions;
                            Vector vv = FromPoint(kk);
                            Vector levell1 = new Vector(Direction, vv.X, vv.Y - TicksLength / 2 - (decimal)(ScaleWidth / 2));
                            Vector levell2 = new Vector(Direction, vv.X, vv.Y - (decimal)(ScaleWidth / 2));
                            Vector levell3 = new Vector(Direction, vv.X, vv.Y + (decimal)(ScaleWidth / 2));
                            Vector levell4 = new Vector(Direction, vv.X, vv.Y + TicksLength / 2 + (decimal)(ScaleWidth / 2));
                            DrawLine(g, GetColor(kk * 100), levell1, levell2, levell3, levell4);
                        }
                }
            }
            if (labelsPosition != SliderElementsPosition.None)
            {
                bool autoscale = false;
                // Any non-empty entry switches to custom labels, and the whole array is then used
                // as the label list.
                if (labels != null)
                {
                    for (int i = 0; i < labels.Length; i++)
                        if (labels[i] != string.Empty && labels[i] != null)
                        {
                            autoscale = true;
                            break;
                        }
                }
                // Custom labels are spread evenly with Length - 1 gaps. Numeric labels use
                // ScaleLabelDivisions + 1 positions.
                int labelsCount = autoscale ? labels.Length - 1 : ScaleLabelDivisions;
                for (int i = 0; i <= labelsCount; i++)
                {
                    // With Minimum 0, Maximum 100 and 4 divisions the numeric labels are 0, 25,
                    // 50, 75 and 100. A single custom label gives a count of 0 and is placed at
                    // the middle, 0.5.
                    string str = (FormatValue(PercentToValue( labelsCount != 0 ? (decimal)(i / (decimal)labelsCount) : (decimal)0.5)));
                    if (autoscale)
                        str = labels[i];
                    Vector size = new Vector(g.MeasureString(str, Font).ToSize());
                    DrawText(g, labelsCount != 0 ? (decimal)i / (decimal)labelsCount : (decimal)0.5, str, LabelsPosition, Color.Transparent);

                }
            }
        }
        protected override void DrawDynamic(Graphics g)
        {
            DrawCurrentValue(g);
        }
        protected virtual void DrawCurrentValue(Graphics g)
        {
            if (ValuePosition != SliderElementsPosition.None)
            {
                // Text comes from GetTrendValue with Decimal and Rounding, so ValueFormat applies
                // only to the scale labels.
                string currentValueText = GlobalFunctions.GetTrendValue(Value.ToString(), Decimal, Rounding,false);
                DrawText(g, ValueToPercent(Value), currentValueText, ValuePosition, ValueBackgroundColor);
            }
        }
        #endregion Drawing engine
        #region Helper Methods
        protected Vector FromPoint(decimal value)
        {
            // Returns the coordinate along the scale as X and the coordinate across it as Y,
            // whatever the orientation.
            return new Vector(ToPoint(PercentToValue(value))[Direction], ToPoint(PercentToValue(value)).GetSecondaryValue(Direction));
        }
        protected override Vector ToPoint(decimal value)
        {
            // Linear between StartPoint and EndPoint. Value Minimum lands on StartPoint and
            // Maximum on EndPoint.
            return StartPoint + (EndPoint - StartPoint) * ValueToPercent(value);
        }
        protected override decimal ToValue(Vector v)
        {
            // Only the coordinate along the scale counts. With Start 16 and End 184, x = 100 gives
            // 84 / 168 = 0.5. With ReverseScale the two ends swap and the formula still holds.
            // Start and End must differ, so the control must be wider than twice Indent.
            return PercentToValue((v[Direction] - StartPoint[Direction]) / (EndPoint[Direction] - StartPoint[Direction]));
        }

        #endregion Helper Methods
        #region Variable properies
        Color valueBackgroundColor = Color.Transparent;
        SliderElementsPosition valuePosition = SliderElementsPosition.BottomRight;
        int barWidth = 8;
        int scaleWidth = 20;
        int indent = 16;
        string[] labels = new string[0];
        SliderElementsPosition ticksPosition = SliderElementsPosition.Both;
        SliderElementsPosition labelsPosition = SliderElementsPosition.TopLeft;
        int scaleDivisions = 10;
        int scaleSubDivisions = 5;
        int ticksLength = 8;
        int scaleLabelDivisions = 4;
        Orientation orientation = Orientation.Horizontal;
        List<ColorSection> sectionColors = new List<ColorSection>();
        bool reverseScale = false;
        public Color ValueBackgroundColor
        {
            get { return valueBackgroundColor; }
            set
            {
                if (valueBackgroundColor != value)
                {
                    valueBackgroundColor = value;
                    InvalidateStatic();
                }
            }
        }
        public SliderElementsPosition ValuePosition
        {
            get { return valuePosition; }
            set
            {
                if (valuePosition != value)
                {
                    valuePosition = value;
                    InvalidateStatic();
                }
            }
        }
        public int BarWidth
        {
            get { return barWidth; }
            set
            {
                if (barWidth != value)
                {
                    barWidth = value;
                    InvalidateStatic();
                }
            }
        }
        protected int CenterLine
        {
            get
            {
                Vector p = new Vector(WorkRectangle.X, WorkRectangle.Y);
                Vector s = new Vector(WorkRectangle.Width, WorkRectangle.Height);
                // The default keeps the scale centred across the work rectangle.
                decimal pValue = s.GetSecondaryValue(Direction) / 2 + p.GetSecondaryValue(Direction);
                bool isLabelsBottomRight = (LabelsPosition == SliderElementsPosition.BottomRight &&
                    (ValuePosition == SliderElementsPosition.BottomRight ||
                    ValuePosition == SliderElementsPosition.None ||
                    ValuePosition == SliderElementsPosition.Internal));
                bool isLabelsTopLeft = (LabelsPosition == SliderElementsPosition.TopLeft &&
                    (ValuePosition == SliderElementsPosition.TopLeft ||
                    ValuePosition == SliderElementsPosition.None ||
                    ValuePosition == SliderElementsPosition.Internal));
                // When labels and value share one side, the scale moves to the opposite edge to
                // leave room for them. BarWidth 8 with top ticks of length 8 puts it 4 + 4 + 12 =
                // 20 px from that edge.
                if (isLabelsBottomRight)
                {
                    pValue = (decimal)(BarWidth / 2) + 4 +  p.GetSecondaryValue(Direction);
                    if (TicksPosition == SliderElementsPosition.TopLeft || TicksPosition == SliderElementsPosition.Both)
                        pValue +=(decimal)(TicksLength + 4);
                }
                else if (isLabelsTopLeft)
                {
                    // Mirror case: the scale is pushed toward the bottom or right edge, by the
                    // same margins as above.
                    pValue = s.GetSecondaryValue(Direction) - (decimal)(BarWidth / 2) - 4 + p.GetSecondaryValue(Direction);
                    if (TicksPosition == SliderElementsPosition.BottomRight || TicksPosition == SliderElementsPosition.Both)
                        pValue -= (decimal)(TicksLength + 4);

                }
                return Round(pValue);
            }
        }
        protected Vector StartPoint
        {
            get
            {
                Vector p = new Vector(WorkRectangle.X, WorkRectangle.Y);
                if (ReverseScale)
                    return new Vector(Direction, new Vector(Size)[Direction] - indent - p[Direction], CenterLine);
                else
                    return new Vector(Direction, indent + (decimal)p[Direction], CenterLine);
            }
        }
        protected Vector EndPoint
        {
            get
            {
                Vector p = new Vector(WorkRectangle.X, WorkRectangle.Y);
                if (ReverseScale)
                    return new Vector(Direction, indent + (decimal)p[Direction], CenterLine);
                else
                    return new Vector(Direction, new Vector(Size)[Direction] - indent - (decimal)p[Direction], CenterLine);
            }
        }
        public int ScaleWidth
        {
            get { return scaleWidth; }
            set
            {
                if (scaleWidth != value)
                {
                    scaleWidth = value;
                    InvalidateStatic();
                }
            }
        }
        public int Indent
        {
            get { return indent; }
            set
            {
                if (value != indent)
                {
                    indent = value;
                    InvalidateStatic();
                }
            }
        }
        public string[] Labels
        {
            get { return labels; }
            set
            {
                // Null becomes an empty array, so DrawScale falls back to numeric labels.
                if(value == null)
                    value = new string[0];

                labels = value;
                // Assigning the same array still redraws, so edits made to the array in place show
                // up after reassigning it.
                InvalidateStatic();
            }
        }
        public SliderElementsPosition TicksPosition
        {
            get { return ticksPosition; }
            set
            {
                // Internal has no meaning for ticks and is stored as Both. The same holds for
                // labels below.
                if (value == SliderElementsPosition.Internal)
                    value = SliderElementsPosition.Both;

                if (ticksPosition != value)
                {
                    ticksPosition = value;
                    InvalidateStatic();
                }
            }
        }
        public SliderElementsPosition LabelsPosition
        {
            get { return labelsPosition; }
            set
            {
                if (value == SliderElementsPosition.Internal)
                    value = SliderElementsPosition.Both;

                if (labelsPosition != value)
                {
                    labelsPosition = value;
                    InvalidateStatic();
                }
            }
        }
        public int ScaleDivisions
        {
            get { return scaleDivisions; }
            set
            {
                // Values of 0 or less are ignored, which keeps the division in DrawScale non-zero.
                if (scaleDivisions != value && value > 0)
                {
                    scaleDivisions = value;
                    InvalidateStatic();
                }
            }
        }
        public int ScaleSubDivisions
        {
            get { return scaleSubDivisions; }
            set
            {
                // Any value is accepted. Values below 2 just produce no minor ticks.
                if (value != scaleSubDivisions)
                {
                    scaleSubDivisions = value;
                    InvalidateStatic();
                }
            }
        }
        public int TicksLength
        {
            get { return ticksLength; }
            set
            {
                if (value != ticksLength)
                {
                    ticksLength = value;
                    InvalidateStatic();
                }
            }
        }
        public int ScaleLabelDivisions
        {
            get { return scaleLabelDivisions; }
            set
            {
                if (scaleLabelDivisions != value && value > 0)
                {
                    scaleLabelDivisions = value;
                    InvalidateStatic();
                }
            }
        }
        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (value != orientation)
                {
                    orientation = value;
                    InvalidateStatic();
                }
            }
        }
        protected Direction Direction
        {
            // Horizontal scales run along X and vertical ones along Y.
            get { if (Orientation == Orientation.Horizontal) return Direction.X; else return Direction.Y; }
        }
        public List<ColorSection> SectionsColors
        {
            get { return sectionColors; }
            set
            {
                if (value == null || value.Count == 0)
                {
                    // Null or empty becomes a single black section that covers the whole scale.
                    value = new List<ColorSection>(new ColorSection[]{new ColorSection(Color.Black, 100)});
                }

                sectionColors = value;
                InvalidateStatic();
            }
        }
        protected virtual Color GetColor(decimal curentValue)
        {
            // The first section whose limit reaches the value wins, so sections must be in
            // ascending order. With (Green, 60) and (Red, 100), 50 is green and 75 is red.
            foreach(ColorSection color in SectionsColors)
                if(color.MaximumPercent>=curentValue)
                {
                    return color.Color;
                }
            // Also reached with the initial empty list, so the scale draws black until
            // SectionsColors is assigned.
            return Color.Black;
        }
        public bool ReverseScale
        {
            get { return reverseScale; }
            set
            {
                if (value != reverseScale)
                {
                    reverseScale = value;
                    InvalidateStatic();
                }
            }
        }
        #endregion Variable properies
    }
    
    
}
