/// <summary>
/// Four treasure boxes, ordinary and deluxe, one pair for sprites and one for scrolls.
/// </summary>
public enum TreasureBoxType {
    普通精灵宝箱,
    豪华精灵宝箱,
    普通卷轴宝箱,
    豪华卷轴宝箱
}
