/// <summary>
/// UI states for a scroll numbered from 1: selected, owned, not owned.
/// </summary>
public enum ScrollStatusUI {
    选择 = 1,
    拥有,
    未拥有
}
