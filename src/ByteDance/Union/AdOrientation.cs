/*
 * Enum of the two ad orientations, vertical at 0 and horizontal at 1.
 */
namespace ByteDance.Union
{
    public enum AdOrientation
    {
        Vertical,
        Horizontal
    }
}
