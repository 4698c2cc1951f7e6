/*
 * Platoon request result codes, with Succeeded at 0 and three failure codes after it.
 */
namespace RangerNet {
    public enum ErrorCode {
        Succeeded = 0,
        PlatoonFull = 1,
        AlreadyInPlatoon = 2,
        PlatoonNotExist = 3
    }
}
