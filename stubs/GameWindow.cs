using System.Collections.Generic;
using System.Drawing;

// Stand-in for the emulator window that runs the game. There is no game here: the screen is a
// bitmap that a test or a try paints (blank at start), clicks are kept in Clicks, and Trophies is
// the counter the game would show.

// ReSharper disable once CheckNamespace
public sealed class GameWindow
{
    private static readonly GameWindow window = new GameWindow();

    /// <summary>
    ///     The game's screen; lock it while painting
    /// </summary>
    public Bitmap Screen { get; } = new Bitmap(860, 640);

    /// <summary>
    ///     The points clicked, in order; lock it while reading
    /// </summary>
    public List<Point> Clicks { get; } = new List<Point>();

    public int Trophies { get; set; }

    public Size ClientSize => Screen.Size;

    /// <summary>
    ///     Finds the game's window: here, the one window
    /// </summary>
    public static GameWindow Find() =>
        window;

    /// <summary>
    ///     A copy of what the window shows now
    /// </summary>
    public Bitmap Capture()
    {
        lock (Screen)
            return new Bitmap(Screen);
    }

    public void Click(Point point)
    {
        lock (Clicks)
            Clicks.Add(point);
    }
}
