/*
 * Stores the whole game in one JSON file through Unity's JsonUtility. Save_Game first rebuilds the
 * player's list of occupied building slots from the scene. It then copies the player's data,
 * assessment results, slots and profiles into a SavedGame and writes that to the file. LoadGame
 * reads the file back and passes it to Player.LoadGame; callers should check SaveExists first,
 * because reading a missing file throws.
 */
using System;
using UnityEngine;

[Serializable]
public struct SavedAllBuildingSlots
{
    public SavedBuildingSlot[] SavedBuildingSlots;
}

[Serializable]
public struct SavedBuildingSlot
{
    public int Index;
    public SavedBuilding SavedBuilding;
}

[Serializable]
public struct SavedBuilding
{
    public string BuildingName;
    public int ActiveTaskIndex;
    public int Round;

    public SavedTask[] SavedTasks;
}

[Serializable]
public struct SavedTask
{
    public int Index;
    public bool Unlocked;
    public bool Completed;
    public float CompletionPercent;
    public int Round;
    public bool[] Upgrades;
}

[Serializable]
public struct SavedGame
{
    public PlayerData playerData;
    public AssesmentResults SavedAssesmentResults;
    public SavedAllBuildingSlots SavedAllBuildingSlots;
    public AssesmentProfile[] AssesmentProfiles;
}

/// <summary>
/// Writes and reads the whole game as one JSON file under persistentDataPath.
/// </summary>
public static class SaveSystem
{
    private static string SavePath
    {
        // The same path is used for writing, reading and the existence check, so all three always
        // refer to one file.
        get { return System.IO.Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    /// <summary>
    /// Stores the occupied slots in the player first, so the file holds the buildings as they are.
    /// </summary>
    public static void Save_Game()
    {
        var savedBuildingSlots = new System.Collections.Generic.List<SavedBuildingSlot>();
        // Passing true also takes slots on inactive objects; unoccupied slots are skipped, so the
        // saved array holds only built slots, each carrying its own Index.
        foreach (BuildingSlot buildingSlot in AllBuildingController.Instance.GetComponentsInChildren<BuildingSlot>(true))
        {
            if (buildingSlot.Occupied)
                savedBuildingSlots.Add(buildingSlot.SaveSlot());
        }
        Player.Instance.SavedAllBuildingSlots = new SavedAllBuildingSlots { SavedBuildingSlots = savedBuildingSlots.ToArray() };

        SavedGame savedGame = new SavedGame
        {
            playerData = Player.Instance.PlayerData,
            SavedAssesmentResults = Player.Instance.SavedAssesmentResults,
            SavedAllBuildingSlots = Player.Instance.SavedAllBuildingSlots,
            AssesmentProfiles = Player.Instance.AssesmentProfiles
        };
        // WriteAllText replaces any earlier save completely rather than merging with it.
        System.IO.File.WriteAllText(SavePath, JsonUtility.ToJson(savedGame));
    }

    public static bool SaveExists()
    {
        return System.IO.File.Exists(SavePath);
    }

    public static SavedGame LoadData()
    {
        return JsonUtility.FromJson<SavedGame>(System.IO.File.ReadAllText(SavePath));
    }

    public static void LoadGame()
    {
        Player.LoadGame(LoadData());
    }
}
