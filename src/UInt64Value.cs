/*
 * Holds an unsigned 64-bit value inside the PropertyValue model. SetObject and CopyFrom turn other
 * value types into a ulong, and Clone copies both the value and the runtime type. GetKind reports
 * UInt64 so that other value classes can pick this branch in their own CopyFrom switches.
 */
using System;

// ReSharper disable once CheckNamespace

internal sealed class UInt64Value : PropertyValue
{
    #region Public Properties

    private ulong currentValue;

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    ///     Constructor
    /// </summary>
    public UInt64Value() : base()
    {

    }

    /// <summary>
    ///     Method to get the value
    /// </summary>
    public ulong GetValue() =>
        (ulong)this.currentValue;
    /// <summary>
    ///     Method to set the Value
    /// </summary>
    public void SetValue(ulong value) =>
        this.currentValue = value;
    /// <summary>
    ///     Returns the result
    /// </summary>
    public override object GetObject() =>
        this.GetValue();
    /// <summary>
    ///     Set the result
    /// </summary>
    public override void SetObject(object value)
    {
        // Signed types are cast directly, so in the default unchecked context -1 becomes
        // 18446744073709551615 rather than throwing.
        if (value is short)
        {
            this.SetValue((ulong)(short)value);
            return;
        }
        if (value is int)
        {
            this.SetValue((ulong)(int)value);
            return;
        }
        if (value is long)
        {
            this.SetValue((ulong)(long)value);
            return;
        }
        // Float and double are truncated toward zero; negative or too-large values give a result
        // the language does not define.
        if (value is float)
        {
            this.SetValue((ulong)(float)value);
            return;
        }
        if (value is double)
        {
            this.SetValue((ulong)(double)value);
            return;
        }
        // Every other type goes through Convert.ToUInt64, which throws for negative, too-large or
        // unsupported values.
        this.SetValue(Convert.ToUInt64(value));
    }
    /// <summary>
    ///     Clone A Class
    /// </summary>
    public override PropertyValue Clone()
    {
        UInt64Value copy = new UInt64Value();
        copy.SetValue(this.currentValue);
        copy.SetRuntimeType(this.GetRuntimeType());
        return copy;
    }
    /// <summary>
    ///     Returns the type of datatype
    /// </summary>
    public override ValueKind GetKind()
    {
        return ValueKind.UInt64;
    }
    /// <summary>
    ///     Convert from one type to another
    /// </summary>
    /// <param name="value">The value to copy from</param>
    public override PropertyValue CopyFrom(PropertyValue value)
    {
        // The runtime type is copied before the switch, so it is already replaced when an unknown
        // kind throws.
        this.SetRuntimeType(value.GetRuntimeType());
        switch (value.GetKind())
        {
            case ValueKind.Boolean: this.SetValue(Convert.ToByte(((BoolSetting)value).GetValue())); break;
            case ValueKind.Byte: this.SetValue(((ByteValue)value).GetValue()); break;
            // Int16, Int32, SByte and Int64 values are cast, so negative values wrap to large
            // unsigned values in the default unchecked context.
            case ValueKind.Int16: this.SetValue((ulong)((Int16Value)value).GetShortValue()); break;
            case ValueKind.Int32: this.SetValue((ulong)((IntValue)value).GetIntValue()); break;
            case ValueKind.SByte: this.SetValue((ulong)((SByteValue)value).GetSByte()); break;
            case ValueKind.UInt16: this.SetValue(((UShortValue)value).GetValue()); break;
            case ValueKind.UInt32: this.SetValue(((UIntValue)value).GetValue()); break;
            case ValueKind.Int64: this.SetValue((ulong)((Int64Value)value).GetValue()); break;
            case ValueKind.UInt64: this.SetValue(((UInt64Value)value).GetValue()); break;
            case ValueKind.Enum: this.SetValue(System.Convert.ToUInt64(((EnumValue)value).GetEnum())); break;
            case ValueKind.Object: this.SetValue(System.Convert.ToUInt64(((ObjectHolder)value).GetValue())); break;
            // IntPtr goes through long first, so negative pointer values wrap the same way.
            case ValueKind.IntPtr: this.SetValue((ulong)(long)(IntPtr)((IntPtrValue)value).GetPointerValue()); break;
            case ValueKind.UIntPtr: this.SetValue((ulong)(UIntPtr)((NativeUIntValue)value).GetNativeUInt()); break;
            case ValueKind.Float: this.SetValue((ulong)((FloatValue)value).GetValue()); break;
            case ValueKind.Number: this.SetValue((ulong)((NumberVariable)value).GetValue()); break;
            // Any kind not listed throws ArgumentOutOfRangeException; otherwise this is returned
            // so that calls can be chained.
            default: throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    #endregion Public Methods
}
