using System;
using UnityEngine;

/// <summary>
/// Save format for building slots, nested as slot, building, task and upgrade flags.
/// </summary>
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
    /// <summary>
    /// One flag per upgrade of the task, passed to LoadUpgrade when loading.
    /// </summary>
    public bool[] Upgrades;
}
