using UnityEngine;

/// <summary>
/// Design data a Task reads; BuildingSprite is the building's picture while the task runs.
/// </summary>
[CreateAssetMenu]
public class TaskData : ScriptableObject
{
    public string Name;
    public Sprite Sprite;
    public Sprite BuildingSprite;
    public int Reward;
    public float Duration;
    public bool Repeatable;
    public UpgradeData[] Upgrades;
}
