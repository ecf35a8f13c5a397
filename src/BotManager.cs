using System;
using CoC_Bot.Modules;

namespace CoC_Bot
{
    /// <summary>
    ///     Whether the bot runs, and the module it is running.
    /// </summary>
    internal sealed class BotManager
    {
        internal bool IsRunning { get; private set; }

        /// <summary>
        ///     The module being run; null when none
        /// </summary>
        internal BotModule ExecutingModule { get; set; }

        /// <summary>
        ///     Raised after the bot starts or stops
        /// </summary>
        internal event Action RunningChanged;

        internal void Start()
        {
            IsRunning = true;
            RunningChanged?.Invoke();
        }

        internal void Stop()
        {
            IsRunning = false;
            ExecutingModule = null;
            RunningChanged?.Invoke();
        }
    }
}
