/*
 * Runs the whole bot on its own thread and drives it through the game window's bitmap: a test
 * paints one state's marker pixels, waits or sleeps while the watcher polls, then checks the state
 * label, whether the manager runs, the recorded clicks, saved screenshots and shown message boxes.
 * Core's flags, the global config and the one game window are static and shared between tests, so
 * RunningBot resets the ones these tests depend on before the form starts. Polls use WaitFor, and
 * fixed sleeps are used where the check is that nothing happens.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CoC_Bot;
using CoC_Bot.Internals;
using CoC_Bot.Modules;
using Shared;
using Xunit;
using static TestHelpers;

/// <summary>
/// The watcher as the program runs it: Core attaches, shows the main window and polls from its
/// timer, while the test paints the game window and reads what the bot did.
/// </summary>
public class GameStateWatcherTests
{
    /// <summary>
    /// Starts the bot's form on a thread of its own and returns only once the form is shown,
    /// failing after 20 seconds.
    /// </summary>
    private sealed class RunningBot : IDisposable
    {
        private readonly Thread thread;

        public RunningBot(int wrongStateTimeoutSeconds)
        {
            // Resets what earlier tests may have changed: the stuck-state timeout, autostart, the
            // script-stop flag and the recorded clicks.
            ConfigStore.GetGlobalConfig().WrongStateTimeoutSeconds = wrongStateTimeoutSeconds;
            Core.AutostartWhenIngame = false;
            StateHandlers.BotStoppedByScript = false;
            lock (GameWindow.Find().Clicks)
                GameWindow.Find().Clicks.Clear();
            var shown = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                var form = new BotForm();
                form.Shown += (sender, e) => shown.Set();
                Core.Initialize(form);
            });
            // WinForms needs a single-threaded apartment for the form thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(shown.Wait(TimeSpan.FromSeconds(20)));
        }

        public void Dispose()
        {
            // Close has to run on the form's own thread, hence Invoke; Join then waits for that
            // thread to end.
            BotForm.Instance.Invoke(new Action(BotForm.Instance.Close));
            thread.Join();
        }
    }

    /// <summary>
    /// Clears the screen to black and sets each marker of one state at its fractional point scaled
    /// to the bitmap; e.g. a marker at (0.5, 0.25) on the 860 by 640 bitmap lands on (430, 160).
    /// With chatOpen, the chat-close colour goes at the centre of the chat button.
    /// </summary>
    private static void Screen(GameState state, bool chatOpen = false)
    {
        var screen = GameWindow.Find().Screen;
        lock (screen)
        {
            using (var graphics = Graphics.FromImage(screen))
                graphics.Clear(Color.Black);
            foreach (var marker in GameStateCheck.StateMarkers.Where(m => m.State == state))
                screen.SetPixel((int)(marker.Point.X * screen.Width), (int)(marker.Point.Y * screen.Height), marker.Color);
            if (chatOpen)
                screen.SetPixel(ChatButton().GetCenter().X, ChatButton().GetCenter().Y, GameStateCheck.ChatCloseColor);
        }
    }

    /// <summary>
    /// Scales the fractional chat-close rectangle to the window's client size and rounds it to
    /// whole pixels.
    /// </summary>
    private static Rectangle ChatButton()
    {
        var button = GameStateCheck.ChatCloseButton;
        var size = GameWindow.Find().ClientSize;
        return Rectangle.Round(new RectangleF(button.X * size.Width, button.Y * size.Height, button.Width * size.Width, button.Height * size.Height));
    }

    private static FlatButton2 StartStopButton()
    {
        return BotForm.Instance.Controls.OfType<FlatButton2>().Single();
    }

    private static string ButtonText()
    {
        // The button's text is read on the form's thread through Invoke.
        return (string)BotForm.Instance.Invoke(new Func<string>(() => StartStopButton().Text));
    }

    private static Point[] Clicks()
    {
        // Copies under the lock, as the bot adds clicks from its own thread.
        lock (GameWindow.Find().Clicks)
            return GameWindow.Find().Clicks.ToArray();
    }

    [Fact]
    public void TheLabelShowsTheStateTheGameWindowShows()
    {
        using (new RunningBot(180))
        {
            foreach (GameState state in Enum.GetValues(typeof(GameState)))
            {
                Screen(state);
                // Each state's markers must make the label read Last game query: followed by that
                // state's name.
                WaitFor(() => (string)BotForm.Instance.Invoke(new Func<string>(() => BotForm.Instance.m_QueryState.Text)) == "Last game query: " + state);
            }
        }
    }

    [Fact]
    public void AStuckStateStopsTheBotRecoversAndAVillageStartsItAgain()
    {
        using (new RunningBot(1))
        {
            // Marks the fallback capture hint as already shown, so it is not shown during this
            // test.
            ConfigStore.GetGlobalConfig().FallbackCaptureHintDisplayed = true;
            var screenshots = Path.Combine(ApplicationStartup.ExecutableDirectory, "Screenshots");
            // Counts the screenshots already there, so exactly one new file can be expected.
            var before = Directory.Exists(screenshots) ? Directory.GetFiles(screenshots, "*.png").Length : 0;
            Screen(GameState.UnknownHome);
            Core.IsAuthenticated = true;
            BotForm.Instance.Invoke(new Action(() => StartStopButton().PerformClick()));

            // With a 1-second timeout, UnknownHome left on screen stops the bot, sets it to
            // autostart in game, flags the stop as the script's, saves one screenshot, resets the
            // button to Start and clicks near the top-right corner at (0.95, 0.05).
            WaitFor(() => !Core.Manager.IsRunning);
            Assert.True(Core.AutostartWhenIngame);
            Assert.True(StateHandlers.BotStoppedByScript);
            WaitFor(() => Directory.Exists(screenshots) && Directory.GetFiles(screenshots, "*.png").Length == before + 1);
            WaitFor(() => ButtonText() == "Start");
            var closeCorner = Core.GetPointAtScreen(0.95, 0.05);
            // Also waits for the fiber override to clear, so the recovery has finished before the
            // village is painted.
            WaitFor(() => Clicks().Contains(closeCorner) && Core.InstanceFiberOverride == null);

            // A village screen then starts the bot again and clears the autostart flag.
            Screen(GameState.Ingame);
            WaitFor(() => Core.Manager.IsRunning);
            Assert.False(Core.AutostartWhenIngame);
            WaitFor(() => ButtonText() == "Stop");
        }
    }

    [Fact]
    public void AVillageOrTheSearchScreenKeepsTheCountdownFromFinishing()
    {
        using (new RunningBot(1))
        {
            Core.IsAuthenticated = true;
            Screen(GameState.Ingame);
            Core.Manager.Start();
            // Sleeps past the 1-second timeout on Ingame and then on SearchScreen; the bot must
            // still be running after each.
            Thread.Sleep(2500);
            Assert.True(Core.Manager.IsRunning);
            Screen(GameState.SearchScreen);
            Thread.Sleep(2500);
            Assert.True(Core.Manager.IsRunning);
        }
    }

    [Fact]
    public void TheOpenChatIsClosedOnlyWhenSignedInAndNoChatOrDonationRuns()
    {
        using (new RunningBot(180))
        {
            Screen(GameState.Ingame, chatOpen: true);
            Core.Manager.Start();
            // Not signed in, the open chat is left alone.
            Thread.Sleep(4000);
            Assert.Empty(Clicks());

            Core.IsAuthenticated = true;
            // Signed in, the chat is still not closed while a chat or donation module is
            // executing.
            Core.Manager.ExecutingModule = new ChatModule();
            Thread.Sleep(4000);
            Core.Manager.ExecutingModule = new ClanDonationModule();
            Thread.Sleep(4000);
            Assert.Empty(Clicks());

            // With no module executing, every click must land on the centre of the chat button.
            Core.Manager.ExecutingModule = null;
            WaitFor(() => Clicks().Length > 0);
            Assert.All(Clicks(), click => Assert.Equal(ChatButton().GetCenter(), click));
        }
    }

    [Fact]
    public void TheReturnHomeScreenIsLeft()
    {
        using (new RunningBot(180))
        {
            Screen(GameState.ReturnHome);
            Core.IsAuthenticated = true;
            Core.Manager.Start();
            // The bot must click near the bottom-left corner, at (0.05, 0.98), to leave the
            // return-home screen.
            WaitFor(() => Clicks().Contains(Core.GetPointAtScreen(0.05, 0.98)));
        }
    }

    [Fact]
    public void UnsignedPollsCountNothingAndTheFallbackHintShowsOnce()
    {
        using (new RunningBot(2))
        {
            var config = ConfigStore.GetGlobalConfig();
            config.FallbackCaptureHintDisplayed = false;
            var boxesClosed = 0;
            // A timer on the form's thread closes every other open form every 200 ms and counts
            // each, so any message box the bot shows is dismissed and counted.
            BotForm.Instance.Invoke(new Action(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != BotForm.Instance).ToList())
                    {
                        box.Close();
                        Interlocked.Increment(ref boxesClosed);
                    }
                };
                timer.Start();
            }));

            // Not signed in: the return-home screen and the chat go untouched, and past the
            // timeout the bot still runs.
            Screen(GameState.ReturnHome, chatOpen: true);
            Core.Manager.Start();
            Thread.Sleep(4000);
            Assert.True(Core.Manager.IsRunning);
            Assert.Empty(Clicks());

            // Nothing but UnknownHome was counted, so the hint shows when the countdown runs out.
            Screen(GameState.UnknownHome);
            Core.IsAuthenticated = true;
            // Once signed in, UnknownHome runs out the 2-second countdown, stops the bot and shows
            // the hint's box once.
            WaitFor(() => !Core.Manager.IsRunning);
            Assert.True(config.FallbackCaptureHintDisplayed);
            Assert.Equal(1, boxesClosed);

            // A second stop after the recovery finds the hint already displayed and shows no
            // further box.
            WaitFor(() => Core.InstanceFiberOverride == null);
            Core.Manager.Start();
            WaitFor(() => !Core.Manager.IsRunning);
            Assert.Equal(1, boxesClosed);
        }
    }

    [Fact]
    public void CheckTrophiesWarnsOnlyAboveTheMaximum()
    {
        // The warning must appear at 3001 trophies but not at exactly the maximum of 3000.
        ConfigStore.GetGlobalConfig().MaxTrophies = 3000;
        GameWindow.Find().Trophies = 3000;
        Assert.DoesNotContain("WARNING", CaptureLog(GameChecks.CheckTrophies));
        GameWindow.Find().Trophies = 3001;
        Assert.Contains("WARNING", CaptureLog(GameChecks.CheckTrophies));
    }
}
