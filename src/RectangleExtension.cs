using System.Drawing;

namespace Shared
{
    internal static class RectangleExtension
    {
        /// <summary>
        ///     The point in the middle of the rectangle
        /// </summary>
        public static Point GetCenter(this Rectangle rectangle) =>
            new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
    }
}
