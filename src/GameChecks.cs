using System;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;

namespace CoC_Bot.Internals
{
    internal static class GameChecks
    {
        #region public methods

        /// <summary>
        ///     Warns when the game shows more trophies than the global config allows
        /// </summary>
        internal static void CheckTrophies()
        {
            var trophies = GameWindow.Find().Trophies;
            var maxTrophies = ConfigStore.GetGlobalConfig().MaxTrophies;
            if (trophies > maxTrophies)
                Logger.Warning("Trophies at " + trophies + ", above the maximum of " + maxTrophies + ".");
        }

        /// <summary>
        ///     Saves a screenshot of the game window with the message, then starts the recovery
        ///     routine: one click on the window's close corner.
        /// </summary>
        internal static void StartFiberWithScreenshot(string message)
        {
            var directory = Path.Combine(ApplicationStartup.ExecutableDirectory, "Screenshots");
            Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") + ".png");
            using (var capture = GameWindow.Find().Capture())
                capture.Save(path, ImageFormat.Png);
            Logger.Info("Screenshot " + path + ": " + message);

            var fiber = new Task(() =>
            {
                Input.Click(Core.GetPointAtScreen(0.95, 0.05));
                Core.InstanceFiberOverride = null;
            });
            // Set before it starts, so the routine's own clearing always comes last.
            Core.InstanceFiberOverride = fiber;
            fiber.Start();
        }

        #endregion
    }
}
