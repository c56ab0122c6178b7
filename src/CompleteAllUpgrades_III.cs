/*
 * Counts all-upgrades notifications of either kind from any building and completes on the sixth;
 * the large message shows only when that sixth one is Active.
 */
using UnityEngine;
using UnityEngine.UI;

// Buy all upgrades of six buildings at some moment 
public class CompleteAllUpgrades_III : Achievement
{
    int buildingUpgradesCompleted;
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
            // Example: five Inactive notices at load and one Active later make six and complete
            // here with the message.
            buildingUpgradesCompleted++;
            if (buildingUpgradesCompleted >= 6)
            {
                CompleteAchievement();
                MessageController.Instance.ShowLargeMessage(message);
            }
        }
        else if (!completed && notificationType == NotificationType.AllUpgradesCompleted_Inactive)
        {
            buildingUpgradesCompleted++;
            if (buildingUpgradesCompleted >= 6)
            {
                CompleteAchievement();
            }
        }
    }
}
