/// <summary>
/// Pairs a GridItem with a mutable integer index, and bases equality, hashing and ToString on the
/// index alone. Two keys with different items but the same index are therefore equal. The ==
/// operator treats two nulls as equal and one null as unequal. Since SetIndex changes the hash
/// code, a key should not be changed while it sits in a hash-based collection.
/// </summary>
internal sealed class IndexedItemKey
{
    private readonly GridItem item;
    private int index;

    public IndexedItemKey(int index, GridItem item)
    {
        this.index = index;
        this.item = item;
    }

    public GridItem GetItem()
    {
        return item;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override bool Equals(object obj)
    {
        return obj is IndexedItemKey && IndexEquals((IndexedItemKey)obj);
    }

    public bool IndexEquals(IndexedItemKey other)
    {
        return other.index == index;
    }

    public static bool operator ==(IndexedItemKey left, IndexedItemKey right)
    {
        if (ReferenceEquals(left, right))
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.IndexEquals(right);
    }

    public static bool operator !=(IndexedItemKey left, IndexedItemKey right)
    {
        return !(left == right);
    }

    public override int GetHashCode()
    {
        return index.GetHashCode();
    }

    public override string ToString()
    {
        return index.ToString();
    }
}
