/*
 * Singleton that gathers the Achievement components under it, finds one by type for subjects to
 * observe, and counts earned achievements to trigger the ending.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour
{
    public static AchievementController Instance;

    private Achievement[] achievements;

    private int achievementsEarned = 0;

    private void Awake()
    {
        Instance = this;
        // Passing true also collects children that are inactive.
        achievements = GetComponentsInChildren<Achievement>(true);
        gameObject.SetActive(false);

        Player.Instance.creditsEarned.Initialise();
    }

    public Achievement GetAchievement(AchievementType achievementType)
    {
        Achievement achievement = null;
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievementType == achievements[i].AchievementType)
            {
                achievement = achievements[i];
                break;
            }
        }
        return achievement;
    }
    public void AchievementEarned()
    {
        achievementsEarned++;
        // From the ninth earned achievement on, each call shows the ending.
        if (achievementsEarned >= 9)
        {
            MessageController.Instance.ShowEnding();
        }
    }
}
