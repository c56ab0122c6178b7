/// <summary>
/// Achievements; the I, II and III tiers are separate values.
/// </summary>
public enum AchievementType
{
    CompleteAllUpgrades_I,
    CompleteAllUpgrades_II,
    CompleteAllUpgrades_III,

    CompleteAssesment,

    CompleteAllTasks_I,
    CompleteAllTasks_II,
    CompleteAllTasks_III,
    BuildAllBuildings,

    EarnMoney,
}
