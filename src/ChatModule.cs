/*
 * A bot module that adds no members to BotModule.
 */
namespace CoC_Bot.Modules
{
    internal sealed class ChatModule : BotModule
    {
    }
}
