/*
 * Enum of eight ad slot kinds, running from banner through splash, feed and video to draw feed.
 */
namespace ByteDance.Union
{
    public enum AdSlotType
    {
        Banner,
        InteractionAd,
        Splash,
        CachedSplash,
        Feed,
        RewardVideo,
        FullScreenVideo,
        DrawFeed
    }
}
