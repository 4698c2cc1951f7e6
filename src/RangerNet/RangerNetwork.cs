/*
 * Acts as the static front end for networking. It holds the local player, the room, the master
 * client ID and the user's name, and wraps each NetWorkSend call so nothing is sent without a
 * NetWorkSend instance or while offline mode is on. Spawn and destroy calls act locally through
 * RangerHandle and also send the matching message, so the caller sees the result even offline.
 * Setting OffLine to true builds a one-player room from userID and playerName, so those need to be
 * set beforehand.
 */
using Com.ranger;
using System.Collections.Generic;
using UnityEngine;

namespace RangerNet
{
    public class RangerNetwork : MonoBehaviour
    {
        public static RangerPlayer player;
        public static RangerRoom room;

        public static string masterClientID;
        public static string userID;
        public static string playerName;

        /// <summary>
        /// The OffLine property reads and writes this flag, and every send below checks it.
        /// </summary>
        private static bool offLine = false;

        public static List<RangerFriend> FriendList = null;


        /// <summary>
        /// Returns false when offline or when there is no NetWorkSend instance, whatever the
        /// connection's real state.
        /// </summary>
        public static bool Connected {
            get
            {
                bool flag = false;
                if (NetWorkSend.Instance != null && !offLine)
                {
                    flag = NetWorkSend.Instance.Connected();
                }
                return flag;
            }
        }

        #region alone
        public static bool OffLine {
            get {
                return offLine;
            }
            // Only switching on has a side effect. Setting false leaves the room and player built
            // by SetOffLine in place.
            set {
                offLine = value;
                if (value)
                {
                    SetOffLine();//设计成单机模式
                }
            }
        }
        /// <summary>
        /// Builds room 1 holding one player with the current userID and playerName and makes that
        /// user master. This makes IsMasterClient true and lets GetPlayer(userID) find the player
        /// offline.
        /// </summary>
        private static void SetOffLine() {
            RangerRoom r = new RangerRoom { ID = 1, playerList = new List<RangerPlayer>() };
            RangerPlayer p = new RangerPlayer();
            p.ID = userID;
            p.NickName = playerName;
            r.playerList.Add(p);
            player = p;
            room = r;
            masterClientID = userID;
        }
        #endregion
        #region 连接模块
        public static void Connect()
        {
            // Does nothing when the device reports no internet, leaving offline mode as it was.
            // Otherwise it leaves offline mode, so the connect call below is not blocked by the
            // flag.
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                OffLine = false;
                if (NetWorkSend.Instance != null && !offLine)
                {
                    NetWorkSend.Instance.Connect();
                }
            }
        }
        public static void DisConnect()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.DisConnect();
            }
        }
        public static void LeaveQueue()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendLeaveQueue();
            }
        }
        /// <summary>
        /// Replays RangerHandle's queued work only when online with a NetWorkSend instance.
        /// Offline, nothing queued is replayed and isInBattleScene is not set.
        /// </summary>
        public static void JoinBattleScene()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                RangerHandle.JoinBattleScence();
            }
        }
        #endregion
        #region 实例化模块
        /// <summary>
        /// Spawns a Player-category object owned by the local user, then sends the same name,
        /// position and category. Other clients can repeat the spawn and, if they spawn in the same
        /// order, reach the same view IDs.
        /// </summary>
        public static GameObject Instantiate(string objName, Vector3 position)
        {
            GameObject obj = RangerHandle.Instantiate(new InstantiateEvent { UserID = userID, ObjectName = objName, Position = position, ViewCategory = ViewCategory.Player });
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendOpCustomInstantiate(objName, position, ViewCategory.Player);
            }
            return obj;
        }
        /// <summary>
        /// Builds the element record for the local user and spawns it, then sends it when online.
        /// PlacementReleaseSkills is triggered only afterwards and only on a non-null result.
        /// </summary>
        public static ElementPreset InstantiateElement(int battleGridID, int elementID , CampType campType= CampType.电脑)
        {
            ElementDataEstablish ede = new ElementDataEstablish();
            ede.UserID = userID;
            ede.battleGridID = battleGridID;
            ede.elementID = elementID;
            ede.campType = campType;
            ede.ViewCategory = ViewCategory.Player;
            ElementPreset preset = RangerHandle.InstantiateElement(ede);
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendInstantiateElement(ede, ViewCategory.Player);
            }
            if (preset != null)
                preset.PlacementReleaseSkills();
            return preset;
        }
        /// <summary>
        /// Uses the same pattern for monsters: local spawn first, then the record is sent. The
        /// preset is null when RangerHandle's camp switch finds no match, but the record is sent
        /// regardless.
        /// </summary>
        public static MonsterPreset InstantiateMonster(UnitCategory unitCategory, int id, CampType campType =  CampType.电脑,int BossID = 0, int BossAddHp = 0, bool isCall = false)
        {
            MonsterDataEstablish mde = new MonsterDataEstablish();
            mde.UserID = userID;
            mde.unitCategory = unitCategory;
            mde.Id = id;
            mde.BossID = BossID;
            mde.BossAddHp = BossAddHp;
            mde.IsCall = isCall;
            mde.CampType = campType;
            mde.ViewCategory = ViewCategory.Player;
            MonsterPreset preset = RangerHandle.InstantiateMonster(mde);
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendInstantiateMonster(mde, ViewCategory.Player);
            }
         
            return preset;
        }
        /// <summary>
        /// Unlike Instantiate this uses the Scene category, which RangerHandle.RemovePlayer leaves
        /// in place when the owner leaves.
        /// </summary>
        public static GameObject InstantiateSceneObject(string objName, Vector3 position)
        {
            GameObject obj = RangerHandle.Instantiate(new InstantiateEvent { UserID = userID, ObjectName = objName, Position = position, ViewCategory = ViewCategory.Scene });
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendOpCustomInstantiate(objName, position, ViewCategory.Scene);
            }
            return obj;
        }
        /// <summary>
        /// Sends the destroy message while the view still exists, then removes it locally. An
        /// object without a RangerView on its root is not destroyed at all.
        /// </summary>
        public static void Destory(GameObject obj)
        {
            if (obj != null)
            {
                RangerView view = obj.GetComponent<RangerView>();
                if (view != null)
                {
                    if (NetWorkSend.Instance != null && !offLine)
                    {
                        NetWorkSend.Instance.SendOpCustomDestory(view);
                    }
                    RangerHandle.RangerDestroy(view);

                }
            }

        }
        /// <summary>
        /// Removes the element through RemoveGem and falls back to the passed ep when that returns
        /// null. The grid and element IDs go out with the destroy message.
        /// </summary>
        public static void Destory(int battleGridID, int elementID, CampType campType, ElementPreset ep)
        {
            ElementPreset preset = PresetControl.pc.gc.RemoveGem(battleGridID, elementID,campType, ep);
            if (preset == null && ep != null) { 
                preset = ep;
            }
            if (preset)
            {
                RangerView view = preset.GetComponent<RangerView>();
                if (view != null)
                {
                    if (NetWorkSend.Instance != null && !offLine)
                    {
                        NetWorkSend.Instance.SendOpCustomDestory(view, battleGridID, elementID);
                    }
                    RangerHandle.RangerDestroy(view);

                }
            }
        }
        /// <summary>
        /// Destroys locally only; no message is sent, so other clients keep their copy.
        /// </summary>
        public static void DestoryLocal(GameObject obj)
        {
            if (obj != null)
            {
                RangerView view = obj.GetComponent<RangerView>();
                if (view != null)
                {
                    RangerHandle.RangerDestroy(view);
        
                }
            }
        }
        #endregion
        #region 房间系统
        /// <summary>
        /// Clears the local room state before sending the leave message. From then on Master and
        /// GetPlayer return null, even if the send is skipped.
        /// </summary>
        public static void LeaveRoom()
        {
            player = null;
            room = null;
            masterClientID = "";
            RangerHandle.isInBattleScene = false;
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendLeaveRoom();
            }
        }
        public static void SwitchMaster()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendSwitchMaster();
            }
        }
        public static void StartBattle()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendRoomToBattle();
            }
        }
        #endregion

        #region 多人匹配模式

        /// <summary>
        /// True when the local user ID equals the master's, which SetOffLine guarantees in offline
        /// mode.
        /// </summary>
        public static bool IsMasterClient
        {
            get
            {
                if (userID == masterClientID)
                {
                    return true;
                }
                return false;
            }
        }

        

        /// <summary>
        /// Returns null when there is no room or the master is not in its player list.
        /// </summary>
        public static RangerPlayer Master
        {
            get
            {
                return RangerHandle.GetPlayer(masterClientID);
            }
        }

        /// <summary>
        /// Returns 0 when offline or without an instance, so callers cannot tell that apart from a
        /// measured 0.
        /// </summary>
        public static int GetPing()
        {
            int ping = 0;
            if (NetWorkSend.Instance != null && !offLine)
            {
                ping = NetWorkSend.Instance.GetPing();
            }
            return ping;
        }

        public static void StartCompetitiveMode()
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.StartCompetitiveMode();
            }
        }

        public static void StartMatchGame(int mode)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.MatchGame(mode);
            }
        }

        public static void SendQueueMelee(short rank)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendQueueMelee(rank);
            }
        }

        public static void SendQueueTeam(short rank)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendQueueTeam(rank);
            }
        }

        public static void SendQueueRoyale(short rank)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendQueueRoyale(rank);
            }
        }

        public static void SendCreateRoom(short playerCount)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendCreateRoom(playerCount);
            }
        }

        public static void SendJoinRoom(int roomID)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendJoinRoom(roomID);
            }
        }
        #endregion

        #region 好友
        public static void SendAskFriendListState(List<RangerFriend> friendList)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendAskFriendListState(friendList);
            }
        }
        public static void SendPlayerInteractMatchInvite(string userID, int roomID)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendPlayerInteractMatchInvite(userID, roomID);
            }
        }
        public static void SendPlayerInteractFriendMessageNotify(string userID)
        {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendPlayerInteractFriendMessageNotify(userID);
            }
        }


        public static void StartTeamQueueUp(List<RangerPlayer> players) {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.StartTeamQueueUp(players);
            }
        }
        #endregion
        #region 玩家注册
        public static void SendUserRegistration() {
            if (NetWorkSend.Instance != null && !offLine)
            {
                NetWorkSend.Instance.SendUserRegistration();
            }
        }
        #endregion
        #region 全局的 RPC
        public static void SendGlobalRPC(string method, CustomTarget target, params object[] param)
        {
            if (NetWorkSend.Instance != null && !OffLine)
            {
                NetWorkSend.Instance.SendOpCustomGlobalRpc(method, target, param);
            }
        }
        public static void SendGlobalRoomRPC(string method, CustomTarget target, params object[] param)
        {
            if (NetWorkSend.Instance != null && !OffLine)
            {
                NetWorkSend.Instance.SendOpCustomGlobalRoomRpc(method, target, param);
            }
        }
        #endregion
    }
}
