/*
 * Holds pi/180 as a decimal, for converting degrees to radians.
 */
namespace ControlsLib
{
    public class Math2
    {
        public static readonly decimal Degrees = 0.0174532925199433m;
    }
}
