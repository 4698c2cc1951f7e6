/*
 * Syncs a transform's rotation. The owner pushes its rotation as four floats, and other clients
 * store the value they read and ease toward it each physics step.
 */
using UnityEngine;

namespace RangerNet
{

    public class RangerRotateView : RangerMonoBehaviour
    {
        private Quaternion PlayerRotation = Quaternion.identity;
        
        public void Start()
        {
        }

        private void FixedUpdate()
        {
            if (rangerView != null && !rangerView.isMine)
            {
                // Moves fixedDeltaTime × 5 of the remaining gap each step. For example, 0.02 s
                // gives 10%, so the rotation approaches the received value without snapping.
                transform.rotation = Quaternion.Lerp(transform.rotation, PlayerRotation, Time.fixedDeltaTime * 5.0f);
            }
        }

        /// <summary>
        /// Reads x, y, z, w in the same order OnRangerSerializePush writes them.
        /// </summary>
        public override void OnRangerSerializeRead(System.IO.BinaryReader br)
        {
            float x = br.ReadSingle();
            float y = br.ReadSingle();
            float z = br.ReadSingle();
            float w = br.ReadSingle();
            PlayerRotation = new Quaternion(x, y, z, w);
        }
        public override void OnRangerSerializePush(NetPacket pack)
        {
            pack.Push(transform.rotation.x);
            pack.Push(transform.rotation.y);
            pack.Push(transform.rotation.z);
            pack.Push(transform.rotation.w);
        }
    }
}
