/// <summary>
/// Where a scroll may be used: everywhere, only in competitive play, nowhere, or with element
/// summoning.
/// </summary>
public enum ScrollUsageCategory {
    全部可用,
    竞技可用,
    禁止使用,
    元素召唤可用
}
