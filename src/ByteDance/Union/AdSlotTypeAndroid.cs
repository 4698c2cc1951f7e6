/*
 * Extension method that converts an AdSlotType into the integer code sent to Android. Banner
 * through Feed map to 1 to 5, RewardVideo to 7, FullScreenVideo to 8 and DrawFeed to 9, so no type
 * maps to 6. Any other value throws NotSupportedException.
 */
using System;

namespace ByteDance.Union
{
    internal static class AdSlotTypeAndroid
    {
        public static int ToAndroid(this AdSlotType type)
        {
            switch (type)
            {
                case AdSlotType.Banner:
                    return 1;
                case AdSlotType.InteractionAd:
                    return 2;
                case AdSlotType.Splash:
                    return 3;
                case AdSlotType.CachedSplash:
                    return 4;
                case AdSlotType.Feed:
                    return 5;
                case AdSlotType.RewardVideo:
                    return 7;
                case AdSlotType.FullScreenVideo:
                    return 8;
                case AdSlotType.DrawFeed:
                    return 9;
                default:
                    throw new NotSupportedException(string.Format("Unknown AdSlotType: {0}", type));
            }
        }
    }
}
