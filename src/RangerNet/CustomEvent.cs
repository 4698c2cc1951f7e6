/*
 * Enum of custom network event codes covering spawning, destroying, property and camp changes, and
 * several RPC kinds.
 */
namespace RangerNet {
    public enum CustomEvent {
        Instantiate,
        Destory,
        PropertiesChange,
        CampChange,
        RPC,
        GlobalRPC,
        GlobRoomRpc,
        InstantiateElement,
        InstantiateMonster,
        DestoryElement,
        DestoryMonster
    }
}
