using System;
using System.IO;

// ReSharper disable once CheckNamespace
internal static class LogFileWriter
{
    #region private fields/properties/events

    private static StreamWriter writer;

    #endregion

    #region public methods

    /// <summary>
    ///     Opens Logs/&lt;date&gt;.log beside the executable; from then on the Logger writes there too
    /// </summary>
    public static void Start()
    {
        var directory = Path.Combine(ApplicationStartup.ExecutableDirectory, "Logs");
        Directory.CreateDirectory(directory);
        writer = new StreamWriter(Path.Combine(directory, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), true) { AutoFlush = true };
    }

    /// <summary>
    ///     Writes the line once started
    /// </summary>
    public static void WriteLine(string line) =>
        writer?.WriteLine(line);

    #endregion
}
