/*
 * Checks game rules directly, without the Host: credit thresholds for level and bar, compounding
 * per level, and saving assessment points. The assembly attribute makes xUnit run test classes one
 * at a time, since the Host tests share static state such as Player.Instance and the data folder
 * variable.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    /// <summary>
    /// At 60000 the level rises to 2 and the bar restarts at 0; one credit less leaves level 1 with
    /// the bar almost full.
    /// </summary>
    [Theory]
    [InlineData(59999, 1, 59999f / 60000)]
    [InlineData(60000, 2, 0f)]
    [InlineData(70000, 2, 0.5f)]
    public void CreditsEarnedGivesLevelAndBarAcrossThresholds(int credits, int level, float bar)
    {
        var creditsEarned = new CreditsEarned();
        creditsEarned.SetCredits(credits);

        Assert.Equal(level, creditsEarned.level);
        Assert.Equal(bar, creditsEarned.ExpBarPercent(), 4);
    }

    [Fact]
    public void LevelAdjustedCompoundsOncePerLevel()
    {
        Assert.Equal(100, 100.LevelAdjusted(0, 0.1f));
        // 100 × 1.1 × 1.1 = 121, while level 0 leaves 100 unchanged.
        Assert.Equal(121, 100.LevelAdjusted(2, 0.1f));
    }

    [Fact]
    public void AssessmentPointsSurviveSavingAndLoading()
    {
        var playerAssessment = new PlayerAssessment();
        playerAssessment.AddPoint(RolePoint.Artistic);
        playerAssessment.AddPoint(RolePoint.Artistic);
        playerAssessment.AddPoint(RolePoint.Shaper);
        playerAssessment.UsedQuestionIndexes.Add(4);

        var loaded = new PlayerAssessment(playerAssessment.SaveAssesmentResults());

        Assert.Equal(2, loaded.PlayerRolePoints[RolePoint.Artistic]);
        Assert.Equal(1, loaded.PlayerRolePoints[RolePoint.Shaper]);
        // A role with no points loads as 0 rather than missing.
        Assert.Equal(0, loaded.PlayerRolePoints[RolePoint.Social]);
        Assert.Equal(new[] { 4 }, loaded.UsedQuestionIndexes);
    }
}
