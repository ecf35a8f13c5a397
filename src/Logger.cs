using System;

// ReSharper disable once CheckNamespace
internal static class Logger
{
    #region private fields/properties/events

    private static readonly object sync = new object();

    #endregion

    #region public methods

    public static void Info(string message) =>
        Write("INFO", message);

    public static void Warning(string message) =>
        Write("WARNING", message);

    public static void Error(string message) =>
        Write("ERROR", message);

    public static void Error(string format, params object[] args) =>
        Write("ERROR", string.Format(format, args));

    #endregion

    #region Methods

    /// <summary>
    ///     Writes "time level message" to the console and, once started, to the log file
    /// </summary>
    private static void Write(string level, string message)
    {
        var line = DateTime.Now.ToString("HH:mm:ss") + " " + level + " " + message;
        lock (sync)
        {
            Console.WriteLine(line);
            LogFileWriter.WriteLine(line);
        }
    }

    #endregion
}
