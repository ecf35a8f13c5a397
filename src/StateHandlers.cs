namespace CoC_Bot.Internals
{
    internal static class StateHandlers
    {
        /// <summary>
        ///     Set when the watcher stopped the bot for a restart
        /// </summary>
        internal static bool BotStoppedByScript;
    }
}
