/*
 * Defines the RPC message models that RangerHandle replays and a base component whose read and
 * push hooks let subclasses write their state into network packets and read it back.
 */
using System.IO;
using UnityEngine;

namespace RangerNet
{
    public class RangerEventkMonoBehaviour : MonoBehaviour
    {
        public virtual void OnCampChanged()
        {
        }
    }
    public class RPCEventModel
    {
        public string UserID { get; set; }

        public int ViewID { get; set; }

        public string Method { get; set; }
        public object MethodParam { get; set; }
    }
    public class GlobalRPCEventModel {
        /// <summary>
        /// GlobalRPCHandle calls the method on this component directly, with no view lookup.
        /// </summary>
        public MonoBehaviour mono;
        public string Method { get; set; }
        public object MethodParam { get;set;}
    }
    public class RangerMonoBehaviour : MonoBehaviour, IRunObservable
    {
        private RangerView rvCache = null; // 防止多次使用 GetComponent

        /// <summary>
        /// Unity's null check is also true for a destroyed view, so RangerView.Get runs again
        /// whenever the cache is empty or stale.
        /// </summary>
        public RangerView rangerView
        {
            get
            {
                // 这里使用缓存来减少 GetComponent 的使用
                if (rvCache == null)
                {
                    rvCache = RangerView.Get(this);
                }
                return rvCache;
            }
        }

        /// <summary>
        /// Subclasses must read fields in the same order their OnRangerSerializePush writes them.
        /// </summary>
        public virtual void OnRangerSerializeRead(BinaryReader br)
        {

        }
        public virtual void OnRangerSerializePush(NetPacket pack)
        {

        }

        public virtual bool IsSendSerialize()
        {
            return true;
        }
    }
}
