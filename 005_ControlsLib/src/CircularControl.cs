/*
 * Abstract round gauge. Its static layer is a scale of major and minor ticks plus labels, and its
 * dynamic layer is a pointer. Geometry comes from the inherited PercentToValue, ToPoint,
 * CenterPoint and TotalAngle. Each tick and label is colored by GetColor from its position in
 * percent (0–100), checked against SectionsColors. Setters that change the scale call
 * InvalidateStatic, and setters that change the pointer call UpdateControl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ControlsLib
{
    public abstract class CircularControl : CircularControlBase
    {
        /// <summary>
        /// The pens and brushes are reassigned from GlobalFunctions on every draw call.
        /// </summary>
        private Pen m_TickPen1;
        private Pen m_TickPen2;
        private SolidBrush PtrBrush;
        private Pen PtrPen;
        private SolidBrush m_FontBr = null;

        /// <summary>
        /// Custom label texts. When any entry is non-empty, they replace the computed numeric
        /// labels.
        /// </summary>
        private string[] labels = new string[0];
        private Color pointerColor = Color.Red;
        private PointerType pointerType = PointerType.Triangle;
        /// <summary>
        /// For the circle pointer this is the radius. For the triangle it is how far each base
        /// corner sits from the pointer axis.
        /// </summary>
        private decimal pointerSize = 7;
        private int internalPointerRadius = 25;
        private int externalPointerRadius = 45;
        /// <summary>
        /// Number of major intervals; ticksCount + 1 major ticks are drawn.
        /// </summary>
        private int ticksCount = 10;
        private int ticksSubDivisionsCount = 5;
        private int ticksLength = 8;
        private bool ticksVisible = true;
        private bool labelVisible = true;
        private int labelsCount = 5;
        private int labelsRadius = 72;
        private List<ColorSection> sectionsColors = new List<ColorSection>();
        private int radiusTicks = 50;

        /// <summary>
        /// Draws the scale (ticks, labels, max/min indicators
        /// </summary>
        /// <param name="g"></param>
        protected void DrawScale(Graphics g)
        {

            if (ticksVisible)
            {
                // With ticksCount 10, eleven major ticks are drawn at 0, 0.1, …, 1 of the scale.
                for (int i = 0; i <= ticksCount; i++)
                {
                    decimal currentPercent = (decimal)i / (decimal)ticksCount; //0=first tick; 1=last
                    decimal currentValue = PercentToValue(currentPercent); //current value
                    Vector p1 = ToPoint(currentValue, TicksRadius);
                    Vector p2 = ToPoint(currentValue, TicksRadius + ticksLength); //end point for the currentTick

                    // GetColor works in percent, so the fraction is multiplied by 100.
                    m_TickPen1 = GlobalFunctions.GetPen(GetColor(currentPercent * 100), 1f);
                    if (m_TickPen1.Color != Color.Transparent)
                        g.DrawLine(m_TickPen1, Round(p1.X), Round(p1.Y), Round(p2.X), Round(p2.Y));

                    // Minor ticks are drawn only between two major ticks. With 5 subdivisions, 4
                    // minor ticks fall in each interval.
                    if (i != ticksCount) //if not the last tick
                    {
                        for (int j = 1; j < ticksSubDivisionsCount; j++) //minor ticks
                        {
                            // Worked example with i = 2, j = 3, 5 subdivisions and 10 ticks: 0.2 +
                            // (3/5)/10 = 0.26.
                            decimal currentPercent2 = currentPercent + ((decimal)j / (decimal)ticksSubDivisionsCount) / ticksCount; //position of the minor tick
                            decimal currentValue2 = PercentToValue(currentPercent2);
                            Vector p12 = ToPoint(currentValue2, TicksRadius);
                            // ticksLength / 2 is integer division, so 8 gives 4 and 7 gives 3.
                            Vector p22 = ToPoint(currentValue2, ticksLength / 2 + TicksRadius); //end point for the current minor tick (half the size of a major one)

                            m_TickPen2 = GlobalFunctions.GetPen(GetColor(currentPercent2 * 100), 1f);
                            if (m_TickPen2.Color != Color.Transparent)
                                g.DrawLine(m_TickPen2, Round(p12.X), Round(p12.Y), Round(p22.X), Round(p22.Y));
                        }
                    }
                }
            }

            if (labelVisible)
            {
                // Custom labels are used if at least one entry is neither empty nor null.
                bool b_print_ext = false;
                if ((labels != null))
                {
                    for (int i=0;i<labels.Length;i++)
                        if( (labels[i] != String.Empty) && (labels[i] != null) )
                        {
                            b_print_ext = true; break;
                        }
                }

                // With custom labels, each label gets a position: 3 labels give count 2 and
                // positions 0, 0.5 and 1. Without them, labelsCount + 1 numeric labels are drawn.
                int count = b_print_ext == true ? labels.Length - 1 : labelsCount;

                string strTemp = "";
                for (int i = 0; i <= count; i++)
                {
                    // A single position (count 0) is placed at mid-scale.
                    decimal currentPercent = count == 0 ? (decimal)0.5 : (decimal)i / (decimal)count;
                    decimal currentValue = PercentToValue(currentPercent);
                    string strLabel = FormatValue(currentValue);
                    if (b_print_ext)
                        strLabel = labels[i];

                    // The measured size centres the text on the point at labelsRadius.
                    Vector vcsize = new Vector(g.MeasureString(strLabel, this.Font).ToSize());
                    Vector p1 = ToPoint(currentValue, labelsRadius);

                    // On a full 360 circle, the first and last positions coincide. The first label
                    // is held back and appended to the last one in parentheses, so "0" and "100"
                    // print once as "100(0)".
                    if (TotalAngle == 360)
                    {
                        if (i == 0)
                        {
                            strTemp = strLabel;
                            strLabel = "";
                        }

                        if (i == count)
                            strLabel = strLabel + "(" + strTemp + ")";
                    }

                    m_FontBr = GlobalFunctions.GetBrush(GetColor(currentPercent * 100));
                    if (m_FontBr.Color != Color.Transparent)
                        g.DrawString(strLabel, this.Font, m_FontBr, (float)(p1.X - vcsize.Width / 2), (float)(p1.Y - vcsize.Height / 2));
                }
            }
        }

        /// <summary>
        /// Draws the pointer
        /// </summary>
        /// <param name="g"></param>
        protected void DrawPointer(Graphics g)
        {
            // A pointer type not listed here draws nothing.
            switch (pointerType)
            {
                case PointerType.Circle:
                    DrawCirclePointer(g);
                    break;
                case PointerType.Line:
                    DrawLinePointer(g);
                    break;
                case PointerType.Triangle:
                    DrawTrianglePointer(g);
                    break;
            }
        }

        /// <summary>
        /// Draw a circle pointer
        /// </summary>
        /// <param name="g"></param>
        private void DrawCirclePointer(Graphics g)
        {
            // Top-left corner of the circle's bounding square: the point at externalPointerRadius
            // shifted by pointerSize on both axes. The square's side is 2 * pointerSize.
            Vector location = ToPoint(Value, externalPointerRadius) - new Vector(pointerSize, pointerSize);

            PtrBrush = GlobalFunctions.GetBrush(pointerColor);
            if (pointerColor != Color.Transparent)
                g.FillEllipse(PtrBrush, Round(location.X), Round(location.Y), Round(2 * pointerSize), Round(2 * pointerSize));
        }

        /// <summary>
        /// Draw a line pointer
        /// </summary>
        /// <param name="g"></param>
        private void DrawLinePointer(Graphics g)
        {
            Vector p1 = ToPoint(Value, internalPointerRadius);
            Vector p2 = ToPoint(Value, externalPointerRadius);

            PtrPen = GlobalFunctions.GetPen(pointerColor, 1);
            if (pointerColor != Color.Transparent)
                g.DrawLine(PtrPen, Round(p1.X), Round(p1.Y), Round(p2.X), Round(p2.Y));
        }

        /// <summary>
        /// Draw a triangle pointer
        /// </summary>
        /// <param name="g"></param>
        private void DrawTrianglePointer(Graphics g)
        {
            Vector p1 = ToPoint(Value, externalPointerRadius);
            // CenterPoint is subtracted so these vectors are relative to the centre and can be
            // rotated. It is added back when the corners are built.
            Vector p2 = ToPoint(Value, internalPointerRadius) - CenterPoint;
            Vector pLeft = ToPoint(Value, pointerSize) - CenterPoint;
            Vector pRight = pLeft;

            decimal rotCorrection = 1.5707963267948970m; //finding a better look
            // Turning the same offset by rotCorrection in opposite directions gives the two base
            // corners, one on each side of the pointer axis. The tip is p1.
            pLeft.Rotation += rotCorrection;
            pRight.Rotation += -rotCorrection;

            PtrBrush = GlobalFunctions.GetBrush(pointerColor);
            if (pointerColor != Color.Transparent)
                g.FillPolygon(PtrBrush, 
                    new Point[3] { p1.Truncate(), (p2 + pLeft + CenterPoint).Truncate(), (p2 + pRight + CenterPoint).Truncate() });
        }

        protected override void DrawStatic(Graphics g)
        {
            DrawScale(g);
        }

        protected override void DrawDynamic(Graphics g)
        {
            DrawPointer(g);
        }

        /// <summary>
        /// Returns the color of the first section whose MaximumPercent is at least the value, so
        /// list order decides. With sections (Green, 60) and (Red, 100), 45 gives Green and 80
        /// gives Red. A value above every section gives Black.
        /// </summary>
        protected Color GetColor(decimal curentValue)
        {
            foreach (ColorSection item in SectionsColors)
                if (item.MaximumPercent >= curentValue)
                    return item.Color;

            return Color.Black;
        }

        public string[] Labels
        {
            set
            {
                // Null is stored as an empty array, so the label checks never see null.
                if (value == null) value = new string[0];

                labels = value;
                InvalidateStatic();
            }
            get
            {
                return labels;
            }
        }

        public Color PointerColor
        {
            set
            {
                if (value != pointerColor)
                {
                    pointerColor = value;
                    UpdateControl();
                }
            }
            get
            {
                return pointerColor;
            }
        }

        public PointerType PointerType
        {
            set
            {
                if (pointerType != value)
                {
                    pointerType = value;
                    UpdateControl();
                }
            }
            get
            {
                return pointerType;
            }
        }

        public decimal PointerSize
        {
            set
            {
                if (value != pointerSize)
                {
                    pointerSize = value;
                    UpdateControl();
                }
            }
            get
            {
                return pointerSize;
            }
        }

        public int InternalPointerRadius
        {
            set
            {
                if (internalPointerRadius != value)
                {
                    internalPointerRadius = value;
                    UpdateControl();
                }
            }
            get
            {
                return internalPointerRadius;
            }
        }

        public int ExternalPointerRadius
        {
            set
            {
                if (externalPointerRadius != value)
                {
                    externalPointerRadius = value;
                    UpdateControl();
                }
            }
            get
            {
                return externalPointerRadius;
            }
        }

        public int TicksCount
        {
            set
            {
                // Zero and negative values are ignored, because ticksCount is a divisor in
                // DrawScale.
                if (ticksCount != value && value > 0)
                {
                    ticksCount = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return ticksCount;
            }
        }

        public int TicksSubDivisionsCount
        {
            set
            {
                // A value of 0 or 1 draws no minor ticks, because the inner loop starts at j = 1.
                if (value != ticksSubDivisionsCount)
                {
                    ticksSubDivisionsCount = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return ticksSubDivisionsCount;
            }
        }

        public int TicksLength
        {
            set
            {
                if (value != ticksLength)
                {
                    ticksLength = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return ticksLength;
            }
        }

        public bool TicksVisible
        {
            set
            {
                if (value != ticksVisible)
                {
                    ticksVisible = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return ticksVisible;
            }
        }

        public bool LabelsVisible
        {
            set
            {
                if (value != labelVisible)
                {
                    labelVisible = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return labelVisible;
            }
        }

        public int LabelsCount
        {
            set
            {
                // This counts intervals, so 5 draws six numeric labels. Custom labels ignore it.
                if (value != labelsCount)
                {
                    labelsCount = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return labelsCount;
            }
        }

        public int LabelsRadius
        {
            set
            {
                if (labelsRadius != value)
                {
                    labelsRadius = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return labelsRadius;
            }
        }

        /// <summary>
        /// Gets or sets SectionsColors
        /// </summary>
        public List<ColorSection> SectionsColors
        {
            set
            {
                // Null or empty becomes a single black section covering up to 100 percent, so
                // GetColor always finds a section up to 100.
                if (value == null || value.Count == 0)
                    value = new List<ColorSection>(new ColorSection[]{ new ColorSection(Color.Black, 100)});

                sectionsColors = value;
                InvalidateStatic();
            }
            get
            {
                return sectionsColors;
            }
        }

        /// <summary>
        /// Gets or sets TicksRadius
        /// </summary>
        public int TicksRadius
        {
            set
            {
                if (value != radiusTicks)
                {
                    radiusTicks = value;
                    InvalidateStatic();
                }
            }
            get
            {
                return radiusTicks;
            }
        }

    }
}
