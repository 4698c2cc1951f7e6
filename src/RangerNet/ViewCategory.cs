/*
 * Enum of view kinds, None, Player and Scene, which is the type of RangerView.ViewCategory.
 */
namespace RangerNet {
    public enum ViewCategory {
        None,
        Player,
        Scene
    }
}
