/*
 * Callback interface reporting an interaction ad load as an error code and message, or as an
 * InteractionAd.
 */
namespace ByteDance.Union {
    public interface IInteractionAdListener {
        void OnError(int code, string message);
        void OnInteractionAdLoad(InteractionAd ad);
    }
}
