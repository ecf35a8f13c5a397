namespace CoC_Bot.Modules
{
    /// <summary>
    ///     A task that the bot runs, such as chat or clan donations.
    /// </summary>
    internal abstract class BotModule
    {
    }
}
