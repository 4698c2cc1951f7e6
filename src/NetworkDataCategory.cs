/// <summary>
/// Enum of synced events: gem creation, removal and state, health change, monster removal, scroll
/// use.
/// </summary>
public enum NetworkDataCategory {
    创建宝石,
    移除宝石,
    修改宝石状态,
    血量变换,
    移除怪物,
    使用卷轴
}
