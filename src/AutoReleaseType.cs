/// <summary>
/// Enum of eight automatic casting modes: default, lock-on, corner, endpoint and node variants.
/// </summary>
public enum AutoReleaseType {
    默认施法,
    锁定施法,
    拐角施法,
    终点施法,
    终点锁定,
    节点施法,
    节点锁定,
    拐角锁定
}
