using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind UInt16.
/// </summary>
internal sealed class UShortValue : PropertyValue
{
    #region Internal Fields

    private ushort currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public ushort GetValue() =>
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
        this.currentValue = Convert.ToUInt16(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.UInt16;

    #endregion Public Methods
}
