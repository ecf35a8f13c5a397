using System.Drawing;

namespace CoC_Bot.Internals
{
    internal static class Input
    {
        /// <summary>
        ///     Clicks the game window at that point
        /// </summary>
        internal static void Click(Point point)
        {
            GameWindow.Find().Click(point);
        }
    }
}
