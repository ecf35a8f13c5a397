using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind SByte.
/// </summary>
internal sealed class SByteValue : PropertyValue
{
    #region Internal Fields

    private sbyte currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public sbyte GetSByte() =>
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
        this.currentValue = Convert.ToSByte(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.SByte;

    #endregion Public Methods
}
