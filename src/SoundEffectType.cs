/// <summary>
/// Sound effect ids in which wind through earth take 9 to 14, so the explicit 15 continues the run
/// and 丢弃 becomes 16.
/// </summary>
public enum SoundEffectType {
    button,
    pop,
    怪物死亡,
    掉血,
    合成,
    卷轴,
    超能元素,
    元素升级,
    无法释放卷轴音效,
    风,
    火,
    雷电,
    金,
    水,
    土,
    点击开箱 = 15,
    丢弃
}
