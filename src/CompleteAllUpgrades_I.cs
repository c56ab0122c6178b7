/*
 * Completes on the first all-upgrades notification from any building's BuildingUpgrades; only the
 * Active kind shows the large message, the Inactive kind coming from the check run when a
 * BuildingUpgrades is constructed.
 */
using UnityEngine;
using UnityEngine.UI;

// Buy all upgrades of a building once
public class CompleteAllUpgrades_I : Achievement
{
    public override void CompleteAchievement()
    {
        completed = true;
        SwapSprites();
        base.CompleteAchievement();
    }

    public override void OnNotify(NotificationType notificationType)
    {
        if (!completed && notificationType == NotificationType.AllUpgradesCompleted_Active)
        {
            CompleteAchievement();
            MessageController.Instance.ShowLargeMessage(message);
        }
        else if (!completed && notificationType == NotificationType.AllUpgradesCompleted_Inactive)
        {
            CompleteAchievement();
        }
    }
}
