/// <summary>
/// Enum naming where an ad appears: shop, battle, settlement or main screen.
/// </summary>
public enum AdvertisingCategory {
    商店广告,
    战斗广告,
    结算广告,
    主界面广告
}
