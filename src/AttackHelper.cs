// ReSharper disable once CheckNamespace
internal static class AttackHelper
{
    /// <summary>
    ///     The dead-base algorithm of the global config
    /// </summary>
    public static DeadBaseMode GetDeadBaseAlgorithm() =>
        ConfigStore.GetGlobalConfig().DeadBaseAlgorithm;
}
