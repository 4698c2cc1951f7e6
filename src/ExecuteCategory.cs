/// <summary>
/// Enum for when an effect runs: once, periodically, or when a bullet hits.
/// </summary>
public enum ExecuteCategory {
    单次,
    周期,
    子弹击中时执行
}
