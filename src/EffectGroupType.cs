/// <summary>
/// Enum grouping visual effects into boss skill, element skill and bullet effects.
/// </summary>
public enum EffectGroupType {
    首领技能特效,
    元素技能特效,
    子弹特效
}
