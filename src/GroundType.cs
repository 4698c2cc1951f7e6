/// <summary>
/// Enum distinguishing path tiles from tower base tiles.
/// </summary>
public enum GroundType {
    路径,
    塔基
}
