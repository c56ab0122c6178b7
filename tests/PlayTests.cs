/*
 * Plays the Farm in slot 1 through the Host to check buying, the building panel, task timing and
 * unlocking, upgrades, level-ups, autosave and loading. The Farm's three tasks appear to take 4, 6
 * and 8 seconds: the waits of 4.5, 6.5 and 8.5 each finish one, and together they make the "18"
 * shown as Duration. A finished round pays 6000 credits on top of the starting 10000.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    private static string BuyFarm()
    {
        NewGame("Ana");
        // Confirming with Yes is needed; the purchase only happens after the confirmation dialog.
        return Play("click Slot 1", "click Buy Farm", "click Yes");
    }

    private static string RunFirstRound()
    {
        // Each wait is half a second longer than its task, so every task ends before the next
        // click.
        return Play("click Slot 1", "click Task#1", "wait 4.5", "click Task#2", "wait 6.5", "click Task#3", "wait 8.5");
    }

    /// <summary>
    /// The first slot found is the one with the Farm.
    /// </summary>
    private static Building Farm => Object.FindObjectsOfType<BuildingSlot>()[0].Building;

    /// <summary>
    /// Escape makes brackets and slashes in the text match literally.
    /// </summary>
    private static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

    [Fact]
    public void BuyingPlacesTheBuildingAndSavesButNeedsTheLevel()
    {
        NewGame("Ana");
        Assert.Contains("Canvas/Buy/Buy Farm: [button]", Play("click Slot 1"));
        Assert.Contains("Canvas/Messages/Small/Window/Cost/Cost Text: \"1\"", Play("click Buy Farm"));

        string screen = Play("click Yes");

        Assert.Contains("Canvas/Map/Slot 1: [button] <Farm - Clear the field>", screen);
        Assert.DoesNotContain("Canvas/Buy/", screen);
        Assert.Equal("Farm", Assert.Single(SaveSystem.LoadData().SavedAllBuildingSlots.SavedBuildingSlots).SavedBuilding.BuildingName);

        screen = Play("click Slot 2", "click Buy Workshop", "click Yes");

        // Workshop needs a higher level than 1, so it is refused, the slot stays Land, and the
        // level is unchanged.
        Assert.Contains("Canvas/Messages/Large/Window/Title: \"Level too low\"", screen);
        Assert.Contains("Canvas/Map/Slot 2: [button] <Land>", screen);
        Assert.Equal(1, AllBuildingController.Level);
    }

    [Fact]
    public void BuildingPanelShowsNameStatsAndLockedTasks()
    {
        BuyFarm();

        string screen = Play("click Slot 1");

        Assert.Contains("Canvas/Building/Name: \"Farm\"", screen);
        Assert.Contains("Canvas/Building/Picture: <Farm - Clear the field>", screen);
        Assert.Contains("Canvas/Building/Reward: \"6000\"", screen);
        Assert.Contains("Canvas/Building/Duration: \"18\"", screen);
        Assert.Equal(3, Count(screen, "Canvas/Building/Tasks/Task: [button]"));
        // Only the first task is open; the other two carry a lock.
        Assert.Equal(2, Count(screen, "/LockCover: <Lock>"));
    }

    [Fact]
    public void TasksUnlockInTurnAndTheFirstRoundAutomatesTheBuilding()
    {
        BuyFarm();
        string screen = Play("click Slot 1", "click Task#1", "wait 2");
        // After 2 s of the 4 s first task, the bar is at 0.50.
        Assert.Contains("ProgressBar: <Bar> 0.50 full", screen);

        screen = Play("wait 2.5");
        // At 4.5 s the first task is done and unlocks the second, leaving one lock.
        Assert.Equal(1, Count(screen, "/LockCover: <Lock>"));

        screen = Play("click Task#2", "wait 6.5", "click Task#3", "wait 8.5");

        // The round pays 6000, so 10000 becomes 16000 and Round becomes 2.
        Assert.Contains("Canvas/HUD/Money: \"16000\"", screen);
        Assert.Equal(2, Farm.Round);
        // From round two the building runs by itself: the slot picture moves on to the next task.
        Assert.Contains("Canvas/Map/Slot 1: [button] <Farm - Sow seeds>", Play("wait 5"));
        // 5 + 14 = 19 s covers another 18 s round, so 16000 becomes 22000.
        Assert.Contains("Canvas/HUD/Money: \"22000\"", Play("wait 14"));
    }

    [Fact]
    public void UpgradesChangeTheTaskAndNeedTheCredits()
    {
        BuyFarm();
        string screen = Play("click Slot 1", "click Task#3");
        Assert.Equal(2, Count(screen, "Canvas/Building/Upgrades/Row/Upgrade: <Card> [button]"));
        Assert.Contains("CanBeBought/CostImage/CostText: \"5000\"", screen);

        screen = Play("click Upgrade#2", "click Yes");

        // The second upgrade of task 3 costs 5000, so 10000 drops to 5000, and it raises the
        // reward from 6000 to 7500.
        Assert.Equal(5000, Player.Instance.Money);
        Assert.Contains("Canvas/Building/Reward: \"7500\"", screen);
        Assert.Contains("Canvas/Building/Upgrades/Row/Upgrade/BoughtCover: <Bought>", screen);
        // The remaining upgrade cuts the duration from 18 to 15 and leaves 1000 credits, so it
        // cost 4000.
        Assert.Contains("Canvas/Building/Duration: \"15\"", Play("click Upgrade", "click Yes"));

        screen = Play("click Task#2", "click Upgrade", "click Yes");

        Assert.Contains("Canvas/Messages/Large/Window/Title: \"Not enough credits\"", screen);
        // A refused purchase leaves the credits at 1000.
        Assert.Equal(1000, Player.Instance.Money);
    }

    [Fact]
    public void HudFollowsCreditsAndTheStarPlaysOnEveryLevelUp()
    {
        NewGame("Ana");
        Player.Instance.AddMoney(70000);

        string screen = Play("wait 0.1");

        Assert.Contains("Canvas/HUD/Money: \"80000\"", screen);
        Assert.Contains("Canvas/HUD/Level: \"2\"", screen);
        // The bar reads 0.50 like CreditsEarned at 70000 in RuleTests, so the starting 10000
        // credits do not count toward the level.
        Assert.Contains("Canvas/HUD/Exp: <Exp> 0.50 full", screen);
        Assert.DoesNotContain("Star: <Star> alpha 1.00", screen);
        // The star is not full at 0.1 s but is full within 15 s.
        Assert.Contains("Star: <Star> alpha 1.00", Play("wait 15"));

        Player.Instance.AddMoney(10000);
        // Earning 80000 stays at level 2, so no star plays.
        Assert.DoesNotContain("Star: <Star> alpha 1.00", Play("wait 0.1"));
    }

    [Fact]
    public void AutosaveAndLoadGameRestoreTheCity()
    {
        BuyFarm();
        RunFirstRound();
        Play("click Task#3", "click Upgrade#2", "click Yes", "wait 3");
        Player.Instance.TutorialFinished();
        Timer.saveTimer = true;
        // No save by 27 s after the timer is switched on, but one after 30 s: the autosave falls
        // between.
        Play("wait 27");
        Assert.False(SaveSystem.LoadData().SavedAllBuildingSlots.SavedBuildingSlots[0].SavedBuilding.SavedTasks[2].Upgrades[1]);
        Play("wait 3");
        SavedGame saved = SaveSystem.LoadData();

        Host.Start();
        string screen = Play("click Load Game");

        Assert.Equal(saved.playerData.Credits, Player.Instance.Money);
        Assert.Contains("Canvas/HUD/Money: \"" + saved.playerData.Credits + "\"", screen);
        Assert.DoesNotContain("Tutorial/", screen);
        Assert.True(Farm.Tasks[2].Upgrades[1].Completed);
        SavedBuilding loaded = Farm.SaveBuilding();
        SavedBuilding before = saved.SavedAllBuildingSlots.SavedBuildingSlots[0].SavedBuilding;
        Assert.Equal(before.Round, loaded.Round);
        Assert.Equal(before.ActiveTaskIndex, loaded.ActiveTaskIndex);
        Assert.Equal(before.SavedTasks.Select(task => task.CompletionPercent), loaded.SavedTasks.Select(task => task.CompletionPercent));
        Assert.True(Timer.saveTimer);

        Play("wait 18");
        // One automated 18 s round pays the upgraded reward of 7500.
        Assert.Equal(saved.playerData.Credits + 7500, Player.Instance.Money);
    }

    [Fact]
    public void RoundOneRunsOnlyUnlockedTasksAndNeverRestartsOne()
    {
        BuyFarm();
        Play("click Slot 1", "click Task#2", "wait 1");
        // Task 2 is still locked, so clicking it does not start it.
        Assert.Equal(0, Farm.Tasks[1].SaveTask().CompletionPercent);

        // The second click at 2 s does not restart task 1: it completes at 4.5 s, past its 4 s.
        Play("click Task#1", "wait 2", "click Task#1", "wait 2.5");
        Assert.True(Farm.Tasks[0].SaveTask().Completed);

        Play("click Task#1", "wait 1");
        // A completed round-one task clicked again stays at 1 and does not start a new round.
        Assert.Equal(1, Farm.Tasks[0].SaveTask().CompletionPercent);
        Assert.Equal(1, Farm.Round);
    }

    [Fact]
    public void ABoughtDurationUpgradeShortensTheTask()
    {
        BuyFarm();
        Play("click Slot 1", "click Task#3", "click Upgrade#1", "click Yes");

        Play("click Task#1", "wait 4.5", "click Task#2", "wait 6.5", "click Task#3", "wait 5.5");

        // Task 3 finishes within 5.5 s instead of 8, so the round closes.
        Assert.Equal(2, Farm.Round);
    }

    [Fact]
    public void ALoadedHalfDoneTaskKeepsItsProgressUntilClicked()
    {
        BuyFarm();
        Play("click Slot 1", "click Task#1", "wait 2");
        Player.Instance.TutorialFinished();
        SaveSystem.Save_Game();
        Host.Start();

        Play("click Load Game", "click Slot 1", "wait 1");
        // A loaded half-done task stays at 0.5 during the wait because it was not clicked.
        Assert.Equal(0.5f, Farm.Tasks[0].SaveTask().CompletionPercent, 2);
        Assert.False(Farm.Tasks[1].SaveTask().Unlocked);

        Play("click Task#1", "wait 2.5");
        // 0.5 of 4 s plus 2.5 s passes 4 s, so task 1 completes and unlocks task 2.
        Assert.True(Farm.Tasks[1].SaveTask().Unlocked);
    }

    [Fact]
    public void BuyingEveryUpgradeOfTheRepeatableTasksCompletesTheUpgradeAchievement()
    {
        BuyFarm();
        Player.Instance.AddMoney(20000);

        string screen = Play("click Slot 1", "click Task#3", "click Upgrade#1", "click Yes", "click Upgrade", "click Yes");
        // Both upgrades of task 3 are not enough; the achievement needs task 2's upgrade too.
        Assert.DoesNotContain("Title: \"Upgraded\"", screen);

        screen = Play("click Task#2", "click Upgrade", "click Yes");
        Assert.Contains("Canvas/Messages/Large/Window/Title: \"Upgraded\"", screen);
    }
}
