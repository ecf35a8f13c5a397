/*
 * Runs start.sh as a child process and watches the day's log for lines written after the run
 * began; separately checks that LogException writes one error line to console output. The start
 * test walks up from the test assembly's folder until it finds start.sh, records the log's current
 * length, and then polls the text past that point for up to 60 seconds. It kills the program
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using static TestHelpers;

public class StartTests
{
    [Fact]
    public void TheProgramStartsAttachesAndPollsTheGameWindow()
    {
        var root = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
        while (!File.Exists(Path.Combine(root, "start.sh")))
            root = Path.GetDirectoryName(root);
        var log = Path.Combine(root, "src", "bin", "Debug", "net48", "Logs", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
        // Starting past the existing length keeps lines from earlier runs that day from satisfying
        // the wait; a missing log starts at zero.
        var offset = File.Exists(log) ? new FileInfo(log).Length : 0;

        using (var program = Process.Start(new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { UseShellExecute = false }))
        {
            try
            {
                WaitFor(() => NewLines(log, offset).Contains("Attached to the game window.") &&
                              NewLines(log, offset).Contains("Last game query: UnknownHome"), 60);
            }
            finally
            {
                // Killing in finally stops the program even when the wait times out.
                program.Kill();
            }
        }
    }

    private static string NewLines(string log, long offset)
    {
        // Until the program creates the log, empty text keeps the wait polling.
        if (!File.Exists(log)) return "";
        // FileShare.ReadWrite lets this reader open the log while the running program still has it
        // open for writing.
        using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            stream.Seek(offset, SeekOrigin.Begin);
            return new StreamReader(stream).ReadToEnd();
        }
    }

    [Fact]
    public void LogExceptionLogsAnErrorLine()
    {
        var ex = new InvalidOperationException("outer", new ArgumentException("inner"));
        // CaptureLog swaps Console.Out, so whatever LogException writes there is collected.
        var log = CaptureLog(() => ApplicationStartup.LogException(ex, "{0}", new object[] { "info" }));
        // The line's text comes from the hidden strings, which the stand-in gives as their ids.
        Assert.Single(log.Trim().Split('\n'));
        Assert.Contains(" ERROR ", log);
    }
}
