/// <summary>
/// Enum for the layer a drag targets: air or ground.
/// </summary>
public enum DragCategory {
    空中,
    地面
}
