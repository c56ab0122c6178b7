/*
 * Plays whole games through the Host to check long goals: the tutorial's steps, each achievement
 * and the game's end, assessment profiles, and music muting. The helpers chain Play calls and join
 * every screen they return, so an assertion can find a message or a logged sound from any step,
 * not only the last one. Buy, RunRoundOne and BuyAllUpgrades address buildings by 1-based slot
 * number. RunRoundOne reads each task's MaxDuration from the live building, so its waits follow
 * the game's own data.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GoalTests : GameTest
{
    /// <summary>
    /// Slot numbers on screen start at 1 but BuildingSlot.index starts at 0, so slot 1 is index 0;
    /// First throws if no slot has that index.
    /// </summary>
    private static Building InSlot(int slot) => Object.FindObjectsOfType<BuildingSlot>().First(buildingSlot => buildingSlot.index == slot - 1).Building;

    private static string Buy(int slot, string name) => Play("click Slot " + slot) + Play("click Buy " + name) + Play("click Yes");

    private static string RunRoundOne(int slot)
    {
        string output = Play("click Slot " + slot);
        Task[] tasks = InSlot(slot).Tasks;
        for (int i = 0; i < tasks.Length; i++)
            output += Play("click Task#" + (i + 1)) + Play("wait " + (tasks[i].MaxDuration() + 0.5f).ToString(CultureInfo.InvariantCulture));
        return output + Play("click Building/Close");
    }

    private static string BuyAllUpgrades(int slot)
    {
        string output = Play("click Slot " + slot);
        Task[] tasks = InSlot(slot).Tasks;
        for (int i = 0; i < tasks.Length; i++)
        {
            output += Play("click Task#" + (i + 1));
            // Clicks Upgrade#1 and confirms once for each upgrade the task has.
            foreach (Upgrade upgrade in tasks[i].Upgrades)
                output += Play("click Upgrade#1") + Play("click Yes");
        }
        return output + Play("click Building/Close");
    }

    private static void AssertAchieved(string output, string name)
    {
        Assert.Contains("Canvas/Messages/Large/Window/Title: \"" + name + "\"", output);
        // Single means the win sound played exactly once in all the joined output, so a second
        // achievement earned in the same steps fails the test.
        Assert.Single(Regex.Matches(output, "log: sound: Win"));
        // The sprite name "Achievement " plus the title shows the achievement is drawn as earned;
        // passing true to FindObjectsOfType also finds it while its panel is inactive.
        Assert.Equal("Achievement " + name, Object.FindObjectsOfType<Achievement>(true).Single(achievement => achievement.gameObject.name == name).GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TutorialLeadsAFirstTimePlayerToTheEndAndNeverReturns()
    {
        NewGame("Ana");
        // After the two Next clicks no step is shown: the tutorial waits until the player clicks
        // slot 1.
        Assert.DoesNotContain("Tutorial/Step", Play("click Next", "click Next"));
        Assert.Contains("Tutorial/Step 3/Text", Play("click Slot 1"));
        Assert.Contains("Tutorial/Step 4/Text", Play("click Next", "click Buy Farm", "click Yes"));
        Assert.Contains("Tutorial/Step 5/Text", Play("click Next", "click Slot 1"));
        Assert.Contains("Tutorial/Step 6/Text", Play("click Next", "click Task#1", "wait 4.5"));
        Assert.Contains("Tutorial/Step 7/Text", Play("click Next", "click Task#2", "wait 6.5", "click Task#3", "wait 8.5"));

        // The last Next ends the tutorial, and the saved data now says FirstTime is false.
        Assert.DoesNotContain("Tutorial/", Play("click Next"));
        Assert.False(SaveSystem.LoadData().playerData.FirstTime);
        Assert.True(Timer.saveTimer);

        Host.Start();
        // A loaded game skips the tutorial but still autosaves.
        Assert.DoesNotContain("Tutorial/", Play("click Load Game", "wait 1"));
        Assert.True(Timer.saveTimer);
    }

    [Fact]
    public void EachAchievementCompletesOnItsEventAndAllNineEndTheGame()
    {
        NewGame("Ana");
        Player.Instance.AddMoney(40000);
        Buy(1, "Farm");
        AssertAchieved(RunRoundOne(1), "First Round");
        AssertAchieved(BuyAllUpgrades(1), "Upgraded");
        Player.Instance.AddMoney(200000);
        // The credit goal is checked on a later frame, so a short wait is needed before it shows.
        AssertAchieved(Play("wait 0.1"), "Collect 50k");
        Player.Instance.AddMoney(2000000);

        // Buildings two to five earn nothing, and the sixth gives Six Buildings. The large credit
        // grant before this also raises the level, which buying later buildings needs.
        Assert.DoesNotContain("sound: Win", Buy(2, "Workshop") + Buy(3, "Bakery") + Buy(4, "School") + Buy(5, "Laboratory"));
        AssertAchieved(Buy(6, "Studio"), "Six Buildings");
        RunRoundOne(2);
        AssertAchieved(RunRoundOne(3), "Three Working");
        BuyAllUpgrades(2);
        AssertAchieved(BuyAllUpgrades(3), "Three Upgraded");
        RunRoundOne(4);
        RunRoundOne(5);
        AssertAchieved(RunRoundOne(6), "Six Working");
        BuyAllUpgrades(4);
        BuyAllUpgrades(5);
        AssertAchieved(BuyAllUpgrades(6), "Six Upgraded");
        // Eight achievements are not enough to end the game.
        Assert.DoesNotContain("Canvas/Messages/End", Host.Screen());

        // Notifies the assessment achievement directly instead of playing an assessment; once it
        // arrives, the end message appears with it.
        AchievementController.Instance.GetAchievement(AchievementType.CompleteAssesment).OnNotify(NotificationType.AssesmentCompleted_Active);
        string screen = Play("wait 0.1");
        AssertAchieved(screen, "Assessed");
        Assert.Contains("Canvas/Messages/End/Text", screen);

        Player.Instance.TutorialFinished();
        SaveSystem.Save_Game();
        Host.Start();
        screen = Play("click Load Game", "click Achievements");

        // Counts achievement entries whose sprite is an "Achievement ..." name other than
        // "Achievement Locked".
        Assert.Equal(8, Regex.Matches(screen, "Canvas/Achievements/[^:]*: <Achievement (?!Locked)").Count);
        // Achievements restored from the save show no message and play no sound again.
        Assert.DoesNotContain("Canvas/Messages/Large", screen);
        Assert.DoesNotContain("sound: Win", screen);
    }

    [Fact]
    public void ALoadedBuildingStillInRoundOneEarnsNoRoundAchievement()
    {
        NewGame("Ana");
        Buy(1, "Farm");
        Player.Instance.TutorialFinished();
        SaveSystem.Save_Game();
        Host.Start();

        // A building saved while still in round one loads without earning First Round.
        Assert.Contains("Canvas/Achievements/First Round: <Achievement Locked>", Play("click Load Game", "click Achievements"));
    }

    [Fact]
    public void ProfilesListTheirTopThreeRolesAndShowARole()
    {
        NewGame("Ana");
        for (int i = 0; i < 5; i++)
            PlayerAssessment.Instance.AddPoint(RolePoint.Realistic);
        for (int i = 0; i < 3; i++)
            PlayerAssessment.Instance.AddPoint(RolePoint.Investigative);
        for (int i = 0; i < 7; i++)
            PlayerAssessment.Instance.AddPoint(RolePoint.Artistic);
        // The points are saved with SaveAssesment before the profile is added and the game saved.
        PlayerAssessment.SaveAssesment();
        Player.Instance.AddAssesmentProfile();
        SaveSystem.Save_Game();
        Host.Start();

        string screen = Play("click Load Game", "click Profiles");
        Assert.Contains("Canvas/Profiles/List/Profile/Name: \"Ana\"", screen);
        Assert.Contains("Canvas/Profiles/List/Profile/Role Image 1: <Artistic>", screen);
        Assert.Contains("Canvas/Profiles/List/Profile/Role Image 2: <Realistic>", screen);
        Assert.Contains("Canvas/Profiles/List/Profile/Role Image 3: <Investigative>", screen);

        screen = Play("click Profile");
        Assert.Contains("Canvas/Profiles/Results/Role 1/Label: \"Artistic\"", screen);
        Assert.Contains("Canvas/Profiles/Results/Role 2/Label: \"Realistic\"", screen);
        Assert.Contains("Canvas/Profiles/Results/Role 3/Label: \"Investigative\"", screen);

        // Role 2 is the second-highest role, Realistic with 5 points.
        screen = Play("click Role 2");
        Assert.Contains("Canvas/Profiles/Results/Detail/Role Title: \"Realistic\"", screen);
        Assert.Contains("Canvas/Profiles/Results/Detail/Role Text: \"Likes practical work", screen);
    }

    [Fact]
    public void MusicMutesAcrossScenesAndClicksPlayTheirSound()
    {
        // Runs in the main menu before any game; the stubbed AudioSource logs the click as "sound:
        // Click".
        string output = Host.Run("click Music");
        Assert.Contains("Menu/Main/Music: [button] <Music Off>", output);
        Assert.Contains("log: sound: Click", output);

        NewGame("Ana");
        // musicAudio is static, so the mute set in the menu carries into the game scene.
        Assert.True(SoundController.musicAudio.mute);
        output = Play("click Menu");
        Assert.Contains("Menu/Main/Music: [button] <Music Off>", output);
        // Back in the menu, muted music plays no "sound: Music".
        Assert.DoesNotContain("sound: Music", output);

        Assert.Contains("Menu/Main/Music: [button] <Music On>", Host.Run("click Music"));
        Assert.False(SoundController.musicAudio.mute);
    }
}
