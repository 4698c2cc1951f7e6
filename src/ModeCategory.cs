/// <summary>
/// Enum of game modes, with None at 0 followed by melee, team, offline, training and custom kinds.
/// </summary>
public enum ModeCategory {
    None,
    Melee,
    Team,
    OffLine,
    Training,
    Defense,
    Custom,
    Royale,
    MatchCustom
}
