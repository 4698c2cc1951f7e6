/*
 * Indexes four game modes from 0, and Count equals 4, the number of modes.
 */
namespace RangerNet {
    public enum GameModeIndex {
        Meleematch = 0,
        Competitive = 1,
        Platoon = 2,
        Royale = 3,
        Count = 4
    }
}
