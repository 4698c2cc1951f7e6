/// <summary>
/// Enum of paired element states, with each state followed by its negation, such as merged and
/// unmerged.
/// </summary>
public enum ElementStatus {
    合成,
    未合成,
    选择,
    未选择,
    封印,
    未封印,
    互动,
    未互动,
    就绪,
    未就绪
}
