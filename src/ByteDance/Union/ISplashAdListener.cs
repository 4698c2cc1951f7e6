/*
 * Callback interface reporting a splash ad load as an error code and message, or as a BUSplashAd.
 */
namespace ByteDance.Union {
    public interface ISplashAdListener {
        void OnError(int code, string message);
        void OnSplashAdLoad(BUSplashAd ad);
    }
}
