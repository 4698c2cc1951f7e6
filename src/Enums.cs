/*
 * Declares an empty Enums class with no members or nested types.
 */
using UnityEngine;

public class Enums
{
}
