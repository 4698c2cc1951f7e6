/// <summary>
/// Custom-room events None, Create and Join, declared here in the global namespace.
/// </summary>
public enum CustomRoomEvent {
    None,
    Create,
    Join
}
