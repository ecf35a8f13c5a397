using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Int32.
/// </summary>
internal sealed class IntValue : PropertyValue
{
    #region Internal Fields

    private int currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public int GetIntValue() =>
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
        this.currentValue = Convert.ToInt32(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Int32;

    #endregion Public Methods
}
