/// <summary>
/// Enum of unit roles numbered from 1: damage output, control, then support.
/// </summary>
public enum FeaturesCategory {
    伤害输出 = 1,
    控制,
    辅助
}
