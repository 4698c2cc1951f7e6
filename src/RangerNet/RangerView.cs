/*
 * Network identity component that holds an ID, an owning user ID and a view category, reports
 * whether the local user owns it, and forwards RPC calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RangerNet
{
	public class RangerView : MonoBehaviour
	{
		public List<Component> components;

		public List<Component> stateComponents;
		public int ID { get; set; }

		public string UserID { get; set; }

		public ViewCategory ViewCategory { get; set; }

		public static RangerView Get(Component com)
		{
			return com.GetComponent<RangerView>();
		}

		public bool isMine {
			get {
				// Both IDs must be non-empty and equal; failing that, offline mode on its own
				// still counts as owned.
				if (!string.IsNullOrEmpty(UserID) && !string.IsNullOrEmpty(RangerNetwork.userID) && UserID == RangerNetwork.userID) {
					return true;
				}

				if (RangerNetwork.OffLine) {
					return true;
				}

				return false;
			}
		}
		
		public void RPC(string method, CustomTarget target, params object[] param)
		{
			// Offline, or with no NetWorkSend instance, the call is dropped silently.
			if (NetWorkSend.Instance != null && !RangerNetwork.OffLine) {
				NetWorkSend.Instance.SendOpCustomRpc(this, method, target, param);
			}
		}
	}
}
