/*
 * Applies network-level changes to the local scene and to the static room state held by
 * RangerNetwork. It looks up players, friends and views by ID, spawns objects and gives each
 * RangerView in them a per-user sequential ID, destroys views, and forwards RPCs to components
 * through Unity SendMessage. Instantiation registers the spawned root view in its owner's views
 * list, and later RPC lookups by user and view ID search that list. Work that arrives before the
 * battle scene is ready can be parked in the static lists; JoinBattleScence replays them in a
 * fixed order and then empties them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RangerNet
{
    public class RangerHandle : MonoBehaviour
    {
        /// <summary>
        /// JoinBattleScence sets this to true and RangerNetwork.LeaveRoom sets it back to false;
        /// this file only writes it.
        /// </summary>
        public static bool isInBattleScene;
        #region Base

        /// <summary>
        /// Returns the first player in the current room whose ID matches. Returns null when there
        /// is no room, no player list or no match.
        /// </summary>
        public static RangerPlayer GetPlayer(string userID)
        {
            RangerPlayer rPlayer = null;
            if (RangerNetwork.room != null && RangerNetwork.room.playerList != null)
            {
                rPlayer = RangerNetwork.room.playerList.FirstOrDefault(a => a.ID == userID);
            }
            return rPlayer;
        }

        /// <summary>
        /// Runs the same first-match lookup against RangerNetwork.FriendList and returns null while
        /// that list is unset.
        /// </summary>
        public static RangerFriend GetFriend(string userID)
        {
            RangerFriend rFriend = null;
            if (RangerNetwork.FriendList != null)
            {
                rFriend = RangerNetwork.FriendList.FirstOrDefault(a => a.ID == userID);
            }
            return rFriend;
        }
        /// <summary>
        /// Resolves a view by owner and view ID. Both keys are needed because GetNextID counts per
        /// player, so view IDs are only unique within one user.
        /// </summary>
        public static RangerView GetView(string userID, int viewID)
        {
            RangerView rangerView = null;
            RangerPlayer rPlayer = GetPlayer(userID);
            if (rPlayer != null && rPlayer.views != null)
            {
                rangerView = rPlayer.views.FirstOrDefault(a => a.ID == viewID);
            }
            return rangerView;
        }
        /// <summary>
        /// Searches the given player's list directly, which skips the room lookup; a null player
        /// gives null.
        /// </summary>
        public static RangerView GetView(RangerPlayer player, int viewID)
        {
            RangerView rangerView = null;
            if (player != null && player.views != null)
            {
                rangerView = player.views.FirstOrDefault(a => a.ID == viewID);
            }
            return rangerView;
        }

        /// <summary>
        /// Drops a player from the room and destroys the objects of their Player-category views.
        /// Views of other categories, such as scene objects, are not destroyed here.
        /// </summary>
        public static void RemovePlayer(string userID)
        {
            if (RangerNetwork.room != null && RangerNetwork.room.playerList != null)
            {
                RangerPlayer player = RangerNetwork.room.playerList.FirstOrDefault(a => a.ID == userID);
                if (player != null && player.views != null)
                {
                    for (int i = 0; i < player.views.Count; i++)
                    {
                        RangerView view = player.views[i];

                        if (view.ViewCategory == ViewCategory.Player)
                        {
                            player.views.Remove(view);
                            // Steps back after removing so the element that shifted into slot i is
                            // not skipped. For example, with views [Player, Player, Scene], both
                            // Player entries are removed and the Scene view stays.
                            i--;
                            Destroy(view.gameObject);
                        }
                    }
                }
                // Runs whether or not the player had any views to clear.
                RangerNetwork.room.playerList.Remove(player);
            }
        }

        /// <summary>
        /// Loads the named prefab from Resources and spawns it at the position with no rotation. It
        /// then stamps every RangerView in it, root included, with a new ID from the owner's
        /// counter, the owner ID and the category.
        /// </summary>
        public static GameObject Instantiate(InstantiateEvent insEvent)
        {
            print("Instantiate " + insEvent.ViewCategory.ToString() + " object");
            GameObject obj = Instantiate(Resources.Load(insEvent.ObjectName), insEvent.Position, Quaternion.identity) as GameObject;

            RangerView view = obj.GetComponent<RangerView>();
            if (view != null)
            {
                // GetComponentsInChildren includes the root itself. With the owner's maxID at 4
                // and one child view, the two views get IDs 5 and 6, and maxID ends at 6.
                RangerView[] childViews = obj.transform.GetComponentsInChildren<RangerView>();
                foreach (RangerView tempView in childViews)
                {
                    // IDs come from a local per-user counter, so clients agree on a view's ID only
                    // when they create that user's objects in the same order.
                    tempView.ID = GetNextID(insEvent.UserID);
                    tempView.UserID = insEvent.UserID;
                    tempView.ViewCategory = insEvent.ViewCategory;
                }

                RangerPlayer player = GetPlayer(insEvent.UserID);
                if (player != null)
                {
                    // Only the root view is listed. Child views get IDs but are not added, so
                    // GetView cannot find them.
                    player.views.Add(view);
                    if (insEvent.ViewCategory == ViewCategory.Player)
                    {
                        // The most recent Player-category spawn becomes the player's playerObject.
                        player.playerObject=obj;
                    }
                }
            }
            else
            {
                // With no RangerView on the root, the object still exists but gets no IDs and is
                // not registered.
                Debug.Log("Instantiate object's view null!");
            }
            return obj;
        }
        /// <summary>
        /// Does the same ID stamping and registration as Instantiate, but the object comes from
        /// CreateElement with the grid, element and camp.
        /// </summary>
        public static ElementPreset InstantiateElement(ElementDataEstablish ede)
        {
            ElementPreset preset = PresetControl.pc.gc.CreateElement(ede.battleGridID, ede.elementID, ede.campType);
            // Unity's bool conversion is false for null and for destroyed objects; such a result
            // is returned without registration.
            if(preset)
            {
                RangerView view = preset.GetComponent<RangerView>();
                if (view != null)
                {
                    RangerView[] childViews = preset.transform.GetComponentsInChildren<RangerView>();
                    foreach (RangerView tempView in childViews)
                    {
                        tempView.ID = GetNextID(ede.UserID);
                        tempView.UserID = ede.UserID;
                        tempView.ViewCategory = ede.ViewCategory;
                    }

                    RangerPlayer player = GetPlayer(ede.UserID);
                    if (player != null)
                    {
                        player.views.Add(view);
                        if (ede.ViewCategory == ViewCategory.Player)
                        {
                            player.playerObject = preset.gameObject;
                        }
                    }
                }
                else
                {
                    Debug.Log("Instantiate object's view null!");
                }
            }
            return preset;
        }
        /// <summary>
        /// Picks the camp's controller to add the monster. A CampType other than CampType.玩家 or
        /// CampType.电脑 leaves preset null, and the method returns null.
        /// </summary>
        public static MonsterPreset InstantiateMonster(MonsterDataEstablish mde)
        {
            MonsterPreset preset = null;
            switch(mde.CampType)
            {
                case CampType.玩家:
                    preset = PresetControl.pc.gc.playerController.AddMonsterBase(mde.unitCategory,mde.Id, mde.BossID,mde.BossAddHp, mde.IsCall);
                    break;
                case CampType.电脑:
                    preset = PresetControl.pc.gc.computerController.AddMonsterBase(mde.unitCategory, mde.Id, mde.BossID, mde.BossAddHp, mde.IsCall);
                    break;
            }
            if (preset)
            {
                RangerView view = preset.GetComponent<RangerView>();
                if (view != null)
                {
                    RangerView[] childViews = preset.transform.GetComponentsInChildren<RangerView>();
                    foreach (RangerView tempView in childViews)
                    {
                        tempView.ID = GetNextID(mde.UserID);
                        tempView.UserID = mde.UserID;
                        tempView.ViewCategory = mde.ViewCategory;
                    }

                    RangerPlayer player = GetPlayer(mde.UserID);
                    if (player != null)
                    {
                        player.views.Add(view);
                        if (mde.ViewCategory == ViewCategory.Player)
                        {
                            player.playerObject = preset.gameObject;
                        }
                    }
                }
                else
                {
                    Debug.Log("Instantiate object's view null!");
                }
            }
            return preset;
        }
        /// <summary>
        /// Returns the owner's maxID plus one and stores it back, so IDs start at 1. For a user not
        /// in the room it returns 0 without counting, so every such view shares ID 0.
        /// </summary>
        public static int GetNextID(string userID)
        {
            int nextID = 0;
            RangerPlayer player = GetPlayer(userID);
            if (player != null)
            {
                nextID = player.maxID + 1;
                player.maxID += 1;
            }
            return nextID;
        }
        /// <summary>
        /// Unregisters the view from its owner's list if the owner is still in the room, then
        /// destroys its GameObject.
        /// </summary>
        public static void RangerDestroy(RangerView view)
        {
            print("Destory " + view.ID);
            if (view != null)
            {
                RangerPlayer player = GetPlayer(view.UserID);
                if (player != null)
                {
                    player.views.Remove(view);
                }
                Destroy(view.gameObject);
            }
        }

        /// <summary>
        /// Applies incoming room properties to the local table through SetMessageCustomProperities,
        /// which does not send them back out. Does nothing when there is no room.
        /// </summary>
        public static void SetMessageRoomProperties(Hashtable ht)
        {
            print("SetProperties room! ");
            if(RangerNetwork.room!=null)
            {
                RangerNetwork.room.SetMessageCustomProperities(ht);
            }
        }

        /// <summary>
        /// Same apply-only path for one player; a null player is ignored.
        /// </summary>
        public static void SetMessagePlayerProperties(Hashtable ht, RangerPlayer player)
        {
            print("SetProperties player! ");
            if (player != null)
            {
                player.SetMessageCustomProperities(ht);

            }
        }
        #endregion

        #region 加入场景
        /// <summary>
        /// These are held until JoinBattleScence replays each list in its own order and ClearCache
        /// empties them.
        /// </summary>
        public static List<GlobRpcData> globRpcDatas = new List<GlobRpcData>();
        public static List<ElementDataEstablish> edes = new List<ElementDataEstablish>();
        public static List<MonsterDataEstablish> mdes = new List<MonsterDataEstablish>();
        public static List<InstantiateEvent> instantiateQueue = new List<InstantiateEvent>();
        public static List<GlobalRPCEventModel> globalRpcEventModelQueue = new List<GlobalRPCEventModel>();
        public static List<RPCEventModel> rpcEventModelQueue = new List<RPCEventModel>();
        /// <summary>
        /// The order matters. It runs global data first, then elements, monsters and plain
        /// instantiations, and only then RPCs, because RPCHandle finds targets through views that
        /// are registered by the instantiate steps.
        /// </summary>
        public static void JoinBattleScence()
        {
            isInBattleScene = true;
            foreach (GlobRpcData globRpcData in globRpcDatas)
            {
                if (globRpcData != null)
                {//队列中的实例对象
                    PresetControl.pc.guic.ExecutionGlobRpcData(globRpcData);
                }
            }
            foreach(ElementDataEstablish ede in edes)
            {
                InstantiateElement(ede);
            }
            foreach (MonsterDataEstablish mde in mdes)
            {
                InstantiateMonster(mde);
            }
            foreach (InstantiateEvent eve in instantiateQueue)
            {//队列中的实例对象
                Instantiate(eve);
            }
            foreach (GlobalRPCEventModel rpcModel in globalRpcEventModelQueue)
            {
                GlobalRPCHandle(rpcModel);
            }
            foreach (RPCEventModel rpcModel in rpcEventModelQueue)
            {
                RPCHandle(rpcModel);
            }
            // Emptying afterwards stops a later call from replaying the same work twice.
            ClearCache();
        }

        public static void ClearCache() {
            globRpcDatas.Clear();
            edes.Clear();
            mdes.Clear();
            instantiateQueue.Clear();
            globalRpcEventModelQueue.Clear();
            rpcEventModelQueue.Clear();
        }
        /// <summary>
        /// Invokes the named method on the stored component through SendMessage; a null component
        /// skips the call.
        /// </summary>
        public static void GlobalRPCHandle(GlobalRPCEventModel rpcModel)
        {
            if (rpcModel.mono != null)
            {
                if (rpcModel.MethodParam != null)
                {
                    // A non-null MethodParam must be an object[] or this cast throws. The array is
                    // then passed as the single message argument.
                    rpcModel.mono.SendMessage(rpcModel.Method, (object[])rpcModel.MethodParam);
                }
                else
                {
                    rpcModel.mono.SendMessage(rpcModel.Method);
                }
            }
        }
        public static void RPCHandle(RPCEventModel rpcModel)
        {
            RangerView view = GetView(rpcModel.UserID, rpcModel.ViewID);
            if (view != null)
            {
                // ResetPlayerRPC reactivates the object first so it can receive the call. Any
                // other RPC aimed at an object that is not active in the hierarchy is dropped.
                if (rpcModel.Method == "ResetPlayerRPC")
                {
                    view.gameObject.SetActive(true);
                }

                if (view.gameObject.activeInHierarchy)
                {
                    if (rpcModel.MethodParam != null)
                    {
                        view.SendMessage(rpcModel.Method, (object[])rpcModel.MethodParam);
                    }
                    else
                    {
                        view.SendMessage(rpcModel.Method);
                    }
                }
            }
        }
        #endregion
    }
}
