/*
 * Holds a signed 64-bit value inside the PropertyValue model. SetObject and CopyFrom turn other
 * value types into a long, and Clone copies both the value and the runtime type. GetKind reports
 * Int64 so that other value classes can pick this branch in their own CopyFrom switches.
 */
using System;



// ReSharper disable once CheckNamespace
internal sealed class Int64Value : PropertyValue
{
    #region Internal Fields

    private long currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Default constructor
    /// </summary>
    public Int64Value() : base()
    {
    }
    /// <summary>
    ///     Get the result
    /// </summary>
    public long GetValue() =>
        this.currentValue;
    /// <summary>
    ///     Set the result
    /// </summary>
    public void SetValue(long value) =>
        this.currentValue = value;
    /// <summary>
    ///     Returns the result
    /// </summary>
    public override object GetObject() =>
        this.GetValue();
    /// <summary>
    ///     Sets the result
    /// </summary>
    public override void SetObject(object value)
    {
        // ulong, float and double use explicit casts, so in the default unchecked context
        // ulong.MaxValue becomes -1 and 2.9 truncates to 2.
        if (value is ulong)
        {
            this.SetValue((long)((ulong)value));
            return;
        }
        if (value is float)
        {
            this.SetValue((long)((float)value));
            return;
        }
        if (value is double)
        {
            this.SetValue((long)((double)value));
            return;
        }
        // Every other type goes through Convert.ToInt64, which throws for unsupported or
        // out-of-range values and rounds fractional values where the conversion allows it.
        this.SetValue(Convert.ToInt64(value));
    }
    /// <summary>
    ///     Clone A Class.
    /// </summary>
    public override PropertyValue Clone()
    {
        Int64Value copy = new Int64Value();
        copy.SetValue(this.currentValue);
        copy.SetRuntimeType(this.GetRuntimeType());
        return copy;
    }
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Int64;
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
            // The source value goes through Convert.ToByte before being widened to long.
            case ValueKind.Boolean: this.SetValue(Convert.ToByte(((BoolSetting)value).GetValue())); break;
            case ValueKind.Byte: this.SetValue(((ByteValue)value).GetValue()); break;
            case ValueKind.Int16: this.SetValue(((Int16Value)value).GetShortValue()); break;
            case ValueKind.Int32: this.SetValue(((IntValue)value).GetIntValue()); break;
            case ValueKind.SByte: this.SetValue(((SByteValue)value).GetSByte()); break;
            case ValueKind.UInt16: this.SetValue(((UShortValue)value).GetValue()); break;
            case ValueKind.UInt32: this.SetValue(((UIntValue)value).GetValue()); break;
            case ValueKind.Int64: this.SetValue(((Int64Value)value).GetValue()); break;
            // Values above long.MaxValue wrap around to negative numbers in the default unchecked
            // context.
            case ValueKind.UInt64: this.SetValue((long)((UInt64Value)value).GetValue()); break;
            case ValueKind.Enum: this.SetValue(System.Convert.ToInt64(((EnumValue)value).GetEnum())); break;
            case ValueKind.Object: this.SetValue(System.Convert.ToInt64(((ObjectHolder)value).GetValue())); break;
            case ValueKind.IntPtr: this.SetValue((long)((IntPtr)((IntPtrValue)value).GetPointerValue())); break;
            case ValueKind.UIntPtr: this.SetValue((long)(ulong)((UIntPtr)((NativeUIntValue)value).GetNativeUInt())); break;
            // Float and Number values are truncated toward zero by the cast.
            case ValueKind.Float: this.SetValue((long)(((FloatValue)value).GetValue())); break;
            case ValueKind.Number: this.SetValue((long)((NumberVariable)value).GetValue()); break;
            // Any kind not listed throws ArgumentOutOfRangeException.
            default: throw new ArgumentOutOfRangeException();
        }
        // Returns this so that calls can be chained.
        return this;
    }

    #endregion Public Methods
}
