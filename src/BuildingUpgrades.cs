/*
 * Watches every upgrade of a building's repeatable tasks and, whenever any of them notifies,
 * recounts how many are completed; once all are, it passes the same notification type on to the
 * three all-upgrades achievements.
 */
using System.Collections.Generic;
public class BuildingUpgrades : Subject, Observer
{
    private Upgrade[] allUpgrades;
    public BuildingUpgrades(Building building)
    {
        List<Upgrade> allBuildingUpgrades = new List<Upgrade>();
        for (int i = 0; i < building.Tasks.Length; i++)
        {
            if (building.Tasks[i].Repeatable)
            {
                for (int j = 0; j < building.Tasks[i].Upgrades.Length; j++)
                {
                    allBuildingUpgrades.Add(building.Tasks[i].Upgrades[j]);
                    building.Tasks[i].Upgrades[j].AddObserver(this);
                }

            }
        }
        allUpgrades = allBuildingUpgrades.ToArray();

        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllUpgrades_I));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllUpgrades_II));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllUpgrades_III));

        // Checks at once with the Inactive kind, so a building whose upgrades are already all
        // completed earns quietly.
        CheckUpgrades(NotificationType.AllUpgradesCompleted_Inactive);
    }

    public void OnNotify(NotificationType notificationType)
    {
        CheckUpgrades(notificationType);
    }
    private void CheckUpgrades(NotificationType notificationType)
    {
        int upgradesBought = 0;
        for (int i = 0; i < allUpgrades.Length; i++)
        {
            if (allUpgrades[i].Completed)
                upgradesBought++;
        }
        // With no repeatable tasks the list is empty and 0 >= 0 notifies at once.
        if (upgradesBought >= allUpgrades.Length)
        {
            Notify(notificationType);
        }
    }
}
