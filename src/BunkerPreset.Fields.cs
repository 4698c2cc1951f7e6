/*
 * The other half of BunkerPreset: the point where the bunker stands; monsters within range of it are affected.
 */
using UnityEngine;

public partial class BunkerPreset
{
    public Vector3 vector3;
}
