/*
 * Serializable player state stored inside SavedGame; Tutorial reads FirstTime to decide whether to
 * run.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerData
{
    public string Name;
    public int Credits;
    public int ExpiriencePoints;
    public int CreditsEarned;
    public bool FirstTime;
}
