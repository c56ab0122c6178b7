/*
 * Asset describing one upgrade; Upgrade copies it and scales Cost by AllBuildingController.Level.
 */
using UnityEngine;

[CreateAssetMenu]
public class UpgradeData : ScriptableObject
{
    public Sprite Sprite;
    public Sprite RewardSprite;
    public string Name;
    public int Cost;
    public UpgradeType UpgradeType;
    public float Power;
    public Message Message;
}
