/*
 * Plain holder of a position and a rotation, both with public setters.
 */
using UnityEngine;

namespace RangerNet
{
	public class SyncTransform
	{
		public Vector3 Position { get; set; }

		public Quaternion Rotation { get; set; }
	}
}
