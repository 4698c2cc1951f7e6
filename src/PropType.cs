/// <summary>
/// Enum of four item kinds: gold, diamonds, medals and a monthly card.
/// </summary>
public enum PropType {
    金币,
    钻石,
    奖章,
    月卡
}
