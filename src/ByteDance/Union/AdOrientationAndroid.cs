/*
 * Extension method that converts an AdOrientation into the integer sent to Android: Vertical
 * becomes 1 and Horizontal becomes 2. Any other value throws NotSupportedException.
 */
using System;

namespace ByteDance.Union
{
    internal static class AdOrientationAndroid
    {
        public static int ToAndroid(this AdOrientation orientation)
        {
            switch (orientation)
            {
                case AdOrientation.Vertical:
                    return 1;
                case AdOrientation.Horizontal:
                    return 2;
                default:
                    throw new NotSupportedException(string.Format("Unknown AdOrientation:{0}", orientation));
            }
        }
    }
}
