using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Completes when any building finishes its first round.
/// </summary>
public class CompleteAllTasks_I : Achievement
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
            CompleteAchievement();
            MessageController.Instance.ShowLargeMessage(message);
        }
        else if (!completed && notificationType == NotificationType.BuildingRoundCompleted_Inactive)
        {
            // Loaded buildings send this notification from BuildingSlot, so a restored save with an
            // automated building re-earns it quietly.
            if (AllBuildingController.Instance.BuildingsAutomated() >= 1)
            {
                CompleteAchievement();
            }
        }
    }
}
