/*
 * Starts the desktop application and holds process-wide paths and version data. Main installs
 * exception handlers first, then checks the installed framework release and the display scaling,
 * and either check can end the process before any window exists. It then fixes the thread
 * culture's decimal separator, loads settings, optionally starts the log file writer and hands a
 * new BotForm to CoC_Bot.Core.Initialize. The other helpers log exceptions and pass text to the
 * shared context handle.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

// ReSharper disable once CheckNamespace

internal static class ApplicationStartup
{
    #region Methods

    [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
    private static extern int GetDeviceCaps(IntPtr hdc, int index);

    #endregion

    #region public fields/properties/events

    /// <summary>
    /// Taken once at type initialization; the first element is the executable path, so user
    /// arguments start at index 1.
    /// </summary>
    internal static string[] CommandLineArgs = Environment.GetCommandLineArgs();

    /// <summary>
    /// Built from the escaped code base URI, so percent-encoded characters in the path come back
    /// decoded by Uri.LocalPath before the directory is cut off.
    /// </summary>
    internal static readonly string ExecutableDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).LocalPath);

    /// <summary>
    /// Same path as ExecutableFilePath but parsed from the unescaped code base, so it can differ
    /// when the path holds characters such as '#' or '%'.
    /// </summary>
    internal static readonly string ExecutableCodePath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;

    internal static readonly string ExecutableFilePath = new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).LocalPath;

    /// <summary>
    /// Read from the entry assembly, which can differ from the executing assembly used by the path
    /// fields above.
    /// </summary>
    internal static readonly Version AppVersion = Assembly.GetEntryAssembly().GetName().Version;

    #endregion

    #region private fields/properties/events

    [STAThread]
    private static void Main()
    {
        // Handlers go in first so that failures in every later startup step reach the logger and
        // dialog.
        ApplicationStartup.InstallExceptionHandlers();
        // Asks Windows to keep the system and display awake for as long as this process runs.
        WindowNative.SetExecutionState(WindowNative.ProcessFlags.Continuous | WindowNative.ProcessFlags.DisplayRequired);
        Thread.CurrentThread.Name = ln.fbp(400507691);
        // May end the process, so it runs before settings or logging are touched.
        ApplicationStartup.CheckDotNetVersion();
        // CurrentCulture can be read-only, so a clone is edited and then assigned back to the
        // thread.
        CultureInfo cultureInfo = (CultureInfo) Thread.CurrentThread.CurrentCulture.Clone();
        cultureInfo.NumberFormat.NumberDecimalSeparator = ln.fbp(400526754);
        Thread.CurrentThread.CurrentCulture = cultureInfo;
        // May also end the process when the screen is scaled.
        ApplicationStartup.CheckDisplayScaling();


        // Settings must be loaded before the next line reads WriteLogFile from the global config.
        ConfigStore.LoadAll(CoC_Bot.JsonSettings.Settings);


        if (ConfigStore.GetGlobalConfig().WriteLogFile) LogFileWriter.Start();

        // Both calls must come before any form is created; SetCompatibleTextRenderingDefault
        // throws once a window exists.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        CoC_Bot.Core.Initialize(new BotForm());
    }

    /// <summary>
    /// Ends the process when the display scaling ratio is above 1, after telling the user the
    /// percentage.
    /// </summary>
    private static void CheckDisplayScaling()
    {
        var os = Environment.OSVersion;

        // Returns early when the major OS version is below 6 or the minor version is below 2.
        if (os.Version.Major < 6) return;
        if (os.Version.Minor < 2) return;

        // Check resolution
        var scaling = GetScalingPercent();

        // A ratio of exactly 1 means no scaling; 1.25 is shown as 125 in the message before the
        // process exits.
        if (!(scaling > 1)) return;
        MessageBox.Show(ln.fbp(400507672) + scaling*100 + ln.fbp(400507607),
            ln.fbp(400507544));
        Environment.Exit(0);
    }

    /// <summary>
    /// Wraps input in a one-element argument array, passes it with the resource stream and a key
    /// from ln.fbp to wd on the shared handle and casts the result to string.
    /// </summary>
    internal static string BuildTemplateText(string input)
    {
        object[] @params = new object[]{input};
        return (string) SharedContextProvider.GetContextHandle().wd(SharedContextProvider.GetResourceStream(), ln.fbp(400521837), @params);
    }

    /// <summary>
    /// Same path as BuildTemplateText, differing only in the key taken from ln.fbp.
    /// </summary>
    internal static string BuildAltTemplateText(string input)
    {
        object[] @params = new object[]{input};
        return (string) SharedContextProvider.GetContextHandle().wd(SharedContextProvider.GetResourceStream(), ln.fbp(400507820), @params);
    }
    #endregion

    /// <summary>
    /// Reads a release number from the 64-bit registry view and ends the process if it is below
    /// 378675.
    /// </summary>
    internal static void CheckDotNetVersion()
    {
        try
        {
            // Any failure here, including a missing key that leaves registryKey null, goes to the
            // catch block.
            var registryKey =
                RegistryKey.OpenBaseKey(
                    RegistryHive.LocalMachine, RegistryView.Registry64)
                    .OpenSubKey(ln.fbp(400507445));
            try
            {
                var num = Convert.ToInt32(registryKey.GetValue(ln.fbp(400507387)));
                if (num >= 378675) return;
                MessageBox.Show(ln.fbp(400507373), ln.fbp(400507313),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(0);
            }
            finally
            {
                registryKey?.Dispose();
            }
        }
        catch (Exception)
        {
            // OK starts a process with a string from ln.fbp; OK and Cancel both end the
            // application.
            if (MessageBox.Show(ln.fbp(400507283), ln.fbp(400507313),
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Hand) == DialogResult.OK)
                Process.Start(ln.fbp(400507128));

            Environment.Exit(0);
        }
    }

    /// <summary>
    /// Formats info with args, adds the inner exception message when present and logs it with the
    /// stack trace as one error entry; string.Format throws if info asks for more arguments than
    /// args has.
    /// </summary>
    internal static void LogException(Exception ex, string info, object[] args)
    {
        var text = string.Format(info, args);
        var text2 = ex.Message;
        if (ex.InnerException != null)
        {
            text2 = text2 + ln.fbp(400507061) + ex.InnerException.Message;
        }
        var stackTrace = ex.StackTrace;
        Logger.Error(ln.fbp(400506992) + string.Format(ln.fbp(400507034), text, text2, stackTrace));
    }

    private static void InstallExceptionHandlers()
    {
        // CatchException sends exceptions from UI threads to Application.ThreadException rather
        // than letting them crash the process.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

        AppDomain.CurrentDomain.UnhandledException +=
            (sender, e) =>
            {
                // ExceptionObject can be a non-Exception object, so it is replaced with a new
                // Exception to give the dialog and log something to print.
                var ex = e.ExceptionObject as
                    Exception ?? new Exception(ln.fbp(400506978));

                // Only a terminating exception shows the dialog; Yes copies the full exception
                // text to the clipboard.
                if (e.IsTerminating)
                {
                    var result = MessageBox.Show(ln.fbp(400506918) +
                                                 (e.IsTerminating
                                                     ? ln.fbp(400508891)
                                                     : ln.fbp(400508898)) +
                                                 ln.fbp(400508881) + ex +
                                                 ln.fbp(400508868),
                        ln.fbp(400508807), MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
                    if (result == DialogResult.Yes)
                        Clipboard.SetText(ex.ToString());
                }

                Logger.Error(ln.fbp(400508784));
                Logger.Error(e.IsTerminating ? ln.fbp(400508736) : ln.fbp(400508758));
                Logger.Error(ex.Message);
            };

        Application.ThreadException +=
            (sender, e) =>
            {
                var ex = e.Exception ?? new Exception(ln.fbp(400506978));
                Logger.Error(ln.fbp(400508718), ex.ToString());
            };
    }

    /// <summary>
    /// Returns the ratio of the device's physical height to its logical height, not a percentage.
    /// </summary>
    private static float GetScalingPercent()
    {
        // IntPtr.Zero gives a Graphics for the whole desktop; the device context is released
        // before the Graphics is disposed.
        var graph = Graphics.FromHwnd(IntPtr.Zero);
        var desktop = graph.GetHdc();

        var LogicalScreenHeight = GetDeviceCaps(desktop, 10);
        var PhysicalScreenHeight = GetDeviceCaps(desktop, 117);
        graph.ReleaseHdc(desktop);
        graph.Dispose();

        // Example: physical height 1080 over logical height 864 gives 1.25, while an unscaled
        // screen gives 1.0.
        var ScreenScalingFactor =
            PhysicalScreenHeight/(float) LogicalScreenHeight;

        var scale = ScreenScalingFactor;

        return scale;
    }
}
