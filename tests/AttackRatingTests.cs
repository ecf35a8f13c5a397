/*
 * Checks the placement scorer's ratio against three inputs held in shared static state: the last
 * known game state, whether the session has a target, and the global dead-base setting.
 */
using System.Drawing;
using CoC_Bot.Internals;
using Xunit;

[Collection("Program")]
public class AttackRatingTests
{
    [Fact]
    public void RatioFollowsTheShownBaseTheTargetAndTheDeadBaseAlgorithm()
    {
        var session = new AttackSession();
        var scorer = new PlacementScorer(session);
        Assert.Equal("Static Attack", scorer.ToString());

        GameStateCheck.LastKnownGameState = GameState.AttackWaiting;
        Assert.Equal(0.0, scorer.GetRatio());

        GameStateCheck.LastKnownGameState = GameState.AttackLoaded;
        ConfigStore.GetGlobalConfig().DeadBaseAlgorithm = DeadBaseMode.Disabled;
        Assert.Equal(0.3, scorer.GetRatio());
        session.SetTarget(new Point(10, 20));
        Assert.Equal(0.7, scorer.GetRatio());
        ConfigStore.GetGlobalConfig().DeadBaseAlgorithm = DeadBaseMode.Enabled;
        Assert.Equal(0.3, scorer.GetRatio());
        // Puts the shared setting back to Disabled so later tests in the collection start from it.
        ConfigStore.GetGlobalConfig().DeadBaseAlgorithm = DeadBaseMode.Disabled;
    }
}
