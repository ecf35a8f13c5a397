// Stand-in for the program's hidden strings. The real table is encoded in a resource that is not
// here and is not decoded: each string is given as its id in decimal, never as text.

// ReSharper disable once CheckNamespace
public static class ResourceStrings
{
    /// <summary>
    ///     Returns the string with that id: here, the id itself in decimal
    /// </summary>
    public static string GetString(int id) =>
        id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}

// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming
public static class ln
{
    /// <summary>
    ///     The short name the program uses for ResourceStrings.GetString
    /// </summary>
    public static string fbp(int id) =>
        ResourceStrings.GetString(id);
}
