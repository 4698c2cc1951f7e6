/// <summary>
/// Enum of skill release shapes: single target or aura.
/// </summary>
public enum SkillReleaseCategory {
    单体,
    光环
}
