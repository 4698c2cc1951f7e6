/*
 * The other half of Vortex: the route point the vortex is moving to (its vector3 comes from Field).
 */
using UnityEngine;

public partial class Vortex
{
    public Vector3 tf;
}
