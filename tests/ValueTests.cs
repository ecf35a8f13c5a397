/*
 * Checks PropertyValue subclasses: that Int64Value and UInt64Value copy a number from a value of
 * each kind, that SetObject converts mixed inputs, and that Clone keeps both value and runtime
 * type. Source gives a value its content and the content's runtime type, and the EachKind table
 * pairs each such value with the integer expected after copying. The copy tests walk the whole
 * table, while the ObjectHolder test takes entry 9, the DayOfWeek one.
 */
using System;
using Xunit;

public class ValueTests
{
    /// <summary>
    /// The runtime type is taken from the content's own type, so the copy tests can check that it
    /// carries over.
    /// </summary>
    private static PropertyValue Source(PropertyValue value, object content)
    {
        value.SetRuntimeType(content.GetType());
        value.SetObject(content);
        return value;
    }

    /// <summary>A value of each kind, and the number it stands for.</summary>
    private static readonly Tuple<PropertyValue, long>[] EachKind =
    {
        Tuple.Create(Source(new BoolSetting(), true), 1L),
        Tuple.Create(Source(new ByteValue(), (byte)200), 200L),
        Tuple.Create(Source(new Int16Value(), (short)300), 300L),
        Tuple.Create(Source(new IntValue(), 70000), 70000L),
        Tuple.Create(Source(new SByteValue(), (sbyte)100), 100L),
        Tuple.Create(Source(new UShortValue(), (ushort)60000), 60000L),
        Tuple.Create(Source(new UIntValue(), 4000000000u), 4000000000L),
        Tuple.Create(Source(new Int64Value(), 9000000000L), 9000000000L),
        Tuple.Create(Source(new UInt64Value(), 8000000000UL), 8000000000L),
        Tuple.Create(Source(new EnumValue(), DayOfWeek.Friday), 5L),
        Tuple.Create(Source(new ObjectHolder(), "42"), 42L),
        Tuple.Create(Source(new IntPtrValue(), new IntPtr(1234)), 1234L),
        Tuple.Create(Source(new NativeUIntValue(), new UIntPtr(4321)), 4321L),
        Tuple.Create(Source(new FloatValue(), 2.9f), 2L),
        Tuple.Create(Source(new NumberVariable(), 7.8), 7L)
    };

    [Fact]
    public void Int64ValueCopiesFromEachKind()
    {
        foreach (var kind in EachKind)
        {
            // CopyFrom's result is cast back to the target type; the table expects fractions
            // dropped (2.9f gives 2, 7.8 gives 7), "42" read as 42 and Friday as 5.
            var copy = (Int64Value)new Int64Value().CopyFrom(kind.Item1);
            Assert.Equal(kind.Item2, copy.GetValue());
            // The copy takes the source's runtime type rather than its own.
            Assert.Equal(kind.Item1.GetRuntimeType(), copy.GetRuntimeType());
        }
    }

    [Fact]
    public void UInt64ValueCopiesFromEachKind()
    {
        foreach (var kind in EachKind)
        {
            var copy = (UInt64Value)new UInt64Value().CopyFrom(kind.Item1);
            // Every expected number in the table is non-negative, so casting it to ulong keeps it
            // unchanged, for example 4000000000.
            Assert.Equal((ulong)kind.Item2, copy.GetValue());
            Assert.Equal(kind.Item1.GetRuntimeType(), copy.GetRuntimeType());
        }
    }

    [Fact]
    public void SetObjectConvertsAndCloneKeepsValueAndRuntimeType()
    {
        var signed = new Int64Value();
        // ulong.MaxValue keeps its bits and reads back as -1.
        signed.SetObject(ulong.MaxValue);
        Assert.Equal(-1L, signed.GetValue());
        // A float is truncated toward zero, so -2.9 becomes -2.
        signed.SetObject(-2.9f);
        Assert.Equal(-2L, signed.GetValue());
        signed.SetObject(3.9);
        Assert.Equal(3L, signed.GetValue());
        signed.SetObject("-17");
        Assert.Equal(-17L, signed.GetValue());

        var unsigned = new UInt64Value();
        // The reverse holds: -1 reads back as ulong.MaxValue.
        unsigned.SetObject(-1);
        Assert.Equal(ulong.MaxValue, unsigned.GetValue());
        unsigned.SetObject(2.9f);
        Assert.Equal(2UL, unsigned.GetValue());
        unsigned.SetObject(3.9);
        Assert.Equal(3UL, unsigned.GetValue());
        unsigned.SetObject("17");
        Assert.Equal(17UL, unsigned.GetValue());

        // The runtime type is set before cloning so the clone can be checked for it.
        signed.SetRuntimeType(typeof(long));
        var signedClone = (Int64Value)signed.Clone();
        // The clone is a separate object carrying the last value set, -17.
        Assert.NotSame(signed, signedClone);
        Assert.Equal(-17L, signedClone.GetValue());
        Assert.Equal(typeof(long), signedClone.GetRuntimeType());

        unsigned.SetRuntimeType(typeof(ulong));
        var unsignedClone = (UInt64Value)unsigned.Clone();
        Assert.Equal(17UL, unsignedClone.GetValue());
        Assert.Equal(typeof(ulong), unsignedClone.GetRuntimeType());
    }

    [Fact]
    public void ObjectHolderCopiesTheObjectAndCloneSharesIt()
    {
        // Copying the enum source keeps DayOfWeek.Friday as an object rather than a number, along
        // with its runtime type.
        var holder = (ObjectHolder)new ObjectHolder().CopyFrom(EachKind[9].Item1);
        Assert.Equal(DayOfWeek.Friday, holder.GetValue());
        Assert.Equal(typeof(DayOfWeek), holder.GetRuntimeType());

        var held = new object();
        // SetValue replaces the held object without changing the runtime type taken from the copy.
        holder.SetValue(held);
        var clone = (ObjectHolder)holder.Clone();
        Assert.NotSame(holder, clone);
        // Clone shares the held reference instead of copying the object.
        Assert.Same(held, clone.GetValue());
        Assert.Equal(typeof(DayOfWeek), clone.GetRuntimeType());
    }
}
