using System.Drawing;

// ReSharper disable once CheckNamespace
/// <summary>
///     One attack on an enemy base.
/// </summary>
internal sealed class AttackSession
{
    private Point? target;

    public void SetTarget(Point value)
    {
        target = value;
    }

    /// <summary>
    ///     True once a target was set
    /// </summary>
    public bool HasTargetSet() =>
        target.HasValue;
}
