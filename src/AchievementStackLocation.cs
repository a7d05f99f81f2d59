/// <summary>
/// Names the four screen corners with fixed values 0 to 3, so each corner's stored number stays the
/// same if the members are reordered.
/// </summary>
public enum AchievementStackLocation
{
    TopLeft = 0,
    TopRight = 1,
    BottomLeft = 2,
    BottomRight = 3,
}
