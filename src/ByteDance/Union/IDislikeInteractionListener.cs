/*
 * Callback interface for a dislike choice: a selected position and value, a cancel, or a refuse.
 */
namespace ByteDance.Union {
    public interface IDislikeInteractionListener {
        void OnSelected(int position, string value);
        void OnCancel();
        void OnRefuse();
    }
}
