using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind Enum; its runtime type is the enum type, set before the value.
/// </summary>
internal sealed class EnumValue : PropertyValue
{
    #region Internal Fields

    private Enum currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public Enum GetEnum() =>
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
        this.currentValue = (Enum)Enum.ToObject(this.GetRuntimeType(), value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.Enum;

    #endregion Public Methods
}
