using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Number.
/// </summary>
internal sealed class NumberVariable : PropertyValue
{
    #region Internal Fields

    private double currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public double GetValue() =>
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
        this.currentValue = Convert.ToDouble(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Number;

    #endregion Public Methods
}
