using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Byte.
/// </summary>
internal sealed class ByteValue : PropertyValue
{
    #region Internal Fields

    private byte currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public byte GetValue() =>
        this.currentValue;
    /// <summary>
    ///     Returns the result
    /// </summary>
    public override object GetObject() =>
        this.currentValue;
    /// <summary>
    ///     Sets the result
    /// </summary>
    public override void SetObject(object value) =>
        this.currentValue = Convert.ToByte(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Byte;

    #endregion Public Methods
}
