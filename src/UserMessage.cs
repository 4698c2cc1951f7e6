/// <summary>
/// Network message ids, with Authenticate at 0 through UserRegistration at 21 and Count at 22, the
/// number of real messages.
/// </summary>
public enum UserMessage {
    Authenticate,
    AccountDisconnect,
    NoticeMessage,
    CreateRoom,
    JoinRoom,
    LeaveRoom,
    RoomToBattle,
    QueueUp,
    LeaveQueue,
    QueueToBattle,
    Tick,
    UdpSetup,
    UdpActivate,
    GameStart,
    AllReady,
    OpCustom,
    Serialize,
    SwitchMaster,
    AskFriendListState,
    PlayerInteract,
    TeamQueueUp,
    UserRegistration,

    Count,

    /// <summary>
    /// Aliases QueueUp (7), just as the world marker equals CreateRoom (3) and the game marker
    /// equals GameStart (13).
    /// </summary>
    QueueServerMessageFirst = 7,

    WorldServerMessageFirst = 3,

    GameServerMessageFirst = 13
}
