/*
 * Stand-in for the ad SDK's ByteDance.Union types that the game names and does not hold (not the
 * SDK's code). AdNative loads an express ad at once and hands it to the listener; the ad "shows"
 * blank and reports through its interaction listener that it was shown and then closed after
 * being watched whole. No purchase or licence is involved. The other ad classes carry no members
 * the game uses; the two listener interfaces are only passed around.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class NativeAd { }
    public sealed class InteractionAd { }
    public sealed class FeedAd { }
    /// <summary>加载广告</summary>
    public sealed class AdNative
    {
        public void LoadExpressAd(AdSlotType type, IExpressAdListener listener)
        {
            listener.OnExpressAdLoad(new List<ExpressAd> { new ExpressAd() });
        }
    }

    /// <summary>一条广告：显示（空白）并看完</summary>
    public sealed class ExpressAd
    {
        IInteractionAdInteractionListener listener;

        public void SetExpressInteractionListener(IInteractionAdInteractionListener listener) { this.listener = listener; }

        public void ShowExpressAd()
        {
            listener?.OnAdShow();
            listener?.OnAdDismiss();
        }

        public void Dispose() { listener = null; }
    }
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
