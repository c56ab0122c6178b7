/// <summary>
/// Names the nine pivot points of a rectangle, in three rows of three.
/// </summary>
public enum PivotPresets
{
    TopLeft,
    TopCenter,
    TopRight,

    MiddleLeft,
    MiddleCenter,
    MiddleRight,

    BottomLeft,
    BottomCenter,
    BottomRight,
}
