/*
 * Callback interface reporting a native ad load as an error, or as an AndroidJavaObject plus a
 * NativeAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface INativeAdListener
    {
        void OnError(int code, string message);

        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }
}
