// ReSharper disable once CheckNamespace
/// <summary>
///     The source a MetricsRecord was taken from
/// </summary>
internal sealed class Descriptor
{
}
