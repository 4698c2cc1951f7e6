/// <summary>
/// Enum of eight reward kinds, from gold to vouchers, with End last at 8.
/// </summary>
public enum RewardType {
    金币,
    战力,
    钻石,
    普通卷轴,
    高级卷轴,
    普通精灵,
    高级精灵,
    点券,
    End
}
