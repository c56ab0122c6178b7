/*
 * Asset with a building's sprite, name, cost, task data and purchase message.
 */
using UnityEngine;

[CreateAssetMenu()]
public class BuildingData : ScriptableObject
{
    public Sprite Sprite;
    public string Name;
    public int Cost;
    public TaskData[] Tasks;
    public Message BuyBuildingMessage;
}
