/// <summary>
/// 商店奖励数据
/// </summary>
public class ShopRewardData
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// （1，道具，2，故事，3，精灵，4，货币，5，卷轴，6，徽章，7，随机，8，月卡）
    /// </summary>
    public int RewardType { get; set; }
    /// <summary>
    /// 品质（1，普通，2，稀有，3，传说，4，神话）
    /// </summary>
    public int Quality { get; set; }
    /// <summary>
    /// 数量
    /// </summary>
    public int Count { get; set; }
    /// <summary>
    /// 是否新获得
    /// </summary>
    public bool IsNew { get; set; }
    /// <summary>
    /// 是否升级
    /// </summary>
    public bool IsLevelUp { get; set; }
    /// <summary>
    /// 图片地址
    /// </summary>
    public string Icon { get; set; }
}
