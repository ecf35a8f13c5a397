/*
 * Holds a shared Random and forwards three calls to the shared context handle. Reset calls uo and
 * the two getters call wd, each with the resource stream from SharedContextProvider and a key
 * string from ln.fbp, and the getters cast the result to string. The two private byte formatters
 * give the same output, each using one format string from ln.fbp.
 */
using System;

// ReSharper disable once CheckNamespace
internal static class ByteText
    // ReSharper restore InconsistentNaming
{
    #region private fields/properties/events

    private static string cachedText;

    private static Func<byte, string> byteFormatter;

    private static Func<byte, string> altByteFormatter;

    #endregion

    #region public fields/properties/events

    /// <summary>
    /// One Random shared by every caller; System.Random is not safe for use from several threads at
    /// once.
    /// </summary>
    internal static Random Random = new Random();

    #endregion

    internal static void Reset()
    {
        SharedContextProvider.GetContextHandle().uo(SharedContextProvider.GetResourceStream(), ln.fbp(400529654), null);
    }

    /// <summary>
    /// The Type is passed as the only element of the argument array.
    /// </summary>
    internal static string GetTypeName(Type type)
    {
        object[] @params = new object[]{type};
        return (string) SharedContextProvider.GetContextHandle().wd(SharedContextProvider.GetResourceStream(), ln.fbp(400529588), @params);
    }

    /// <summary>
    /// Passes null instead of an argument array.
    /// </summary>
    internal static string GetStatusText()
    {
        return (string) SharedContextProvider.GetContextHandle().wd(SharedContextProvider.GetResourceStream(), ln.fbp(400529578), null);
    }

    private static string FormatByte(byte value)
    {
        var result = value.ToString(ln.fbp(400529711));
        return result;
    }

    private static string FormatByteAlt(byte value)
    {
        var result = value.ToString(ln.fbp(400529711));
        return result;
    }
}
