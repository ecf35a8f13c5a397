// Stand-in for the code virtualizer's runtime: the table its virtual machine keeps. The method
// bodies it would run are hidden in a resource that is not here; nothing is decoded or rewritten.

// ReSharper disable once CheckNamespace
public sealed class PropertyTable
{
}
