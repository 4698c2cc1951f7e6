/// <summary>
/// Enum of nine scroll effects, running from banning summons to swift summoning.
/// </summary>
public enum ScrollEffectCategory {
    禁止召唤,
    邪恶传送,
    排兵布阵,
    紧急关停,
    超能元素,
    超载输出,
    桃心守护,
    无限降级,
    迅捷召唤
}
