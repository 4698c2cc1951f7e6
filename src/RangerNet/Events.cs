/*
 * Holds the owner, resource name, position and view category that RangerHandle.Instantiate uses to
 * spawn a networked object.
 */
using UnityEngine;

namespace RangerNet
{
    public class InstantiateEvent
    {
        public string UserID { get; set; }

        public string ObjectName { get; set; }

        public Vector3 Position { get; set; }
        public ViewCategory ViewCategory { get; set; }
    }
 
    public class RPCEvent
    {
    }
}
