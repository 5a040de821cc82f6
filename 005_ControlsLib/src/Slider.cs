using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// Linear slider: a level bar with a thumb at the value. Dragging it sets the value and
    /// writes the tag (ValuePresenter).
    /// </summary>
    public class Slider : Level
    {
        protected override void DrawDynamic(Graphics g)
        {
            base.DrawDynamic(g);
            // The thumb: 10 px along the scale, ScaleWidth across it, centred on the value.
            Vector Pos = ToPoint(Value);
            Vector ThumbStart = new Vector(Direction, Pos[Direction] - 5, CenterLine - ScaleWidth / (decimal)2);
            Rectangle Thumb = new VectorRectangle(ThumbStart, new Vector(Direction, 10, ScaleWidth)).PositiveRectangle().Round();
            g.FillRectangle(GlobalFunctions.GetBrush(Color.Silver), Thumb);
            g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), Thumb);
        }
    }
}
