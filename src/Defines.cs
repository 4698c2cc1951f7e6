/*
 * Fixed limits for ID and name lengths and for platoon member count.
 */
using UnityEngine;

public class Defines
{
    public const int MaxLengthID = 64;
    public const int MaxLengthName = 16;
    public const int MaxPlatoonMembers = 4;
}
