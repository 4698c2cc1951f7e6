/*
 * Room events None, Create and Join, the same members as the global CustomRoomEvent.
 */
namespace RangerNet {
    public enum CustomRoomEvent {
        None,
        Create,
        Join
    }
}
