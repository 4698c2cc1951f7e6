/// <summary>
/// Enum of global RPC payloads that sync formation, scrolls, or bonuses.
/// </summary>
public enum GlobRpcType {
    同步阵法,
    同步卷轴,
    同步加成
}
