/*
 * Enum of player interactions: match invites, messages and friend message notices.
 */
namespace RangerNet {
    public enum PlayerInteractEvent {
        MatchInvite,
        SendMessage,
        FriendMessageNotify
    }
}
