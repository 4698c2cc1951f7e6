/// <summary>
/// Enum of two skill effect forms: will form and energy burst.
/// </summary>
public enum SkillEffectCategory {
    意志形态,
    能量爆发
}
