/*
 * Holds the active player profile: spendable credits, experience, lifetime credits earned with
 * their level, saved building slots, assessment results and a list of stored assessment profiles.
 * Each constructor publishes itself as Player.Instance, so creating a Player replaces the current
 * one. One constructor builds a fresh profile, one restores a saved game, and one starts fresh
 * while keeping a saved game's assessment profiles. Credit changes fire MoneyChanged, which
 * PlayerCanvas uses to refresh money and the level bar; experience changes fire ExpirienceChanged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player : Subject
{
    public delegate void OnMoneyChange();
    public delegate void OnExpirienceChange();

    public AssesmentProfile[] AssesmentProfiles = new AssesmentProfile[]{};
    public static Player Instance;
    public OnMoneyChange MoneyChanged;
    public OnExpirienceChange ExpirienceChanged;
    public PlayerData PlayerData
    {
        get
        {
            return playerData;
        }
    }

    public AssesmentResults SavedAssesmentResults
    {
        get
        {
            return savedAssesmentResults;
        }

        set { savedAssesmentResults = value; }
    }

    public SavedAllBuildingSlots SavedAllBuildingSlots
    {
        get
        {
            return savedAllBuildingSlots;
        }

        set { savedAllBuildingSlots = value; }
    }

    public int Money
    {
        get
        {
            return playerData.Credits;
        }
    }

    public CreditsEarned creditsEarned { get; private set; }

    private PlayerData playerData;

    private AssesmentResults savedAssesmentResults;

    private SavedAllBuildingSlots savedAllBuildingSlots;

    public Player(PlayerData playerData)
    {
        Instance = this;

        this.playerData = playerData;

        savedAssesmentResults = new AssesmentResults();
        savedAllBuildingSlots = new SavedAllBuildingSlots();
        savedAllBuildingSlots.SavedBuildingSlots = new SavedBuildingSlot[]{};

        // A fresh profile starts with 10000 spendable credits and no experience, while the
        // lifetime total comes from the passed PlayerData.
        this.playerData.Credits = 10000;
        this.playerData.ExpiriencePoints = 0;
        this.playerData.FirstTime = true;

        creditsEarned = new CreditsEarned();
        creditsEarned.SetCredits(this.playerData.CreditsEarned);

        // The constructor sets PlayerAssessment.Instance.
        new PlayerAssessment();
    }

    public Player(SavedGame savedGame)
    {
        Instance = this;
        playerData = savedGame.playerData;
        savedAssesmentResults = savedGame.SavedAssesmentResults;
        SavedAllBuildingSlots = savedGame.SavedAllBuildingSlots;
        AssesmentProfiles = savedGame.AssesmentProfiles;
        // Replaces PlayerAssessment.Instance with one rebuilt from the saved results.
        PlayerAssessment.LoadAssesmentResults(savedGame.SavedAssesmentResults);

        creditsEarned = new CreditsEarned();
        creditsEarned.SetCredits(playerData.CreditsEarned);
    }

    public Player(SavedGame savedGame, PlayerData playerData)
    {
        Instance = this;

        this.playerData = playerData;

        this.playerData.Credits = 10000;
        this.playerData.ExpiriencePoints = 0;
        this.playerData.FirstTime = true;

        savedAssesmentResults = new AssesmentResults();
        savedAllBuildingSlots = new SavedAllBuildingSlots();
        savedAllBuildingSlots.SavedBuildingSlots = new SavedBuildingSlot[]{};
        // Only the assessment profiles carry over; money, slots and results start fresh as in the
        // first constructor.
        AssesmentProfiles = savedGame.AssesmentProfiles;

        creditsEarned = new CreditsEarned();
        creditsEarned.SetCredits(playerData.CreditsEarned);

        new PlayerAssessment();
    }

    public void AddMoney(int amount)
    {
        // Credits are spendable and go down in SubstractMoney. The lifetime total only grows here
        // and is copied back into playerData so it is kept with the profile.
        playerData.Credits += amount;

        creditsEarned.AddCredits(amount);
        playerData.CreditsEarned = creditsEarned.creditsEarned;

        if (MoneyChanged != null)
            MoneyChanged();
    }

    public void SubstractMoney(int amount)
    {
        playerData.Credits -= amount;

        if (MoneyChanged != null)
            MoneyChanged();
    }

    public bool CanBuy(int amount)
    {
        // Equal amounts pass, so 500 credits can buy at 500.
        if (amount <= playerData.Credits)
            return true;

        return false;
    }

    public void AddExpirience(int amount)
    {
        playerData.ExpiriencePoints += amount;

        if (ExpirienceChanged != null)
            ExpirienceChanged();
    }

    public bool CanExpirienceBuy(int amount)
    {
        if (amount <= playerData.ExpiriencePoints)
            return true;

        return false;
    }

    public void SubstractExpirience(int amount)
    {
        playerData.ExpiriencePoints -= amount;

        if (ExpirienceChanged != null)
            ExpirienceChanged();
    }

    /// <summary>
    /// Restoring only needs the constructor, which sets Instance.
    /// </summary>
    public static void LoadGame(SavedGame savedGame)
    {
        new Player(savedGame);
    }

    public void TutorialFinished()
    {
        playerData.FirstTime = false;
    }

    public void AddAssesmentProfile()
    {
        // Snapshots the current Instance's data and results into a new entry; the list round trip
        // yields an array one longer.
        AssesmentProfile assesmentProfile = new AssesmentProfile();
        assesmentProfile.PlayerData = Instance.PlayerData;
        assesmentProfile.AssesmentResults = Instance.SavedAssesmentResults;

        List<AssesmentProfile> assesmentProfiles = AssesmentProfiles.ToList();
        assesmentProfiles.Add(assesmentProfile);

        AssesmentProfiles = assesmentProfiles.ToArray();
    }
}
