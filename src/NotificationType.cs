/// <summary>
/// Events sent to observers; every kind except BuildingBuilt_Simple comes as an Active and Inactive
/// pair, and Upgrade sends the AllUpgradesCompleted pair.
/// </summary>
public enum NotificationType
{
    BuildingBuilt_Active,
    BuildingRoundCompleted_Active,
    AllUpgradesCompleted_Active,
    UpbgradeCompleted_Active,
    AssesmentCompleted_Active,

    BuildingBuilt_Inactive,
    BuildingRoundCompleted_Inactive,
    AllUpgradesCompleted_Inactive,
    UpbgradeCompleted_Inactive,
    AssesmentCompleted_Inactive,

    CollectMoney_Active,
    CollectMoney_Inactive,

    BuildingBuilt_Simple,
}
