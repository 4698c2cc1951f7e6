/*
 * Wraps an Android ad object so that C# can show its dislike dialog and register a listener, which
 * is passed to Java wrapped in a DislikeInteractionCallback.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        /// <summary>
        /// Only code in the same assembly can build one.
        /// </summary>
        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            var android = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", android);
        }
    }
}
