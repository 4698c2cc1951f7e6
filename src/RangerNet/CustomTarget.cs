/*
 * Enum of two RPC targets, All and Othter; RangerView.RPC accepts one of these.
 */
namespace RangerNet {
    public enum CustomTarget {
        All,
        Othter
    }
}
