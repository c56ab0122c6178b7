/*
 * Base for achievements that react to game notifications through OnNotify; completing one swaps
 * its Image to the completed sprite, plays a win sound and counts it in AchievementController.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Achievement : MonoBehaviour, Observer
{
    public AchievementType AchievementType;
    protected bool completed = false;

    [SerializeField]
    protected Message message;
    [SerializeField]
    protected Sprite completedSprite;

    public abstract void OnNotify(NotificationType notificationType);

    public virtual void CompleteAchievement()
    {
        AchievementController.Instance.AchievementEarned();
    }
    protected void SwapSprites()
    {
        GetComponent<Image>().sprite = completedSprite;
        SoundController.PlaySFX("Win");
    }
}
