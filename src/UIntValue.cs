using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind UInt32.
/// </summary>
internal sealed class UIntValue : PropertyValue
{
    #region Internal Fields

    private uint currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public uint GetValue() =>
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
        this.currentValue = Convert.ToUInt32(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.UInt32;

    #endregion Public Methods
}
