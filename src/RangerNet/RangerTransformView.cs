/*
 * Syncs a transform's position and rotation over the network, each switched on by its own flag.
 * The owner sends only after moving more than one unit since the last send, writing the floats in
 * OnRangerSerializePush; other clients store them in OnRangerSerializeRead, and FixedUpdate eases
 * the object toward them.
 */
using System.IO;
using UnityEngine;

namespace RangerNet
{
	public class RangerTransformView : RangerMonoBehaviour
	{
		private const float MIN_SERIALIZE_DISTANCE = 1f;

		public bool position;
		public bool rotation;

		private Vector3 playerPosition = Vector3.zero;
		private Vector3 lastSendPosition = Vector3.zero;
		private Quaternion playerRotation = Quaternion.identity;
		
		private int lerpPositonStep = 1;
		private int lerpRotationStep = 1;

		public void Start()
		{
			playerPosition = transform.position;
			lastSendPosition = transform.position;
		}
		
		public override bool IsSendSerialize()
		{
			if (Vector3.Distance(lastSendPosition, transform.position) > MIN_SERIALIZE_DISTANCE) {
				return true;
			}
			return false;
		}

		private void FixedUpdate()
		{
			if (rangerView != null && !rangerView.isMine) {
				if (position) {
					// Each step covers 5 × fixedDeltaTime of the remaining gap, so at a 0.02 s
					// step that is 10%, and the remote copy trails smoothly.
					transform.position = Vector3.Lerp(transform.position, playerPosition, Time.fixedDeltaTime * 5);
				}
				if (rotation) {
					transform.rotation = Quaternion.Lerp(transform.rotation, playerRotation, Time.fixedDeltaTime * 5);
				}
			}
		}
		public override void OnRangerSerializeRead(BinaryReader br)
		{
			// Reads must follow the push order, position then rotation, with the same flags set on
			// both ends.
			if (position) {
				float px = br.ReadSingle();
				float py = br.ReadSingle();
				float pz = br.ReadSingle();
				
				playerPosition = new Vector3(px, py, pz);
			}

			if (rotation) {
				float qx = br.ReadSingle();
				float qy = br.ReadSingle();
				float qz = br.ReadSingle();
				float qw = br.ReadSingle();

				playerRotation = new Quaternion(qx, qy, qz, qw);
			}
			
		}

		public override void OnRangerSerializePush(NetPacket pack)
		{
			if (position) {
				pack.Push(transform.position.x);
				pack.Push(transform.position.y);
				pack.Push(transform.position.z);

				// Resetting the reference point here restarts the one-unit threshold that
				// IsSendSerialize checks.
				lastSendPosition = transform.position; 

			}
			if (rotation) {
				pack.Push(transform.rotation.x);
				pack.Push(transform.rotation.y);
				pack.Push(transform.rotation.z);
				pack.Push(transform.rotation.w);
			}
			
		}
	}
}
