/*
 * The other half of BoulderPreset: the point where the boulder lands; monsters within range of it are hit.
 */
using UnityEngine;

public partial class BoulderPreset
{
    public Vector3 vector3;
}
