using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CoC_Bot
{
    internal static class Core
    {
        #region public fields/properties/events

        /// <summary>
        ///     The control that runs work on the UI thread
        /// </summary>
        internal static Control Invoke;

        internal static BotManager Manager;

        internal static bool IsAttached;

        internal static bool IsAuthenticated;

        internal static bool IsPaused;

        /// <summary>
        ///     Set once the bot was stopped for a restart, so that it starts again in a village
        /// </summary>
        internal static bool AutostartWhenIngame;

        /// <summary>
        ///     A routine that runs instead of the bot, such as the recovery after a stuck state
        /// </summary>
        internal static Task InstanceFiberOverride;

        #endregion

        #region public methods

        /// <summary>
        ///     Attaches to the game window, polls the game state while the form is shown, and runs
        ///     the form.
        /// </summary>
        internal static void Initialize(BotForm form)
        {
            Invoke = form;
            Manager = new BotManager();
            IsAttached = GameWindow.Find() != null;
            if (IsAttached)
                Logger.Info("Attached to the game window.");
            IsAuthenticated = SignInService.IsSignedIn();

            var watcher = new GameStateWatcher();
            var timer = new System.Threading.Timer(state => watcher.CheckGameState());
            form.Shown += (sender, e) => timer.Change(0, 500);
            form.FormClosed += (sender, e) =>
            {
                // No poll may still be running once the form is gone.
                using (var stopped = new ManualResetEvent(false))
                {
                    timer.Dispose(stopped);
                    stopped.WaitOne();
                }
            };
            Application.Run(form);
        }

        /// <summary>
        ///     The point at those fractions of the game window's client size
        /// </summary>
        internal static Point GetPointAtScreen(double x, double y)
        {
            var size = GameWindow.Find().ClientSize;
            return new Point((int)(size.Width * x), (int)(size.Height * y));
        }

        #endregion
    }
}
