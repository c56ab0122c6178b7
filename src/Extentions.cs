/*
 * Extension helpers that compound an integer by a per-level multiplier and set a RectTransform's
 * pivot or anchors from a preset whose index maps to a 3 by 3 grid.
 */
using UnityEngine;

public static class Extentions
{
    public static int LevelAdjusted(this int baseValue, int level, float multiplier)
    {
        float adjustedFloat = baseValue;

        // Compounds once per level, so the result is baseValue * (1 + multiplier)^level, rounded.
        // For example, 100 at level 2 with 0.1 gives 110, then 121. Level 0 or below returns
        // baseValue.
        for(int i = 0; i < level; i++)
        {
            adjustedFloat = adjustedFloat + (adjustedFloat * multiplier);
        }

        return Mathf.RoundToInt(adjustedFloat);
    }

    public static void SetPivot(this RectTransform source, PivotPresets preset)
    {
        source.pivot = PresetPoint((int)preset);
    }

    /// <summary>
    /// Presets run left to right, top to bottom: column gives x 0, 0.5 or 1, row gives y 1, 0.5 or 0.
    /// </summary>
    private static Vector2 PresetPoint(int preset)
    {
        return new Vector2(preset % 3 * 0.5f, 1 - preset / 3 * 0.5f);
    }

    public static void SetAnchor(this RectTransform source, AnchorPresets allign, float offsetX = 0, float offsetY = 0)
    {
        // The grid point is used only by presets outside the stretch cases, which put both anchors
        // on that point; index 6 gives (0, 0).
        Vector2 point = PresetPoint((int)allign);
        (Vector2 min, Vector2 max) = allign switch
        {
            AnchorPresets.BottomStretch => (new Vector2(0, 0), new Vector2(1, 0)),
            AnchorPresets.VertStretchLeft => (new Vector2(0, 0), new Vector2(0, 1)),
            AnchorPresets.VertStretchRight => (new Vector2(1, 0), new Vector2(1, 1)),
            AnchorPresets.VertStretchCenter => (new Vector2(0.5f, 0), new Vector2(0.5f, 1)),
            AnchorPresets.HorStretchTop => (new Vector2(0, 1), new Vector2(1, 1)),
            AnchorPresets.HorStretchMiddle => (new Vector2(0, 0.5f), new Vector2(1, 0.5f)),
            AnchorPresets.HorStretchBottom => (new Vector2(0, 0), new Vector2(1, 0)),
            AnchorPresets.StretchAll => (new Vector2(0, 0), new Vector2(1, 1)),
            _ => (point, point),
        };
        source.anchorMin = min;
        source.anchorMax = max;
        // Replaces the current position, so a caller that wants to keep an axis passes its present
        // value, as MessageController does with y.
        source.anchoredPosition = new Vector2(offsetX, offsetY);
    }
}
