/*
 * Tracks lifetime credits earned and turns the total into a level through a threshold table.
 * Observers are notified once the total reaches 50000, and the player canvas plays its fade
 * whenever the level changes.
 */
using UnityEngine;

public class CreditsEarned : Subject
{
    /// <summary>
    /// The level is the first index whose threshold exceeds the total; int.MaxValue closes the
    /// table.
    /// </summary>
    public int[] thresholds =
        {
            0, 60000, 80000, 110000, 150000, 200000, 260000, 330000, int.MaxValue
        };

    public int level;
    public int creditsEarned { get; private set; }

    public void Initialise()
    {
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.EarnMoney));

        if(creditsEarned >= 50000)
        {
            Notify(NotificationType.CollectMoney_Inactive);
        }
    }

    public void AddCredits(int amount)
    {
        creditsEarned += amount;

        CalculateLevel();

        if(creditsEarned >= 50000)
            Notify(NotificationType.CollectMoney_Active);
    }

    public void SetCredits(int value)
    {
        creditsEarned = value;

        CalculateLevel();

        if(creditsEarned >= 50000)
        {
            Notify(NotificationType.CollectMoney_Inactive);
        }
    }

    private void CalculateLevel()
    {
        int levelBefore = level;

        for(int i = 0; i < thresholds.Length; i++)
        {
            if(creditsEarned < thresholds[i] )
            {
                level = i;
                break;
            }
        }

        if(levelBefore != level && PlayerCanvas.Instance != null)
            PlayerCanvas.Instance.StartFade();
    }

    public float ExpBarPercent()
    {
        CalculateLevel();
        // Gives the fraction of the way through the current level: 70000 gives level 2 and (70000
        // - 60000) / (80000 - 60000) = 0.5.
        return (float)(creditsEarned - thresholds[level -1]) / (thresholds[level] - thresholds[level - 1]);
    }
}
