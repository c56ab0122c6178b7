/*
 * Completes when a round-completed notification arrives and AllBuildingController reports at least
 * three automated buildings; the Active kind also shows the large message, while the Inactive
 * kind, sent after a saved building loads, completes quietly.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteAllTasks_II : Achievement
{
    public override void CompleteAchievement()
    {
        completed = true;
        SwapSprites();
        base.CompleteAchievement();
    }

    public override void OnNotify(NotificationType notificationType)
    {
        if (!completed && notificationType == NotificationType.BuildingRoundCompleted_Active)
        {
            if (AllBuildingController.Instance.BuildingsAutomated() >= 3)
            {
                CompleteAchievement();
                MessageController.Instance.ShowLargeMessage(message);
            }
        }
        else if (!completed && notificationType == NotificationType.BuildingRoundCompleted_Inactive)
        {
            if (AllBuildingController.Instance.BuildingsAutomated() >= 3)
            {
                CompleteAchievement();
            }
        }
    }
}
