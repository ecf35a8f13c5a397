using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Float.
/// </summary>
internal sealed class FloatValue : PropertyValue
{
    #region Internal Fields

    private float currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public float GetValue() =>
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
        this.currentValue = Convert.ToSingle(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Float;

    #endregion Public Methods
}
