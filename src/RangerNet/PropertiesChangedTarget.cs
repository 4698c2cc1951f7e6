/*
 * Enum saying whose properties changed: nobody, the room, or a player.
 */
namespace RangerNet {
    public enum PropertiesChangedTarget {
        None,
        Room,
        Player
    }
}
