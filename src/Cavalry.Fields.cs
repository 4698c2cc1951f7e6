/*
 * The other half of Cavalry: the route point the cavalry is riding to.
 */
using UnityEngine;

public partial class Cavalry
{
    public Vector3 tf;
}
