using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of kind IntPtr.
/// </summary>
internal sealed class IntPtrValue : PropertyValue
{
    #region Internal Fields

    private IntPtr currentValue;

    #endregion Internal Fields

    #region Public Methods
    /// <summary>
    ///     Get the result
    /// </summary>
    public IntPtr GetPointerValue() =>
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
        this.currentValue = value is IntPtr ? (IntPtr)value : new IntPtr(Convert.ToInt64(value));
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public override ValueKind GetKind() =>
        ValueKind.IntPtr;

    #endregion Public Methods
}
