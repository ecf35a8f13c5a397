internal sealed partial class PlacementScorer : BotComponent
{
    private int stepCount = 4;
    private bool firstPassEnabled = true;
    private bool secondPassEnabled = true;

    public PlacementScorer(AttackSession session)
        : base(session)
    {
    }

    public override string ToString()
    {
        return "Static Attack";
    }

    /// <summary>
    /// Weight is zero when the base cannot be attacked. Otherwise it is 0.7 when a target is set
    /// and dead-base mode is Disabled, and 0.3 in every other case.
    /// </summary>
    public override double GetRatio()
    {
        if (!CanAttackBase(Host))
            return 0.0;
        return Host.HasTargetSet() && AttackHelper.GetDeadBaseAlgorithm() == DeadBaseMode.Disabled ? 0.7 : 0.3;
    }
}
