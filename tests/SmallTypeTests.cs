/*
 * Checks small helper types with xUnit facts: a labeled value's text and cast, a pair's
 * member-wise equality and order-sensitive hash, a key that compares by index alone, and a
 * provider that hands out one shared source. Each fact builds its own objects, and only the
 * provider fact depends on state kept between calls.
 */
using Xunit;

public class SmallTypeTests
{
    [Fact]
    public void LabeledValueShowsItsLabelAndCastsToItsValue()
    {
        var fixedLabel = new LabeledValue<int>(5, "five");
        Assert.Equal("five", fixedLabel.ToString());
        Assert.Equal(5, (int)fixedLabel);
        // This constructor takes a function from value to label, so the value 7 is shown as "#7".
        Assert.Equal("#7", new LabeledValue<int>(7, v => "#" + v).ToString());
    }

    [Fact]
    public void Pair4ComparesBothMembersInOrder()
    {
        Assert.Equal(new Pair4<string, int>("a", 1), new Pair4<string, int>("a", 1));
        Assert.NotEqual(new Pair4<string, int>("a", 1), new Pair4<string, int>("a", 2));
        // Swapping the members changes the hash, so the hash depends on member order.
        Assert.NotEqual(new Pair4<int, int>(1, 2).GetHashCode(), new Pair4<int, int>(2, 1).GetHashCode());
        // A null first member prints as empty text inside the brackets.
        Assert.Equal("<, 2>", new Pair4<string, int>(null, 2).ToString());
    }

    [Fact]
    public void IndexedItemKeyIsEqualByIndexAlone()
    {
        var key = new IndexedItemKey(1, new GridItem());
        // Each key holds its own GridItem, yet the keys compare equal, so the item plays no part
        // in equality.
        var other = new IndexedItemKey(1, new GridItem());
        Assert.True(key.Equals(other));
        Assert.True(key == other);
        Assert.False(key != other);
        // The operators accept null on either side without throwing.
        Assert.False(key == null);
        Assert.True(null != key);
        Assert.True((IndexedItemKey)null == null);

        // SetIndex changes the key in place, so equality and hash follow the new index, matching a
        // fresh key with index 7 and a null item.
        key.SetIndex(7);
        Assert.False(key == other);
        Assert.Equal(new IndexedItemKey(7, null).GetHashCode(), key.GetHashCode());
    }

    [Fact]
    public void InstanceProviderSharesOneSource()
    {
        var source = InstanceProvider.GetInstance();
        Assert.NotNull(source);
        // Repeated calls return the same object.
        Assert.Same(source, InstanceProvider.GetInstance());
        Assert.Equal(0, source.GetItemCount());
    }
}
