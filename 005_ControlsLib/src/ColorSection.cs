using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ControlsLib
{
    /// <summary>
    /// Pairs a colour with an upper percentage bound. It defaults to black and 100. The setters
    /// only assign and raise no change event.
    /// </summary>
    public class ColorSection
    {
        private Color color = Color.Black;
        private decimal maximumPercent = 100;

        public ColorSection()
        {
        }

        public ColorSection(Color color, decimal maximumPercent)
        {
            this.color = color;
            this.maximumPercent = maximumPercent;
        }

        public override string ToString()
        {
            return color.ToString() + " - " + maximumPercent.ToString() + "%";
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                if (color != value)
                {
                    color = value;
                }
            }
        }

        public decimal MaximumPercent
        {
            get
            {
                return maximumPercent;
            }
            set
            {
                if (maximumPercent != value)
                {
                    maximumPercent = value;
                }
            }
        }
    }
}
