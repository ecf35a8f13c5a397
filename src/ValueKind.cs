// ReSharper disable once CheckNamespace
/// <summary>
///     The kind of a PropertyValue
/// </summary>
internal enum ValueKind
{
    Boolean,
    Byte,
    Int16,
    Int32,
    SByte,
    UInt16,
    UInt32,
    Int64,
    UInt64,
    Enum,
    Object,
    IntPtr,
    UIntPtr,
    Float,
    Number
}
