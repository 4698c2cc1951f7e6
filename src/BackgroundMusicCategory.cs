/// <summary>
/// Enum picking background music for the start screen or the game screen.
/// </summary>
public enum BackgroundMusicCategory {
    开始界面,
    游戏界面
}
