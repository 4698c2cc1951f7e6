/*
 * Enum of network message event names covering connection, camp and master changes, room joins and
 * errors, friends, invites and queue leaving.
 */
namespace RangerNet {
    public enum RangerMesageEvent {
        OnConnect,
        OnCampChanged,
        OnMasterSwitch,
        OnJoinCustomRoom,
        OnJoinRoomError,
        OnLevelRoom,
        OnPropertiesChange,
        OnAskFriendListState,
        OnError,
        OnJoinMatchCustomRoom,
        OnNewPlayerJoinMatchCustomRoom,
        OnReceiveMatchInvite,
        OnLeaveQueue,
        OnReceiveFriendMessageNotify,
        OnPlayerPropertiesChange
    }
}
