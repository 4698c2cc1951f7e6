/// <summary>
/// Enum of three battle formations, with the square formation at 0.
/// </summary>
public enum GameFormation {
    方阵,
    犄角阵,
    山型阵
}
