/// <summary>
/// A PropertyValue of kind Object that holds one untyped reference plus the runtime type kept by
/// the base class. CopyFrom takes both the type and the object from any other PropertyValue and
/// returns this. Clone makes a new holder pointing at the same referenced object.
/// </summary>
internal sealed class ObjectHolder : PropertyValue
{
    private object value;

    public object GetValue()
    {
        return value;
    }

    public void SetValue(object value)
    {
        this.value = value;
    }

    public override object GetObject()
    {
        return GetValue();
    }

    public override void SetObject(object value)
    {
        SetValue(value);
    }

    public override ValueKind GetKind()
    {
        return ValueKind.Object;
    }

    public override PropertyValue CopyFrom(PropertyValue other)
    {
        SetRuntimeType(other.GetRuntimeType());
        SetValue(other.GetObject());
        return this;
    }

    public override PropertyValue Clone()
    {
        var clone = new ObjectHolder();
        clone.SetValue(value);
        clone.SetRuntimeType(GetRuntimeType());
        return clone;
    }
}
