/*
 * Serializable records that pair a player's data with assessment results; role scores and their
 * keys are kept as two plain arrays, a form JsonUtility can serialize.
 */
using UnityEngine;


[System.Serializable]
public struct AssesmentProfile
{
    public PlayerData PlayerData;
    public AssesmentResults AssesmentResults;
}

[System.Serializable]
public struct AssesmentResults
{
    public bool seenIntro;
    public int[] completedQuestionsIndexes;
    public int[] roleScores;
    public string[] roleScoresKeys;
}
