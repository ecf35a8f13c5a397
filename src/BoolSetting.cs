using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Boolean.
/// </summary>
internal sealed class BoolSetting : PropertyValue
{
    #region Internal Fields

    private bool currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public bool GetValue() =>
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
        this.currentValue = Convert.ToBoolean(value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Boolean;

    #endregion Public Methods
}
