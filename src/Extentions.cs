using UnityEngine;

public static class Extentions
{
    /// <summary>
    /// Applies compound growth once per level: 100 at level 2 with multiplier 0.1 gives 100, 110,
    /// 121.
    /// </summary>
    public static int LevelAdjusted(this int baseValue, int level, float multiplier)
    {
        float adjustedFloat = (float)baseValue;

        for(int i = 0; i < level; i++)
        {
            adjustedFloat = adjustedFloat + (adjustedFloat * multiplier);
        }

        return Mathf.RoundToInt(adjustedFloat);
    }
}
