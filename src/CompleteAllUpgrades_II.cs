/*
 * Counts all-upgrades notifications of either kind from any building and completes on the third;
 * the large message shows only when that third one is Active.
 */
using UnityEngine;
using UnityEngine.UI;

// Buy all upgrades of three buildings at some moment 
public class CompleteAllUpgrades_II : Achievement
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
            // Example: two Inactive notices at load and one Active later make three and complete
            // here with the message.
            buildingUpgradesCompleted++;
            if (buildingUpgradesCompleted >= 3)
            {
                CompleteAchievement();
                MessageController.Instance.ShowLargeMessage(message);
            }
        }
        else if (!completed && notificationType == NotificationType.AllUpgradesCompleted_Inactive)
        {
            buildingUpgradesCompleted++;
            if (buildingUpgradesCompleted >= 3)
            {
                CompleteAchievement();
            }
        }
    }
}
