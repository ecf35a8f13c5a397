// ReSharper disable once CheckNamespace
internal enum DeadBaseMode
{
    Disabled,
    Enabled
}
