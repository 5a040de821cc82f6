using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Two-state toggle: a track, green when checked, and a knob in the top (or left) half while
    /// checked, in the other half while not; Reverse swaps the halves, as it does for a tap.
    /// Clicking and writing the tag come from SwitchBase.
    /// </summary>
    public class Toggle : SwitchBase
    {
        protected override void DrawDynamic(Graphics g)
        {
            base.DrawDynamic(g);
            Rectangle Track = WorkRectangle;
            g.FillRectangle(GlobalFunctions.GetBrush(Checked ? Color.LimeGreen : Color.DarkGray), Track);
            Rectangle Knob = Track;
            bool FirstHalf = Checked ^ Reverse;
            if (Orientation == Orientation.Vertical)
            {
                Knob.Height /= 2;
                if (!FirstHalf) Knob.Y = Track.Bottom - Knob.Height;
            }
            else
            {
                Knob.Width /= 2;
                if (!FirstHalf) Knob.X = Track.Right - Knob.Width;
            }
            Knob.Inflate(-2, -2);
            g.FillRectangle(GlobalFunctions.GetBrush(Color.WhiteSmoke), Knob);
            g.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), Knob);
        }

        /// <summary>
        /// As Switch: a value (a boxed double) with the bound bit set checks the toggle.
        /// </summary>
        public override void UpdateBinding(object value)
        {
            fValue = _TagBinding.GetBitValue((double)value);
        }
    }
}
