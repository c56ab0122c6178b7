/*
 * Completes on the first CollectMoney notification of either kind, with no amount check here; only
 * the Active kind also shows the large message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Collect50k : Achievement
{
    public override void CompleteAchievement()
    {
        completed = true;
        SwapSprites();
        base.CompleteAchievement();
    }

    public override void OnNotify(NotificationType notificationType)
    {
        if (!completed && notificationType == NotificationType.CollectMoney_Active)
        {
            CompleteAchievement();
            MessageController.Instance.ShowLargeMessage(message);
        }
        else if (!completed && notificationType == NotificationType.CollectMoney_Inactive)
        {
            CompleteAchievement();
        }
    }

}
