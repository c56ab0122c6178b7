/*
 * Serializable content of a dialog: title, body, cost, reward text, their sprites and two button
 * labels; Upgrade overwrites Cost and RewardText on its own copy.
 */
using UnityEngine;

[System.Serializable]
public struct Message
{
    public string Title;
    public Sprite Sprite;
    [TextArea]
    public string Text;
    public int Cost;
    public string RewardText;
    public Sprite CostSprite;
    public Sprite RewardSprite;
    public string NegativeButtonText;
    public string AffirmativeButtonText;
}
