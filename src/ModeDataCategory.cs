/// <summary>
/// Enum of mode data kinds, from difficulty and player count to records and ad bonus.
/// </summary>
public enum ModeDataCategory {
    游戏难度,
    人数类别,
    召唤类型,
    排行标签,
    模式数据,
    纪录数据,
    广告加成
}
