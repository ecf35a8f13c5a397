// ReSharper disable once CheckNamespace
/// <summary>
///     The settings of Config/global.json
/// </summary>
internal sealed class GlobalConfig
{
    public bool WriteLogFile { get; set; }

    /// <summary>
    ///     How long an unrecognised state may last before the bot stops for a restart
    /// </summary>
    public int WrongStateTimeoutSeconds { get; set; } = 180;

    public bool FallbackCaptureHintDisplayed { get; set; }

    public DeadBaseMode DeadBaseAlgorithm { get; set; }

    public int MaxTrophies { get; set; } = 5000;
}
