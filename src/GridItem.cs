// ReSharper disable once CheckNamespace
/// <summary>
///     An item of a grid, kept by an IndexedItemKey
/// </summary>
internal sealed class GridItem
{
}
