/// <summary>
/// Enum of five monster sound sets, each named after a void-themed monster.
/// </summary>
public enum MonsterSoundCategory {
    虚空大领主,
    虚空禁锢者,
    虚空掠夺者,
    虚空召唤者,
    虚空纠结者
}
