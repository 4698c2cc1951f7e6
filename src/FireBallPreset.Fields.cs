/*
 * The other half of FireBallPreset: the scale the fire ball grows to.
 */
using UnityEngine;

public partial class FireBallPreset
{
    public Vector3 endScale;
}
