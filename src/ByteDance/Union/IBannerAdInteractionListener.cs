/*
 * Callback interface for banner ad clicks and shows, each passed an int type code.
 */
namespace ByteDance.Union {
    public interface IBannerAdInteractionListener {
        void OnAdClicked(int type);
        void OnAdShow(int type);
    }
}
