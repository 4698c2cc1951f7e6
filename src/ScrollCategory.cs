/// <summary>
/// Scroll kinds numbered from 1: disruptive, rescue and strategic.
/// </summary>
public enum ScrollCategory {
    干扰型 = 1,
    救场型,
    策略型
}
