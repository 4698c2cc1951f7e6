/*
 * The other half of MistPreset: where the mist was laid (vector3) and the route point it is moving to (tf).
 */
using UnityEngine;

public partial class MistPreset
{
    public Vector3 vector3;
    public Vector3 tf;
}
