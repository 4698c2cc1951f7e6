/// <summary>
/// Shop entry kinds with explicit values 0 to 6 that follow declaration order.
/// </summary>
public enum ShopPointType {
    钻石 = 0,
    金币 = 1,
    精灵宝箱 = 2,
    卷轴宝箱 = 3,
    月卡 = 4,
    奖章 = 5,
    点券 = 6,
}
