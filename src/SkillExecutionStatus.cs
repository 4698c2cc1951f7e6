/// <summary>
/// Skill run state with explicit values: not executed is 0, executed is 1.
/// </summary>
public enum SkillExecutionStatus {
    未执行 = 0,
    执行 = 1
}
