/*
 * The other half of QiBallPrest: the route point the qi ball is moving to.
 */
using UnityEngine;

public partial class QiBallPrest
{
    public Vector3 tf;
}
