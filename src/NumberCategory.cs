/// <summary>
/// Enum of player counts: single-player mode at 0, two-player mode at 1.
/// </summary>
public enum NumberCategory {
    单人模式,
    双人模式,
}
