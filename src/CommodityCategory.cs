/// <summary>
/// Enum of four shop goods: gold, diamonds, ordinary scrolls and ordinary sprites.
/// </summary>
public enum CommodityCategory {
    金币,
    钻石,
    普通卷轴,
    普通精灵
}
