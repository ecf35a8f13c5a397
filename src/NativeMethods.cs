/*
 * Declares user32 window functions called through platform invoke, for visibility, rectangles,
 * update regions, window lookup, class names and device contexts.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Shared
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle rect);

        [DllImport("user32.dll")]
        internal static extern bool GetClientRect(IntPtr hWnd, ref Rectangle rect);

        /// <summary>
        /// Adds the rectangle to the window's update region; erase asks for its background to be
        /// erased on repaint.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool InvalidateRect(IntPtr hWnd, ref Rectangle rect, bool erase);

        /// <summary>
        /// Removes the rectangle from the update region.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool ValidateRect(IntPtr hWnd, ref Rectangle rect);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindow(IntPtr hWnd, int command);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd, char[] className, int maxCount);

        /// <summary>
        /// Each device context it returns must be released with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
    }
}
