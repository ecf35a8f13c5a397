/*
 * Classifies the game screen on each call and reacts to the result. CheckGameState runs on the
 * main form's thread and shows each query result on the form. At most once per chat-delay interval
 * it also checks trophies, closes an open chat panel, counts states and manages a stuck-state
 * timer. The per-state counts in _mQueries feed HandleFallbackHint's one-time warning.
 * wrongStateCountdown is restarted while the screen looks expected, the bot is paused or not
 * running. If it finishes, the bot is stopped, marked to autostart once back in game, and a fiber
 * is started with a screenshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoC_Bot;
using CoC_Bot.Internals;
using CoC_Bot.Modules;
using Shared;

internal sealed class GameStateWatcher
{
    /// <summary>
    /// Throttles ClickCloseChat on its own, on top of the _mChatDelay gate in CheckGameState.
    /// </summary>
    private readonly AutoResetDelay _mCheckStateDelay = new AutoResetDelay(2000, false);
    private readonly AutoResetDelay _mChatDelay = new AutoResetDelay(1000, false);
    /// <summary>
    /// Filled with zero for every GameState by the constructor, so the increment in CheckGameState
    /// never meets a missing key.
    /// </summary>
    private readonly Dictionary<GameState, int> _mQueries = new Dictionary<GameState, int>();
    /// <summary>
    /// Built once from the global config's timeout; ResetCountdown rebuilds it so a changed
    /// WrongStateTimeoutSeconds is read again.
    /// </summary>
    internal PauseCountdown wrongStateCountdown = new PauseCountdown(ConfigStore.GetGlobalConfig().WrongStateTimeoutSeconds, false, ResourceStrings.GetString(400525275));

    public GameStateWatcher()
    {
        // reset states
        foreach (GameState state in Enum.GetValues(typeof (GameState)))
            _mQueries[state] = 0;
    }

    /// <summary>
    /// Replaces the countdown object rather than restarting it, so the timeout is read from the
    /// config again.
    /// </summary>
    public void ResetCountdown()
    {
        wrongStateCountdown = new PauseCountdown(ConfigStore.GetGlobalConfig().WrongStateTimeoutSeconds, false, ResourceStrings.GetString(400525275));
    }

    internal static BotForm GetMainWindow()
    {
        return BotForm.Instance;
    }

    /// <summary>
    /// Synchronized serializes calls on this instance. A call from another thread posts itself to
    /// the form with BeginInvoke and returns, so the real work only runs on the UI thread.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    internal void CheckGameState()
    {
        if (!Core.IsAttached || Core.Manager == null) return;
        // While an override fiber runs or the bot is paused, the countdown is kept restarted so
        // that time never counts as being stuck.
        if (Core.InstanceFiberOverride != null || Core.IsPaused)
        {
            wrongStateCountdown.Restart();
            return;
        }

        if (GetMainWindow().InvokeRequired)
        {
            GetMainWindow().BeginInvoke(new Action(CheckGameState));
            return;
        }

        GameState state = GameStateCheck.QueryGameState();

        GetMainWindow().m_QueryState.Text = "Last game query: " + state;

        // do not run always !!!
        if (!_mChatDelay.IsReady)
            return;
        // Both run before the authentication check below, so they happen even for unauthenticated
        // sessions.
        Core.Invoke.Invoke(new Action(GameChecks.CheckTrophies));
        Core.Invoke.Invoke(new Action(ClickCloseChat));

        // Only authenticated sessions reach the state counting and the countdown logic.
        if (!Core.IsAuthenticated) return;

        // keep with count
        _mQueries[state]++;

        try
        {
            // With the manager stopped, the countdown is restarted on every query and nothing
            // further happens. Seeing Ingame also clears the autostart flag and refreshes the
            // form.
            if (!Core.Manager.IsRunning)
            {
                if (state == GameState.Ingame)
                {
                    // main form auto start bot after query finds a village
                    if (Core.AutostartWhenIngame)
                    {
                        Core.AutostartWhenIngame = false;
                        GetMainWindow().UpdateUiSafe();
                    }
                }
                wrongStateCountdown.Restart(); // auto-clear
                return;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and rethrown, so the caller still sees it.
            Logger.Warning("Auto-start issue: " + ex.Message + " Stack: " + ex.StackTrace);
            throw;
        }

        // Only the states listed here restart the countdown; Attack does so only while a module
        // executes. ReturnHome clicks instead of restarting, and any unlisted state such as
        // UnknownHome leaves the timer running toward a stop.
        switch (state)
        {
            case GameState.Attack:

                if (Core.Manager.ExecutingModule != null)
                    wrongStateCountdown.Restart();
                break;
            case GameState.ReturnHome:
                Input.Click(Core.GetPointAtScreen(0.05, 0.98));
                break;
            case GameState.SearchScreen:
            case GameState.Ingame:
            case GameState.LoadingAttack:
            case GameState.AttackLoaded:
            case GameState.AttackWaiting:
                wrongStateCountdown.Restart();
                break;
        }

        // HandleFallbackHint runs first, while LastKnownGameState still holds the stuck state. The
        // countdown is restarted after Stop so the next query does not fire this block again at
        // once.
        if (wrongStateCountdown.IsFinished)
        {
            HandleFallbackHint();
            Core.AutostartWhenIngame = true;
            StateHandlers.BotStoppedByScript = true;
            Core.Manager.Stop();
            wrongStateCountdown.Restart();

            string message = string.Format("Detected {0} state for too long (probably wrong coordinates), bot will attempt to auto-close the different window and then restart itself.", GameStateCheck.LastKnownGameState);
            Logger.Info(message);
            GameChecks.StartFiberWithScreenshot(message);
        }
    }

    /// <summary>
    /// Shows the warning at most once: only when the stuck state is UnknownHome, no other state has
    /// ever been counted and the config flag is still unset. The flag is set afterwards to stop
    /// repeats.
    /// </summary>
    private void HandleFallbackHint()
    {
        if (GameStateCheck.LastKnownGameState != GameState.UnknownHome)
            return;
        if (_mQueries.Where(x => x.Key != GameState.UnknownHome).Any(x => x.Value > 0) ||
            ConfigStore.GetGlobalConfig().FallbackCaptureHintDisplayed)
            return;
        MessageBox.Show("Enemy village preview detected. In Game Settings, set Capture = Fallback to Manual only and enable Accept Fallback after 3 sec.\r\n", "Soldier_l", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        ConfigStore.GetGlobalConfig().FallbackCaptureHintDisplayed = true;
    }

    /// <summary>
    /// Does nothing while paused or while a ClanDonationModule or ChatModule is executing, so those
    /// modules are not interrupted, and only acts while the manager is running.
    /// </summary>
    private void ClickCloseChat()
    {
        if (!_mCheckStateDelay.IsReady)
            return;
        if (Core.IsPaused) return; // do not interrupt
        if (Core.Manager.ExecutingModule is ClanDonationModule) return;
        if (Core.Manager.ExecutingModule is ChatModule) return; // do not interrupt
        if (!Core.IsAuthenticated || Core.Manager == null || !Core.Manager.IsRunning)
            return;

        Rectangle chatButtonBottom = GameStateCheck.QueryChatCloseButton();

        // A default rectangle means the query found no close button.
        if (chatButtonBottom == default(Rectangle))
            return;

        Logger.Info("Closing chat prompt...");
        Input.Click(chatButtonBottom.GetCenter());
    }
}
