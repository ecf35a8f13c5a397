using CoC_Bot.Internals;

// ReSharper disable once CheckNamespace
/// <summary>
///     A part of the bot that rates what it could do in an attack session.
/// </summary>
internal abstract class BotComponent
{
    protected BotComponent(AttackSession session)
    {
        Host = session;
    }

    /// <summary>
    ///     The attack session this component works for
    /// </summary>
    internal AttackSession Host { get; }

    /// <summary>
    ///     True when the game shows a loaded enemy base
    /// </summary>
    internal bool CanAttackBase(AttackSession session) =>
        GameStateCheck.LastKnownGameState == GameState.AttackLoaded;

    /// <summary>
    ///     How well this component fits the attack, from 0 to 1
    /// </summary>
    public abstract double GetRatio();
}
