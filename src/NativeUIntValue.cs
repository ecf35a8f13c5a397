using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind UIntPtr.
/// </summary>
internal sealed class NativeUIntValue : PropertyValue
{
    #region Internal Fields

    private UIntPtr currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public UIntPtr GetNativeUInt() =>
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
        this.currentValue = value is UIntPtr ? (UIntPtr)value : new UIntPtr(Convert.ToUInt64(value));
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.UIntPtr;

    #endregion Public Methods
}
