using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Int16.
/// </summary>
internal sealed class Int16Value : PropertyValue
{
    #region Internal Fields

    private short currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public short GetShortValue() =>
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
        this.currentValue = Convert.ToInt16(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Int16;

    #endregion Public Methods
}
