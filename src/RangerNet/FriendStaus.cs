/*
 * Friend presence states, in which None is -1, below Offline at 0.
 */
namespace RangerNet {
    public enum FriendStaus {
        None = -1,
        Offline = 0,
        Idle = 1,
        InMatch = 2,
        InBattle = 3
    }
}
