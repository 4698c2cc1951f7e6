/// <summary>
/// Enum telling whether a summon creates an element or a sprite.
/// </summary>
public enum CallCreateCategory {
    元素创建,
    精灵创建
}
