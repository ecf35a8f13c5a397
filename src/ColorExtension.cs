using System.Drawing;

namespace Shared
{
    internal static class ColorExtension
    {
        /// <summary>
        ///     Blends each channel toward the other colour by the fraction
        /// </summary>
        public static Color Lerp(this Color color, Color other, double amount) =>
            Color.FromArgb(
                (int)(color.A + (other.A - color.A) * amount),
                (int)(color.R + (other.R - color.R) * amount),
                (int)(color.G + (other.G - color.G) * amount),
                (int)(color.B + (other.B - color.B) * amount));

        /// <summary>
        ///     Darkens the colour toward black by the fraction
        /// </summary>
        public static Color Darken(Color color, double amount) =>
            color.Lerp(Color.FromArgb(color.A, Color.Black), amount);
    }
}
