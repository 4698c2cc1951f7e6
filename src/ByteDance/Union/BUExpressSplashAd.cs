/*
 * All three methods have empty bodies, so on this class setting a listener stores nothing and no
 * callbacks come back, and Dispose frees nothing. Calling them is harmless and has no effect.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class BUExpressSplashAd
    {
        /// <summary>
        /// Set ad display, click and other interaction listeners
        /// </summary>
        /// <param name="listener"> the ad interaction listener</param>
        public void SetSplashInteractionListener(ISplashAdInteractionListener listener)
        {
        }

        /// <summary>
        /// Sets the app download listener.
        /// Note: Webpage ads will not callback.
        /// </summary>
        /// <param name="listener">Listener.</param>
        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
        }
    }
}
