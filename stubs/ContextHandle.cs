using System;
using System.IO;

// Stand-in for the code virtualizer's runtime. wd and uo would run a method body hidden in the
// resource stream; those bodies are not here and are not decoded or rewritten, so both refuse.

// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming
public sealed class ContextHandle
{
    public ContextHandle(PropertyTable table)
    {
    }

    /// <summary>
    ///     Runs the hidden method with that name and returns its result
    /// </summary>
    public object wd(Stream resource, string name, object[] parameters)
    {
        throw new NotSupportedException("The virtualized method " + name + " is not available.");
    }

    /// <summary>
    ///     Runs the hidden method with that name
    /// </summary>
    public void uo(Stream resource, string name, object[] parameters)
    {
        throw new NotSupportedException("The virtualized method " + name + " is not available.");
    }
}
