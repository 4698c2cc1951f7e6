/// <summary>
/// Difficulty enum ordered normal 0, hard 1, easy 2, which is not in order of increasing
/// difficulty.
/// </summary>
public enum DifficultyCategory {
    普通,
    困难,
    简单
}
