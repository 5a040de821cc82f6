using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// Linear level gauge: a bar along the scale, filled in ForeColor from the start of the
    /// scale to the value of its tag. Scale, labels and input come from LinearControl.
    /// </summary>
    public class Level : LinearControl
    {
        protected override void DrawStatic(Graphics g)
        {
            FillBar(g, Color.Gainsboro, EndPoint);
            base.DrawStatic(g);
        }

        protected override void DrawDynamic(Graphics g)
        {
            FillBar(g, ForeColor, ToPoint(Value));
            base.DrawDynamic(g);
        }

        /// <summary>
        /// Fills the bar, BarWidth wide on CenterLine, from StartPoint to End.
        /// </summary>
        protected void FillBar(Graphics g, Color Clr, Vector End)
        {
            Vector BarStart = new Vector(Direction, StartPoint[Direction], CenterLine - BarWidth / (decimal)2);
            Vector BarVector = new Vector(Direction, End[Direction] - StartPoint[Direction], BarWidth);
            if (Clr != Color.Transparent)
                g.FillRectangle(GlobalFunctions.GetBrush(Clr), new VectorRectangle(BarStart, BarVector).PositiveRectangle().Round());
        }

        /// <summary>
        /// As Thermometer: the tag value (a boxed double) is shown unless the user is changing
        /// the value; DEC_ERROR_DATA and above show as that error value.
        /// </summary>
        public override void UpdateBinding(object value)
        {
            IsError = ((double)value >= (double)DataStore.GlobalFunctions.DEC_ERROR_DATA);
            if (CanUpdate || IsIndicatorOnly || IsError)
                Value = IsError ? DataStore.GlobalFunctions.DEC_ERROR_DATA : (decimal)(double)value;
            else
                CheckStartWait(IsEqual(Value, (decimal)(double)value, Decimal));
            base.UpdateBinding(value);
        }
    }
}
