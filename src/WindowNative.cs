using System;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
internal static class WindowNative
{
    /// <summary>
    ///     Execution-state flags of SetThreadExecutionState
    /// </summary>
    [Flags]
    internal enum ProcessFlags : uint
    {
        DisplayRequired = 0x2,
        Continuous = 0x80000000
    }

    [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
    private static extern ProcessFlags SetThreadExecutionState(ProcessFlags flags);

    /// <summary>
    ///     Sets the execution state of this thread, e.g. keeps the display on
    /// </summary>
    internal static void SetExecutionState(ProcessFlags flags)
    {
        SetThreadExecutionState(flags);
    }
}
