/// <summary>
/// 兑换码
/// </summary>
public class ExchangeCode
{
    public int Id { get; set; }

    /// <summary>
    /// 兑换码
    /// </summary>
    public string PromotionCode { get; set; }

    /// <summary>
    /// 奖品类别（1 钻石）
    /// </summary>
    public int AwardCategory { get; set; }

    /// <summary>
    /// 奖品数量
    /// </summary>
    public int AwardCount { get; set; }
}
