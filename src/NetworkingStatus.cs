/// <summary>
/// Enum of connection state, with offline at 0 and online at 1.
/// </summary>
public enum NetworkingStatus {
    未联网,
    联网
}
