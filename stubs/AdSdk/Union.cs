/*
 * Stand-in for the ad SDK's ByteDance.Union types that the game names and does not hold (not the
 * SDK's code). The ad classes carry no members the game uses; the two listener interfaces are
 * only passed around.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class NativeAd { }
    public sealed class InteractionAd { }
    public sealed class FeedAd { }
    public sealed class ExpressAd { }
    public sealed class DrawFeedAd { }
    public sealed class BannerAd { }
    public sealed class BUSplashAd { }

    public interface ISplashAdInteractionListener { }
    public interface IAppDownloadListener { }

    /// <summary>把不喜欢对话框的回调交给 Java 端；这里没有 Java 端，它只保存监听者</summary>
    public sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        public readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("DislikeInteractionCallback")
        {
            this.listener = listener;
        }
    }
}
