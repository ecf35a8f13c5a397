using System;

// ReSharper disable once CheckNamespace
/// <summary>
///     A value of one kind, with the runtime type it stands for.
/// </summary>
internal abstract class PropertyValue
{
    #region Internal Fields

    private Type runtimeType;

    #endregion Internal Fields

    #region Public Methods

    /// <summary>
    ///     Get the runtime type
    /// </summary>
    public Type GetRuntimeType() =>
        this.runtimeType;
    /// <summary>
    ///     Set the runtime type
    /// </summary>
    public void SetRuntimeType(Type value) =>
        this.runtimeType = value;
    /// <summary>
    ///     Returns the result
    /// </summary>
    public abstract object GetObject();
    /// <summary>
    ///     Sets the result, converting it to this kind
    /// </summary>
    public abstract void SetObject(object value);
    /// <summary>
    ///     Returns the datatype of the class
    /// </summary>
    public abstract ValueKind GetKind();
    /// <summary>
    ///     Takes the runtime type and the value of another
    /// </summary>
    /// <param name="value">The value to copy from</param>
    public virtual PropertyValue CopyFrom(PropertyValue value)
    {
        this.SetRuntimeType(value.GetRuntimeType());
        this.SetObject(value.GetObject());
        return this;
    }
    /// <summary>
    ///     A copy with the same value and runtime type
    /// </summary>
    public virtual PropertyValue Clone() =>
        (PropertyValue)this.MemberwiseClone();

    #endregion Public Methods
}
