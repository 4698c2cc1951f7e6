/// <summary>
/// Enum of drop targets: ground, the candidate slot, or open ground.
/// </summary>
public enum DragDropType {
    地面,
    待选,
    空地
}
