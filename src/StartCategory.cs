/// <summary>
/// Enum of start choices: start, continue, or start a new game.
/// </summary>
public enum StartCategory {
    开始游戏,
    继续游戏,
    新开游戏
}
