/// <summary>
/// Enum of four target choices: front row, strategy, strongest enemy or random.
/// </summary>
public enum AttackStrategy {
    前排,
    策略,
    强敌,
    随机
}
