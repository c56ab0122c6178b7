/*
 * Achievement earned once AllBuildingController.Level reaches six, checked on each building-built
 * notification; only the Active kind from a newly bought building shows the large message, the
 * Inactive and Simple kinds complete quietly.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildAllBuildings : Achievement
{
    public override void CompleteAchievement()
    {
        completed = true;
        SwapSprites();
        base.CompleteAchievement();
    }

    public override void OnNotify(NotificationType notificationType)
    {
        if (!completed && notificationType == NotificationType.BuildingBuilt_Active)
        {
            // Each Building constructor raises Level before notifying, so the sixth building
            // passes this check itself.
            if (AllBuildingController.Level >= 6)
            {
                CompleteAchievement();
                MessageController.Instance.ShowLargeMessage(message);
            }
        }
        else if (!completed && notificationType == NotificationType.BuildingBuilt_Inactive)
        {
            if (AllBuildingController.Level >= 6)
            {
                CompleteAchievement();
            }
        }
        else if (!completed && notificationType == NotificationType.BuildingBuilt_Simple)
        {
            if (AllBuildingController.Level >= 6)
            {
                CompleteAchievement();
            }
        }
    }
}
