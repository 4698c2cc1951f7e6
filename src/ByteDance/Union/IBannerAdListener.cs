/*
 * Callback interface reporting a banner ad load as an error code and message, or as a BannerAd.
 */
namespace ByteDance.Union {
    public interface IBannerAdListener {
        void OnError(int code, string message);
        void OnBannerAdLoad(BannerAd ad);

    }
}
