/// <summary>
/// Enum of the two sides, with the player at 0 and the computer at 1.
/// </summary>
public enum CampType {
    玩家,
    电脑
}
