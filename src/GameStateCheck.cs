using System.Drawing;

namespace CoC_Bot.Internals
{
    /// <summary>
    ///     Recognises the game's screen from a capture of the game window.
    /// </summary>
    internal static class GameStateCheck
    {
        #region private fields/properties/events

        /// <summary>
        ///     One marker per state: a point as fractions of the window and the colour the game
        ///     shows there on that screen. The first that matches wins.
        /// </summary>
        internal static readonly (GameState State, PointF Point, Color Color)[] StateMarkers =
        {
            (GameState.Ingame, new PointF(0.50f, 0.04f), Color.FromArgb(255, 214, 80)),
            (GameState.Attack, new PointF(0.06f, 0.92f), Color.FromArgb(208, 40, 32)),
            (GameState.ReturnHome, new PointF(0.50f, 0.88f), Color.FromArgb(120, 200, 60)),
            (GameState.SearchScreen, new PointF(0.90f, 0.80f), Color.FromArgb(240, 160, 40)),
            (GameState.LoadingAttack, new PointF(0.50f, 0.50f), Color.FromArgb(70, 110, 180)),
            (GameState.AttackLoaded, new PointF(0.94f, 0.10f), Color.FromArgb(250, 250, 250)),
            (GameState.AttackWaiting, new PointF(0.50f, 0.15f), Color.FromArgb(150, 90, 200))
        };

        /// <summary>
        ///     The chat's close button, as fractions of the window, and the colour of its centre
        /// </summary>
        internal static readonly RectangleF ChatCloseButton = new RectangleF(0.40f, 0.42f, 0.04f, 0.06f);

        internal static readonly Color ChatCloseColor = Color.FromArgb(230, 60, 40);

        #endregion

        #region public fields/properties/events

        internal static GameState LastKnownGameState;

        #endregion

        #region public methods

        /// <summary>
        ///     The state whose marker the game window shows, else UnknownHome
        /// </summary>
        internal static GameState QueryGameState()
        {
            var state = GameState.UnknownHome;
            using (var capture = GameWindow.Find().Capture())
            {
                foreach (var marker in StateMarkers)
                {
                    if (!Shows(capture, marker.Point, marker.Color)) continue;
                    state = marker.State;
                    break;
                }
            }
            LastKnownGameState = state;
            return state;
        }

        /// <summary>
        ///     The chat's close button on the game window, or an empty rectangle when the chat is
        ///     closed
        /// </summary>
        internal static Rectangle QueryChatCloseButton()
        {
            using (var capture = GameWindow.Find().Capture())
            {
                var centre = new PointF(ChatCloseButton.X + ChatCloseButton.Width / 2, ChatCloseButton.Y + ChatCloseButton.Height / 2);
                if (!Shows(capture, centre, ChatCloseColor))
                    return default(Rectangle);
                return Rectangle.Round(new RectangleF(ChatCloseButton.X * capture.Width, ChatCloseButton.Y * capture.Height,
                    ChatCloseButton.Width * capture.Width, ChatCloseButton.Height * capture.Height));
            }
        }

        #endregion

        #region Methods

        private static bool Shows(Bitmap capture, PointF point, Color color) =>
            capture.GetPixel((int)(point.X * capture.Width), (int)(point.Y * capture.Height)).ToArgb() == color.ToArgb();

        #endregion
    }
}
