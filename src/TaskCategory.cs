/// <summary>
/// Task progress states: incomplete, complete, then reward claimed.
/// </summary>
public enum TaskCategory {
    未完成,
    已完成,
    已领取
}
