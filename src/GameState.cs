namespace CoC_Bot.Internals
{
    /// <summary>
    ///     The screens of the game that the bot recognises
    /// </summary>
    internal enum GameState
    {
        /// <summary>
        ///     Nothing recognised
        /// </summary>
        UnknownHome,
        Ingame,
        Attack,
        ReturnHome,
        SearchScreen,
        LoadingAttack,
        AttackLoaded,
        AttackWaiting
    }
}
