/*
 * Completes on the first assessment-completed notification; the Active kind also shows the large
 * message, the Inactive kind completes quietly.
 */
using UnityEngine;
using UnityEngine.UI;
public class CompleteAssesment : Achievement
{
    public override void CompleteAchievement()
    {
        // Set before anything else so later notifications are ignored.
        completed = true;
        SwapSprites();
        base.CompleteAchievement();
    }
    public override void OnNotify(NotificationType notificationType)
    {
        if (!completed && notificationType == NotificationType.AssesmentCompleted_Active)
        {
            CompleteAchievement();
            MessageController.Instance.ShowLargeMessage(message);
        }
        else if (!completed && notificationType == NotificationType.AssesmentCompleted_Inactive)
        {
            CompleteAchievement();
        }
    }
}
