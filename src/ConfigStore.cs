using System.IO;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
internal static class ConfigStore
{
    #region private fields/properties/events

    private static GlobalConfig globalConfig = new GlobalConfig();

    #endregion

    #region public methods

    /// <summary>
    ///     Loads Config/global.json beside the executable; defaults when it is missing
    /// </summary>
    public static void LoadAll(JsonSerializerSettings settings)
    {
        var path = Path.Combine(ApplicationStartup.ExecutableDirectory, "Config", "global.json");
        globalConfig = File.Exists(path)
            ? JsonConvert.DeserializeObject<GlobalConfig>(File.ReadAllText(path), settings)
            : new GlobalConfig();
    }

    public static GlobalConfig GetGlobalConfig() =>
        globalConfig;

    #endregion
}
