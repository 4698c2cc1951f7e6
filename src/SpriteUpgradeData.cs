public class SpriteUpgradeData
{
    /// <summary>
    /// 唯一ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 卡片
    /// </summary>
    public int Card { get; set; }
    /// <summary>
    /// 金币
    /// </summary>
    public int Gold { get; set; }
    /// <summary>
    /// 攻击力增加值
    /// </summary>
    public float AttackPower { get; set; }
    /// <summary>
    /// 攻击速度增加值
    /// </summary>
    public float AttackSpeed { get; set; }
    /// <summary>
    /// 暴击几率增加值
    /// </summary>
    public float CriticalHitRate { get; set; }
    /// <summary>
    /// 暴击伤害增加值
    /// </summary>
    public float CriticalHitDamage { get; set; }
}
