/// <summary>
/// Skill sound playback modes numbered from 0: play, loop, force stop and continue.
/// </summary>
public enum SkillSoundCategoryEffect {
    执行 = 0,
    循环,
    强制结束,
    接续
}
