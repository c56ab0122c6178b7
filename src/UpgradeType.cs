/// <summary>
/// The two effects an upgrade can have; Upgrade exposes this next to Power.
/// </summary>
public enum UpgradeType
{
    ReduceMaxDuration,
    IncreaseReward,
}
