/*
 * Connects the client to a lobby server and, once a match starts, to a battle server. Outgoing
 * requests are written as ordered NetPacket fields, and incoming BinaryReader messages are decoded
 * in the same order. Start subscribes handlers on both ServerProxyManager links and opens the
 * lobby link; a GameStart reply supplies the battle address, and the battle connection then
 * registers the user. Every outgoing packet goes through the lobby proxy, except switch-master and
 * registration, which use the battle link when it is connected. Incoming handlers update the
 * shared RangerNetwork room, player and master state and the RangerHandle views, then report
 * results to the other components on this GameObject through Unity's SendMessage using
 * RangerMesageEvent names.
 */
using RangerNet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Awake stores this component in the static Instance, so other code reaches whichever copy
/// awakened most recently. DontDestroyOnLoad in Start keeps the GameObject across scene loads, so
/// subscriptions and open links survive scene changes.
/// </summary>
public class NetWorkSend : MonoBehaviour
{
    //序列化频率
    private const float SERIALIZE_INTERVAL = 0.2f;

    private const float STATE_SERIALIZE_INTERVAL = 1.5f;

    private static NetWorkSend _instance;

    /// <summary>
    /// Assigned in Awake; reads return null until some instance has awakened.
    /// </summary>
    public static NetWorkSend Instance { get => _instance; set => _instance = value; }

    /// <summary>
    /// Lobby link, assigned in the Inspector. Connect points it at GlobalManager.serverIP on port
    /// 30001, and all outgoing packets go through it except those routed to an open battle link.
    /// </summary>
    [SerializeField] ServerProxyManager ForwardProxy;

    /// <summary>
    /// Battle link, also assigned in the Inspector. ConnectBattle opens it to the address carried
    /// by a GameStart message, and only OpCustom, Serialize and SwitchMaster are subscribed on it.
    /// </summary>
    [SerializeField] ServerProxyManager ForwardProxyBattle;

    /// <summary>
    /// Holds the leading Int16 status of the latest incoming message. Each handler overwrites it
    /// before comparing with ErrorCode.Succeeded, so it only has meaning inside the handler that
    /// just read it.
    /// </summary>
    private short errorCode;

    private float timeCache;

    private float timeCacheState;

    /// <summary>
    /// Runs before Start, so Instance is set before the subscriptions and the first connect
    /// attempt.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Both branches return the value of ForwardProxyBattle, so callers get null exactly when no
    /// battle proxy was assigned.
    /// </summary>
    public ServerProxyManager FanHuiFPB()
    {
        if (ForwardProxyBattle != null) return ForwardProxyBattle;
        else return null;
    }

    void Start()
    {
        // Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
        // Handlers are registered before Connect, so replies arriving after the link opens already
        // have a receiver. The lobby proxy takes the full set of room, queue, friend and custom
        // messages.
        ForwardProxy.Subscribe(UserMessage.JoinRoom, OnMsgJoinRoom);
        ForwardProxy.Subscribe(UserMessage.LeaveRoom, OnMsgLeaveRoom);
        ForwardProxy.Subscribe(UserMessage.GameStart, OnMsgGameStart);
        ForwardProxy.Subscribe(UserMessage.NoticeMessage, OnMsgNoticeMessage);
        ForwardProxy.Subscribe(UserMessage.AskFriendListState, OnMsgAskFriendListState);
        ForwardProxy.Subscribe(UserMessage.PlayerInteract, OnMsgPlayerInteract);
        ForwardProxy.Subscribe(UserMessage.TeamQueueUp, OnMsgTeamQueueUp);
        ForwardProxy.Subscribe(UserMessage.LeaveQueue, OnMsgLeaveQueue);
        ForwardProxy.Subscribe(UserMessage.OpCustom, OnMsgOpCustom);
        ForwardProxy.Subscribe(UserMessage.Serialize, OnMsgSerialize);
        ForwardProxy.Subscribe(UserMessage.SwitchMaster, OnMsgSwitchMaster);
        ForwardProxy.Subscribe(UserMessage.AllReady, OnMsgAllReady);
        // The battle proxy reuses the same handlers for the three message kinds it carries, so an
        // OpCustom, Serialize or SwitchMaster packet is decoded the same way whichever link
        // delivered it.
        ForwardProxyBattle.Subscribe(UserMessage.OpCustom, OnMsgOpCustom);
        ForwardProxyBattle.Subscribe(UserMessage.Serialize, OnMsgSerialize);
        ForwardProxyBattle.Subscribe(UserMessage.SwitchMaster, OnMsgSwitchMaster);
        Connect();
    }

    public void Connect()
    {
        print("connect!");
        // When the lobby link is already up, the connect event is raised directly, so code waiting
        // on OnConnect proceeds exactly as after a fresh connection.
        if (!ForwardProxy.Connected)
        {
            ForwardProxy.Initialize(GlobalManager.serverIP, 30001);
            // OnConnect is assigned before Open, so the callback is already set when Open runs.
            ForwardProxy.OnConnect = OnConnectedForward;
            ForwardProxy.Open();
            ForwardProxy.OnDisconnect = OnDisconnectForward;
            ForwardProxy.OnError = OnErrorForward;
        }
        else
        {
            OnConnectedForward();
        }
    }

    public void ConnectBattle(string ip, int port)
    {
        print("connect battle!" + ip + " " + port);
        // Does nothing while the battle link is connected, so a repeated GameStart does not reopen
        // it. On connect it registers the user on the battle server through
        // OnBattleConnectedForward.
        if (!ForwardProxyBattle.Connected)
        {
            ForwardProxyBattle.Initialize(ip, port);
            ForwardProxyBattle.OnConnect = OnBattleConnectedForward;
            ForwardProxyBattle.Open();
            // Errors on either link raise the same OnError event; no disconnect callback is
            // assigned for the battle proxy.
            ForwardProxyBattle.OnError = OnErrorForward;
        }
    }

    public void OnErrorForward()
    {
        // Unity's SendMessage calls the method named after the enum value on every MonoBehaviour
        // attached to this GameObject. With the default options, it logs an error when no
        // component defines that method.
        SendMessage(RangerMesageEvent.OnError.ToString());
    }

    public void DisConnect()
    {
        // Closes only the lobby link; the battle link is closed by SendLeaveRoom.
        ForwardProxy.Close(false);
    }

    void OnDisconnectForward()
    {
        print("Disconnect!");
    }

    void OnBattleConnectedForward()
    {
        print("Battle Connected!");
        // ForwardProxyBattle is connected at this point, so SendUserRegistration routes the packet
        // to the battle server.
        SendUserRegistration();
    }

    void OnConnectedForward()
    {
        print("Connected!");
        SendMessage(RangerMesageEvent.OnConnect.ToString());
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    /// <param name="mode"></param>
    public void MatchGame(int mode)
    {
        print("开始匹配");
        // QueueUp layout shared by the queue methods: user ID and nickname as UTF-16 strings, an
        // Int16 mode, then a final value. Here the mode comes from the caller and the final value
        // is fixed at 2.
        NetPacket newItem = NetPacket.Create(UserMessage.QueueUp);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push((short)mode);
        newItem.Push(2);
        ForwardProxy.Send(newItem);

    }

    /// <summary>
    /// 竞技模式
    /// </summary>
    public void StartCompetitiveMode()
    {
        print("预备竞技模式");
        // Same QueueUp layout as MatchGame, with the mode fixed at 0.
        NetPacket newItem = NetPacket.Create(UserMessage.QueueUp);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push((short)0);
        newItem.Push(2);
        ForwardProxy.Send(newItem);
    }

    public void SendCreateRoom(short playerCount)
    {
        print("Create  room!");
        // CreateRoom carries the user ID, the nickname and the requested Int16 player count.
        NetPacket newItem = NetPacket.Create(UserMessage.CreateRoom);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push(playerCount);
        ForwardProxy.Send(newItem);
    }
    public void SendJoinRoom(int roomID)
    {
        print("Join  room!");
        // Unlike CreateRoom, JoinRoom puts the Int32 room ID between the user ID and the nickname.
        // The JoinRoom reply is decoded by OnMsgJoinRoom.
        NetPacket newItem = NetPacket.Create(UserMessage.JoinRoom);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(roomID);
        newItem.Push(nickName, Encoding.Unicode);
        ForwardProxy.Send(newItem);
    }

    public void SendQueueMelee(short rank)
    {
        print("Join  Melee Queue!");
        // The three SendQueue methods differ only in the GameModeIndex written after the nickname:
        // Meleematch, Royale, or Competitive for the team queue. The rank follows as Int16.
        NetPacket newItem = NetPacket.Create(UserMessage.QueueUp);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push((short)GameModeIndex.Meleematch);
        newItem.Push(rank);
        ForwardProxy.Send(newItem);
    }
    public void SendQueueRoyale(short rank)
    {
        print("Join  Royale Queue!");
        NetPacket newItem = NetPacket.Create(UserMessage.QueueUp);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push((short)GameModeIndex.Royale);
        newItem.Push(rank);
        ForwardProxy.Send(newItem);
    }

    public void SendQueueTeam(short rank)
    {
        print("Join  Team Queue!");
        NetPacket newItem = NetPacket.Create(UserMessage.QueueUp);
        string userID = RangerNetwork.userID;
        string nickName = RangerNetwork.playerName;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(nickName, Encoding.Unicode);
        newItem.Push((short)GameModeIndex.Competitive);
        newItem.Push(rank);
        ForwardProxy.Send(newItem);
    }

    public void SendLeaveQueue()
    {
        print("Send  leave Queue!");
        // LeaveQueue has no payload; the confirmation is handled by OnMsgLeaveQueue.
        NetPacket newItem = NetPacket.Create(UserMessage.LeaveQueue);
        ForwardProxy.Send(newItem);
    }

    public void SendLeaveRoom()
    {
        print("Send  leave room!");
        NetPacket newItem = NetPacket.Create(UserMessage.LeaveRoom);
        ForwardProxy.Send(newItem);
        // The room is left on the lobby server, and the battle link is then closed straight away
        // without waiting for any reply.
        ForwardProxyBattle.Close(false);
    }

    public void SendSwitchMaster()
    {
        print("Send  switch master!");
        NetPacket newItem = NetPacket.Create(UserMessage.SwitchMaster);
        // Routes to the battle server while that link is up and to the lobby otherwise. The answer
        // comes back through OnMsgSwitchMaster, which is subscribed on both links.
        if (ForwardProxyBattle.Connected)
        {
            ForwardProxyBattle.Send(newItem);
        }
        else
        {
            ForwardProxy.Send(newItem);
        }
    }

    public void SendOpCustomInstantiate(string objName, Vector3 position, ViewCategory category)
    {
        print("Send OpCustom Instantiate!");
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        // OpCustom header: an Int16 CustomTarget and an Int16 CustomEvent, followed by
        // event-specific fields. This overload appends the position as three floats after the
        // category, matching what OpCustomInstantiateEvent reads.
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.Instantiate);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(objName, System.Text.Encoding.Unicode);
        newItem.Push((short)category);
        newItem.Push(position.x);
        newItem.Push(position.y);
        newItem.Push(position.z);
        ForwardProxy.Send(newItem);
    }

    public void SendInstantiateElement(ElementDataEstablish ede, ViewCategory category)
    {
        //观众模式禁止创建
        if (!PresetControl.pc.gc.NoticeOrNot())
            return;
        print("创建元素!");
        // Element spawn fields are the user ID, the Int16 ViewCategory, then battleGridID and
        // elementID narrowed to Int16. OpElementInstantiateEvent reads them back in that order.
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.InstantiateElement);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push((short)category);
        newItem.Push((short)ede.battleGridID);
        newItem.Push((short)ede.elementID);
        ForwardProxy.Send(newItem);
    }

    public void SendInstantiateMonster(MonsterDataEstablish mde, ViewCategory category)
    {
        //观众模式禁止创建
        if (!PresetControl.pc.gc.NoticeOrNot())
            return;
        print("创建怪物!");
        // Writes six Int16 values after the user ID: category, unitCategory, Id, BossID, BossAddHp
        // and IsCall as 1 or 0. Values outside the Int16 range wrap when cast.
        // OpMonsterInstantiateEvent reads them in the same order.
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.InstantiateMonster);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push((short)category);
        newItem.Push((short)mde.unitCategory);
        newItem.Push((short)mde.Id);
        newItem.Push((short)mde.BossID);
        newItem.Push((short)mde.BossAddHp);
        if(mde.IsCall)
            newItem.Push((short)1);
        else
            newItem.Push((short)0);

        ForwardProxy.Send(newItem);
    }


    /// <summary>
    /// Same as the positional overload but without coordinates, so the packet ends at the category.
    /// </summary>
    public void SendOpCustomInstantiate(string objName, ViewCategory category)
    {
        print("Send OpCustom Instantiate!");
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.Instantiate);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push(objName, System.Text.Encoding.Unicode);
        newItem.Push((short)category);
        ForwardProxy.Send(newItem);
    }

    public void SendOpCustomRpc(RangerView view, string method, CustomTarget target, object param)
    {
        // Sends nothing when NoticeOrNot returns false; the spawn and element-destroy methods make
        // the same check.
        if (!PresetControl.pc.gc.NoticeOrNot())
            return;
        print("Send OpCustom Rpc!");
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        // Here the caller chooses the CustomTarget, whereas the spawn and destroy packets always
        // address Othter. The view is identified by its owner's user ID plus its ID, the pair
        // receivers use with RangerHandle lookups.
        newItem.Push((short)target);
        newItem.Push((short)CustomEvent.RPC);
        newItem.Push(view.UserID, Encoding.Unicode);
        newItem.Push(view.ID);
        newItem.Push(method, System.Text.Encoding.Unicode);
        // Parameters are length-prefixed: an Int32 byte count, then the bytes from
        // GameUtility.ObjectToBytes, or a lone 0 when the parameter is null or serializes to
        // nothing. A 40-byte payload writes 40 followed by 40 bytes. The reader skips
        // deserialization when it sees 0 and leaves the parameter null.
        byte[] content = null;
        if (param != null)
        {
            content = GameUtility.ObjectToBytes(param);
            if (content.Length > 0)
            {
                newItem.Push(content.Length);
                newItem.Push(content);
            }
            else
            {
                newItem.Push(0);
            }
        }
        else
        {
            newItem.Push(0);
        }

        ForwardProxy.Send(newItem);
    }

    public void SendOpCustomGlobalRpc(string method, CustomTarget target, object param)
    {
        // The NoticeOrNot check applies only while GameScene is active, so global RPCs from any
        // other scene are always sent.
        Scene lastScene = SceneManager.GetActiveScene();
        if(lastScene.name == "GameScene")
            if (!PresetControl.pc.gc.NoticeOrNot())
                return;
        print("发送!" + method);
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)target);
        newItem.Push((short)CustomEvent.GlobalRPC);
        // GlobalRPC carries no view, only the method name and the same length-prefixed parameter
        // as SendOpCustomRpc.
        newItem.Push(method, System.Text.Encoding.Unicode);
        byte[] content = null;
        if (param != null)
        {
            content = GameUtility.ObjectToBytes(param);
            if (content.Length > 0)
            {
                newItem.Push(content.Length);
                newItem.Push(content);
            }
            else
            {
                newItem.Push(0);
            }
        }
        else
        {
            newItem.Push(0);
        }

        ForwardProxy.Send(newItem);
    }

    public void SendOpCustomGlobalRoomRpc(string method, CustomTarget target, object param)
    {
        print("发送房间消息!" + method);
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)target);
        // Same layout as SendOpCustomGlobalRpc but tagged GlobRoomRpc and sent without any scene
        // or NoticeOrNot check. Receivers apply it at once rather than queueing it.
        newItem.Push((short)CustomEvent.GlobRoomRpc);
        newItem.Push(method, System.Text.Encoding.Unicode);
        byte[] content = null;
        if (param != null)
        {
            content = GameUtility.ObjectToBytes(param);
            if (content.Length > 0)
            {
                newItem.Push(content.Length);
                newItem.Push(content);
            }
            else
            {
                newItem.Push(0);
            }
        }
        else
        {
            newItem.Push(0);
        }

        ForwardProxy.Send(newItem);
    }

    public void SendOpCustomProperties(PropertiesChangedTarget target, Hashtable ht)
    {
        print("Send " + target.ToString() + " Properties change!");
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.PropertiesChange);
        newItem.Push((short)target);
        // Room changes carry no ID after the target; Player changes add the local user ID, which
        // OpPropertiesChangedEvent reads before the length prefix. The Hashtable bytes are always
        // preceded by their Int32 length, with no zero-length shortcut.
        if (target == PropertiesChangedTarget.Room)
        {
        }
        else if (target == PropertiesChangedTarget.Player)
        {
            string userID = RangerNetwork.userID;
            newItem.Push(userID, Encoding.Unicode);
        }
        var content = GameUtility.ObjectToBytes(ht);
        newItem.Push(content.Length);
        newItem.Push(content);

        ForwardProxy.Send(newItem);
    }

    public void SendSerialize()
    {
        print("Send Serialize");
        // Sends only while both a local player and a room exist.
        if (RangerNetwork.player != null && RangerNetwork.room != null)
        {
            if (RangerNetwork.player.views != null)
            {
                // Only views that have at least one component and whose GameObject is active in
                // the hierarchy are considered.
                List<RangerView> allViews = RangerNetwork.player.views.Where(a => a.components != null && a.components.Count > 0 && a.gameObject.activeInHierarchy).ToList();
                List<RangerView> serializeViews = new List<RangerView>();
                foreach (var v in allViews)
                {
                    if (v != null && v.gameObject != null)
                    {
                        RangerView rView = v.GetComponent<RangerView>();
                        if (rView != null)
                        {
                            List<Component> ncs = rView.components;
                            if (ncs != null)
                            {
                                // A view qualifies only if it has exactly one component and that
                                // component's IsSendSerialize returns true. Views with two or more
                                // components are left out of this packet.
                                if (ncs.Count == 1)
                                {
                                    if ((ncs[0] as IRunObservable).IsSendSerialize())
                                        serializeViews.Add(v);
                                }
                            }
                        }
                    }
                }
                // No packet is sent when nothing qualifies. The header is the user ID, the Int16
                // view count and a type byte of 0. That byte tells OnMsgSerialize to feed the data
                // to each view's components rather than its state components.
                if (serializeViews.Count > 0)
                {
                    NetPacket newItem = NetPacket.Create(UserMessage.Serialize);
                    newItem.Push(RangerNetwork.userID, Encoding.Unicode);
                    newItem.Push((short)serializeViews.Count);
                    newItem.Push((byte)0);
                    foreach (var v in serializeViews)
                    {
                        if (v != null && v.gameObject != null)
                        {
                            // Each entry is the view ID followed by whatever the component pushes.
                            // The receiver has no per-entry length, so the bytes a component
                            // writes must match exactly what its OnRangerSerializeRead consumes.
                            newItem.Push(v.ID);
                            RangerView rView = v.GetComponent<RangerView>();
                            if (rView != null)
                            {
                                List<Component> ncs = rView.components;
                                if (ncs != null)
                                {
                                    if (ncs.Count == 1)
                                    {
                                        (ncs[0] as IRunObservable).OnRangerSerializePush(newItem);
                                    }
                                }
                            }
                        }
                    }
                    ForwardProxy.Send(newItem);
                }
            }
        }
    }

    /// <summary>
    /// Full state snapshot: every active view with components is included regardless of
    /// IsSendSerialize, and the type byte is 1. Each view's data comes from the stateComponents of
    /// that view and of every RangerView beneath it, in GetComponentsInChildren order, which the
    /// receiver walks the same way. A packet is sent even when the list is empty.
    /// </summary>
    public void SendStateSerialize()
    {
        print("Send Serialize");
        if (RangerNetwork.player != null && RangerNetwork.room != null)
        {
            if (RangerNetwork.player.views != null)
            {
                List<RangerView> allViews = RangerNetwork.player.views.Where(a => a.components != null && a.components.Count > 0 && a.gameObject.activeInHierarchy).ToList();
                NetPacket newItem = NetPacket.Create(UserMessage.Serialize);
                newItem.Push(RangerNetwork.userID, Encoding.Unicode);
                newItem.Push((short)allViews.Count);
                newItem.Push((byte)1);
                foreach (var v in allViews)
                {
                    if (v != null && v.gameObject != null)
                    {
                        newItem.Push(v.ID);
                        foreach (var vv in v.transform.GetComponentsInChildren<RangerView>())
                        {
                            foreach (var c in vv.stateComponents)
                            {
                                (c as IRunObservable).OnRangerSerializePush(newItem);
                            }
                        }
                    }
                }
                ForwardProxy.Send(newItem);
            }
        }
    }

    public void SendOpCustomCampChange(RangerPlayer player)
    {
        print("Send Camp Change!");
        // Returns before building a packet when player is null.
        if (player == null)
            return;
        NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
        newItem.Push((short)CustomTarget.Othter);
        newItem.Push((short)CustomEvent.CampChange);
        newItem.Push(player.ID, Encoding.Unicode);
        newItem.Push((short)player.Seat);
        // Only the master client appends the seat list: flag 1, then an Int16 count and an ID and
        // seat pair for each room member. Other clients write flag 0, so receivers apply just the
        // single seat.
        if (RangerNetwork.IsMasterClient)
        {
            newItem.Push((short)1);
            if (RangerNetwork.room != null && RangerNetwork.room.PlayerCount > 0)
            {
                newItem.Push((short)RangerNetwork.room.PlayerCount);
                foreach (var p in RangerNetwork.room.playerList)
                {
                    newItem.Push(p.ID, Encoding.Unicode);
                    newItem.Push((short)p.Seat);
                }
            }
        }
        else
        {
            newItem.Push((short)0);
        }

        ForwardProxy.Send(newItem);
    }

    public void SendOpCustomDestory(RangerView view)
    {
        print("Send Custom Destory!");
        if (view != null)
        {
            NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
            // Destroy is keyed by the owner's user ID and the view ID. OpCustomDestoryEvent reads
            // the same two fields and removes the view if it is found.
            newItem.Push((short)CustomTarget.Othter);
            newItem.Push((short)CustomEvent.Destory);
            newItem.Push(view.UserID, Encoding.Unicode);
            newItem.Push(view.ID);
            ForwardProxy.Send(newItem);
        }
    }

    public void SendOpCustomDestory(RangerView view, int battleGridID, int elementID)
    {
        if (!PresetControl.pc.gc.NoticeOrNot())
            return;
        print("销毁元素!");
        if (view != null)
        {
            // Element removal writes battleGridID and elementID with the int overload, not the
            // Int16 casts of the spawn packet. OpElementDestoryEvent reads the view ID, grid and
            // element as Int32 values after the user ID.
            NetPacket newItem = NetPacket.Create(UserMessage.OpCustom);
            newItem.Push((short)CustomTarget.Othter);
            newItem.Push((short)CustomEvent.DestoryElement);
            newItem.Push(view.UserID, Encoding.Unicode);
            newItem.Push(view.ID);
            newItem.Push(battleGridID);
            newItem.Push(elementID);
            ForwardProxy.Send(newItem);
        }
    }


    public void SendRoomToBattle()
    {
        print("Send Room To Battle!");
        // RoomToBattle has no payload.
        NetPacket newItem = NetPacket.Create(UserMessage.RoomToBattle);
        ForwardProxy.Send(newItem);
    }

    public void SendAskFriendListState(List<RangerFriend> friendList)
    {
        print("Send Ask Friend List State!");
        NetPacket newItem = NetPacket.Create(UserMessage.AskFriendListState);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        // Convert.ToInt16 throws OverflowException for lists longer than 32767.
        // OnMsgAskFriendListState pairs the i-th returned status with RangerNetwork.FriendList[i].
        short count = Convert.ToInt16(friendList.Count);
        newItem.Push(count);
        foreach (var friend in friendList)
        {
            newItem.Push(friend.ID, Encoding.Unicode);
        }
        ForwardProxy.Send(newItem);
    }

    public void SendPlayerInteractMatchInvite(string userID, int roomID)
    {
        print("Send Send Player Interact Match Invite!");
        // PlayerInteract packets start with the target user's ID and an Int16 PlayerInteractEvent;
        // this one adds the sender's name and the Int32 room ID.
        NetPacket newItem = NetPacket.Create(UserMessage.PlayerInteract);
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push((short)PlayerInteractEvent.SendMessage);
        newItem.Push(RangerNetwork.playerName, Encoding.Unicode);
        newItem.Push(roomID);
        ForwardProxy.Send(newItem);
    }

    public void SendPlayerInteractFriendMessageNotify(string userID)
    {
        print("Send Send Player Interact Message Notify!");
        NetPacket newItem = NetPacket.Create(UserMessage.PlayerInteract);
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push((short)PlayerInteractEvent.FriendMessageNotify);
        ForwardProxy.Send(newItem);
    }

    public void StartTeamQueueUp(List<RangerPlayer> players)
    {
        print("Send Start Team Queue Up!");
        // The team rank is the integer mean of GetRank over the non-null players; for example,
        // ranks 10 and 15 give 25 / 2 = 12.
        int totalRank = 0;
        int playerCount = 0;
        foreach (var player in players)
        {
            if (player != null)
            {
                int singleRank = player.GetRank();
                playerCount++;
                totalRank += singleRank;
            }
        }
        int averageRank = totalRank / playerCount;
        NetPacket newItem = NetPacket.Create(UserMessage.TeamQueueUp);
        string userID = RangerNetwork.userID;
        short rank = (short)averageRank;
        short count = (short)players.Count;
        // Defaults to Meleematch. A room whose custom mode category is Team queues as Competitive,
        // and any other category keeps the default.
        GameModeIndex type = GameModeIndex.Meleematch;
        if (RangerNetwork.room != null)
        {
            ModeCategory mc = RangerNetwork.room.GetCustomModeCategory();
            if (mc == ModeCategory.Melee)
            {
                type = GameModeIndex.Meleematch;
            }
            else if (mc == ModeCategory.Team)
            {
                type = GameModeIndex.Competitive;
            }
        }
        // Layout: the sender's ID, Int16 mode, Int16 average rank, Int16 member count, then each
        // member's ID and nickname.
        newItem.Push(userID, Encoding.Unicode);
        newItem.Push((short)type);
        newItem.Push(rank);
        newItem.Push(count);
        foreach (RangerPlayer player in players)
        {
            newItem.Push(player.ID, Encoding.Unicode);
            newItem.Push(player.NickName, Encoding.Unicode);
        }
        ForwardProxy.Send(newItem);
    }

    public void SendUserRegistration()
    {
        print("Send User Registration!");
        NetPacket newItem = NetPacket.Create(UserMessage.UserRegistration);
        string userID = RangerNetwork.userID;
        newItem.Push(userID, Encoding.Unicode);
        // Goes to the battle server once that link is connected, otherwise to the lobby.
        if (ForwardProxyBattle.Connected)
        {
            ForwardProxyBattle.Send(newItem);
        }
        else
        {
            ForwardProxy.Send(newItem);
        }
    }

    /// <summary>
    /// Reply layout after the status: Int32 room ID, the joining user's ID, the master's ID, an
    /// Int16 player count, and that many records read by RangerPlayer.Read. When the joiner is the
    /// local user, the room is rebuilt from scratch; otherwise only the joiner's record is appended
    /// to the existing room.
    /// </summary>
    void OnMsgJoinRoom(BinaryReader br)
    {
        print("Joined room!");
        errorCode = br.ReadInt16();
        print("errocr code:" + errorCode);
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            int roomID = br.ReadInt32();
            string userID = br.ReadUnicodeString();
            string masterClientID = br.ReadUnicodeString();
            short playerCount = br.ReadInt16();
            if (userID == RangerNetwork.userID)
            {
                RangerRoom room = new RangerRoom();
                room.ID = roomID;
                room.playerList = new List<RangerPlayer>();
                for (short i = 0; i < playerCount; i++)
                {
                    RangerPlayer tempPlayer = new RangerPlayer();
                    tempPlayer.Read(br);
                    room.playerList.Add(tempPlayer);
                    // RangerNetwork.player is replaced by the record whose ID matches, so it
                    // refers to an entry in the new room's list.
                    if (tempPlayer.ID == userID)
                        RangerNetwork.player = tempPlayer;
                }
                RangerNetwork.room = room;
                RangerNetwork.masterClientID = masterClientID;
                // In custom rooms, the master client takes seat 1 before OnJoinCustomRoom fires.
                if (GlobalManager.modeCategory == ModeCategory.Custom)
                {
                    if (RangerNetwork.IsMasterClient)
                    {
                        if (RangerNetwork.player != null)
                            RangerNetwork.player.Seat = 1;
                    }
                    RangerNetwork.player.SetRank();
                    SendMessage(RangerMesageEvent.OnJoinCustomRoom.ToString());
                }
            }
            else
            {
                List<RangerPlayer> players = new List<RangerPlayer>();
                for (short i = 0; i < playerCount; i++)
                {
                    RangerPlayer tempPlayer = new RangerPlayer();
                    tempPlayer.Read(br);
                    players.Add(tempPlayer);
                }
                // Of all the records received, only the joining user's is kept; if it is missing,
                // nothing is added to the room.
                RangerPlayer player = players.FirstOrDefault(a => a.ID == userID);
                if (player != null)
                {
                    if (RangerNetwork.room != null)
                    {
                        if (RangerNetwork.room.playerList != null)
                        {
                            RangerNetwork.room.playerList.Add(player);
                        }
                    }
                }
                if (GlobalManager.modeCategory == ModeCategory.Custom)
                {
                    // The master fills the empty seats and raises the joiner's camp event locally.
                    // It then broadcasts seats through SendOpCustomCampChange, which includes the
                    // full list because this client is master. Finally it reapplies the room's
                    // current custom properties through SetCustomProperties.
                    if (RangerNetwork.IsMasterClient)
                    {
                        DistributionCamp();
                        RangerNetwork.player.SetRank();
                        CampChangeMessage(userID);
                        SendOpCustomCampChange(player);
                        if (RangerNetwork.room != null)
                            RangerNetwork.room.SetCustomProperties(RangerNetwork.room.CustomProperties);
                    }
                }
            }
        }
        else
        {
            // On failure, the status is passed to the listener as a RangerNet.ErrorCode.
            SendMessage(RangerMesageEvent.OnJoinRoomError.ToString(), (RangerNet.ErrorCode)errorCode);
        }
    }

    /// <summary>
    /// 分配阵营
    /// </summary>
    void DistributionCamp()
    {
        // Gives each unseated player (Seat 0), in list order, the lowest seat number from 1 to N
        // not yet taken. Example with seats 1, 0, 0, 3: seat 1 exists, seat 2 goes to the first 0,
        // seat 3 exists, and seat 4 goes to the next 0, giving 1, 2, 4, 3. Players who already
        // hold a seat keep it.
        if (RangerNetwork.room != null)
        {
            if (RangerNetwork.room.playerList != null && RangerNetwork.room.playerList.Count > 0)
            {
                List<RangerPlayer> players = RangerNetwork.room.playerList;
                int allCount = players.Count;
                for (int i = 0; i < allCount; i++)
                {
                    //具有该值了
                    if (players.Exists(p => p.Seat == i + 1))
                        continue;
                    foreach (var p in players)
                    {
                        if (p.Seat == 0)
                        {
                            p.Seat = i + 1;
                            break;
                        }
                    }
                }
            }
        }
    }

    void OnMsgLeaveRoom(BinaryReader br)
    {
        print("On msg level room!");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            // Layout after the status: the leaving player's ID and the new master's ID. The
            // previous master ID is saved first, so a change can still be detected after
            // RangerNetwork.masterClientID is overwritten.
            string lastMstID = RangerNetwork.masterClientID;
            string exitPlayerID = br.ReadUnicodeString();
            string masterClientID = br.ReadUnicodeString();

            // Scene cleanup for the leaver runs before the master ID is updated.
            LeaveTheRoom(exitPlayerID);
            RangerNetwork.masterClientID = masterClientID;

            RangerPlayer player = RangerHandle.GetPlayer(exitPlayerID);
            RangerPlayer masterPlayer = RangerHandle.GetPlayer(masterClientID);
            if (player != null)
            {
                var exitViews = player.views;
                if (exitViews != null)
                {
                    // The leaver's Scene-category views are handed to the new master with fresh
                    // IDs from GetNextID, so they remain owned by a present player after
                    // RemovePlayer drops the leaver. Other views are not moved.
                    if(masterPlayer != null)
                    {
                        if (masterPlayer.views != null)
                        {
                            foreach (var v in exitViews)
                            {
                                if (v.ViewCategory == ViewCategory.Scene)
                                {
                                    v.ID = RangerHandle.GetNextID(masterClientID);
                                    v.UserID = masterClientID;
                                    masterPlayer.views.Add(v);
                                }
                            }
                        }
                    }
                }
                RangerHandle.RemovePlayer(exitPlayerID);
            }
            // OnLevelRoom always fires on success; OnMasterSwitch follows only when the master ID
            // changed.
            SendMessage(RangerMesageEvent.OnLevelRoom.ToString(), exitPlayerID);
            if (lastMstID != RangerNetwork.masterClientID)
            {
                SendMessage(RangerMesageEvent.OnMasterSwitch.ToString());
            }
        }
    }

    /// <summary>
    /// Takes effect only when GameScene is active and PresetControl.pc exists, passing the leaver's
    /// ID to LeaveRoom. The HomePageScene check returns early, but no other scene reaches the call
    /// either.
    /// </summary>
    void LeaveTheRoom(string userID)
    {
        Scene lastScene = SceneManager.GetActiveScene();
        if ((lastScene.name == "HomePageScene") && (NetworkController.networkController == null))
            return;
        if (lastScene.name == "GameScene")
        {
            PresetControl pc = PresetControl.pc;
            if (pc == null)
                return;
            pc.gc.LeaveRoom(true, userID);
        }
    }

    /// <summary>
    /// Moves Scene views from the previous master to the new one, reissuing their IDs, and raises
    /// OnMasterSwitch. Nothing moves when the master is unchanged or the previous master is not
    /// known locally.
    /// </summary>
    void OnMsgSwitchMaster(BinaryReader br)
    {
        print("On msg switch master!");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            string masterClientID = br.ReadUnicodeString();
            string lastMasterClientID = RangerNetwork.masterClientID;
            RangerPlayer lastMasterPlayer = RangerHandle.GetPlayer(lastMasterClientID);
            RangerPlayer masterPlayer = RangerHandle.GetPlayer(masterClientID);
            RangerNetwork.masterClientID = masterClientID;
            if (lastMasterPlayer != null && lastMasterClientID != masterClientID)
            {
                var lastViews = lastMasterPlayer.views;
                int count = lastViews.Count;
                if (lastViews != null)
                {
                    if (masterPlayer != null && masterPlayer.views != null)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            var v =lastViews[i];
                            if (v.ViewCategory == ViewCategory.Scene)
                            {
                                v.ID = RangerHandle.GetNextID(masterClientID);
                                v.UserID = masterClientID;
                                masterPlayer.views.Add(v);
                            }
                        }
                    }
                }
                // Removal runs backwards so deleting an entry does not shift the entries still to
                // be visited. It runs even when the new master was not found, in which case the
                // Scene views are dropped without being transferred.
                for (int i = lastViews.Count - 1; i >= 0; i--)
                {
                    var v = lastViews[i];
                    if (v.ViewCategory == ViewCategory.Scene)
                    {
                        lastViews.Remove(v);
                    }
                }
                SendMessage(RangerMesageEvent.OnMasterSwitch.ToString());
            }
        }
    }

    void OnMsgOpCustom(BinaryReader br)
    {
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            // Every OpCustom packet starts with the status and an Int16 CustomEvent, and the
            // matching Op method decodes the rest. Values not listed here are ignored.
            switch ((CustomEvent)br.ReadInt16())
            {
                case CustomEvent.Instantiate:
                    break;
                case CustomEvent.Destory:
                    break;
                case CustomEvent.RPC:
                    OpCustomRpcEvent(br);
                    break;
                case CustomEvent.PropertiesChange:
                    OpPropertiesChangedEvent(br);
                    break;
                case CustomEvent.CampChange:
                    OpCampChangeEvent(br);
                    break;
                case CustomEvent.GlobalRPC:
                    OpCustomGlobalRpcEvent(br);
                    break;
                case CustomEvent.GlobRoomRpc:
                    OpCustomGlobalRoomRpcEvent(br);
                    break;
                case CustomEvent.InstantiateElement:
                    OpElementInstantiateEvent(br, "创建元素镜像!");
                    break;
                case CustomEvent.InstantiateMonster:
                    OpMonsterInstantiateEvent(br, "创建怪物镜像!");
                    break;
                case CustomEvent.DestoryElement:
                    OpElementDestoryEvent(br, "销毁元素镜像!");
                    break;
                case CustomEvent.DestoryMonster:
                    OpMonsterDestoryEvent(br, "销毁怪物镜像!");
                    break;

            }
        }
    }


    void OpCustomGlobalRoomRpcEvent(BinaryReader br)
    {
        // Applied immediately through GlobalRPCHandle whatever the scene, unlike GlobalRPC, which
        // is queued outside battle. This component is passed as mono.
        string method = br.ReadUnicodeString();
        int afteLength = br.ReadInt32();
        object content = null;
        if (afteLength > 0)
        {
            content = GameUtility.BytesToObject(br.ReadBytes(afteLength));
        }

        RangerHandle.GlobalRPCHandle(new GlobalRPCEventModel()
        {
            Method = method,
            MethodParam = content,
            mono = this
        });
    }

    void OpElementInstantiateEvent(BinaryReader br, string name)
    {
        string userID = br.ReadUnicodeString();
        short category = br.ReadInt16();

        ElementDataEstablish ede = new ElementDataEstablish();
        ede.UserID = userID;
        ede.battleGridID = br.ReadInt16();
        ede.elementID = br.ReadInt16();
        ede.campType = CampType.电脑;
        ede.ViewCategory = (ViewCategory)category;

        // Mirrored elements are tagged CampType.电脑. In the battle scene the element is created
        // now; otherwise its data waits in RangerHandle.edes.
        if (RangerHandle.isInBattleScene)
        {
            RangerHandle.InstantiateElement(ede);
        }
        else
        {
            RangerHandle.edes.Add(ede);
        }
    }

    /// <summary>
    /// Reads the six Int16 fields written by SendInstantiateMonster; any nonzero IsCall value
    /// becomes true.
    /// </summary>
    void OpMonsterInstantiateEvent(BinaryReader br, string name)
    {
        string userID = br.ReadUnicodeString();
        short category = br.ReadInt16();

        MonsterDataEstablish mde = new MonsterDataEstablish();
        mde.UserID = userID;
        mde.CampType = CampType.电脑;
        mde.unitCategory = (UnitCategory)br.ReadInt16();
        mde.Id = br.ReadInt16();
        mde.BossID = br.ReadInt16();
        mde.BossAddHp = br.ReadInt16();
        int isCall = br.ReadInt16();
        if (isCall == 0)
            mde.IsCall = false;
        else
            mde.IsCall = true;
        mde.ViewCategory = (ViewCategory)category;
        // Created at once in the battle scene, otherwise held in RangerHandle.mdes.
        if (RangerHandle.isInBattleScene)
        {
            RangerHandle.InstantiateMonster(mde);
        }
        else
        {
            RangerHandle.mdes.Add(mde);
        }
    }

    /// <summary>
    /// Reads the user ID, view ID, battleGridID and elementID as Int32 values. It calls RemoveGem
    /// with the grid and element IDs, then destroys the view found by user ID and view ID, if there
    /// is one.
    /// </summary>
    void OpElementDestoryEvent(BinaryReader br, string name)
    {
        print("销毁元素镜像! ");
        string userID = br.ReadUnicodeString();
        int id = br.ReadInt32();
        int battleGridID = br.ReadInt32();
        int elementID = br.ReadInt32();
        PresetControl p = PresetControl.pc;
        if(p != null && p.nc != null)
        {
            p.gc.RemoveGem(battleGridID, elementID, CampType.电脑);
        }

        var view = RangerHandle.GetView(userID, id);
        if (view != null)
        {
            RangerHandle.RangerDestroy(view);
        }
    }

    /// <summary>
    /// Reads the same four fields in the same order as OpElementDestoryEvent and takes the same two
    /// actions.
    /// </summary>
    void OpMonsterDestoryEvent(BinaryReader br, string name)
    {
        print("销毁元素镜像! ");
        string userID = br.ReadUnicodeString();
        int id = br.ReadInt32();
        int battleGridID = br.ReadInt32();
        int elementID = br.ReadInt32();
        PresetControl p = PresetControl.pc;
        if (p != null && p.nc != null)
        {
            p.gc.RemoveGem(battleGridID, elementID, CampType.电脑);
        }

        var view = RangerHandle.GetView(userID, id);
        if (view != null)
        {
            RangerHandle.RangerDestroy(view);
        }
    }

    /// <summary>
    /// Layout: sender ID, Int16 view count, a type byte (0 for components, 1 for state components),
    /// then for each view an Int32 ID followed by its data. Each view's data is handed to every
    /// RangerView in its hierarchy, in GetComponentsInChildren order.
    /// </summary>
    void OnMsgSerialize(BinaryReader br)
    {
        print("on msg Serialize!");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            string userID = br.ReadUnicodeString();
            int count = br.ReadInt16();
            byte sType = br.ReadByte();
            RangerPlayer player = RangerHandle.GetPlayer(userID);
            if (player != null)
            {
                if (player.views != null)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int id = br.ReadInt32();
                        RangerView view = RangerHandle.GetView(player, id);
                        if (view != null)
                        {
                            if (view.transform != null)
                            {
                                foreach (var v in view.transform.GetComponentsInChildren<RangerView>())
                                {
                                    // A type byte other than 0 or 1 reads nothing for the view.
                                    if (sType == 0)
                                    {
                                        if (v.components != null)
                                            foreach (var c in v.components)
                                            {
                                                (c as IRunObservable).OnRangerSerializeRead(br);
                                            }
                                    }
                                    else if (sType == 1)
                                    {
                                        if (v.stateComponents != null)
                                            foreach (var c in v.stateComponents)
                                            {
                                                (c as IRunObservable).OnRangerSerializeRead(br);
                                            }
                                    }
                                }
                            }
                        }
                        else
                            break; //本地没有这个物体，读不出它的数据，其后的数据也就对不上了
                    }
                }
            }
        }
    }

    /// <summary>
    /// On success, the packet carries the battle server address as an ASCII string and a UInt16
    /// port, which starts the battle connection.
    /// </summary>
    void OnMsgGameStart(BinaryReader br)
    {
        print("msg game start ! ");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            string ip = br.ReadASCIIString();
            ushort port = br.ReadUInt16();
            ConnectBattle(ip, port);
        }
    }

    /// <summary>
    /// 各种需要在客户端展示的消息
    /// </summary>
    /// <param name="br"></param>
    void OnMsgNoticeMessage(BinaryReader br)
    {
        // Only logs the status and the Int16 notice code; nothing else reacts to it here.
        print("On msg notice Message");
        errorCode = br.ReadInt16();
        print("error code:" + errorCode.ToString());
        short msg = br.ReadInt16();
        print("notice message:" + msg);
    }

    /// <summary>
    /// 询问好友状态
    /// </summary>
    /// <param name="br"></param>
    void OnMsgAskFriendListState(BinaryReader br)
    {
        print("On msg ask friend list state");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            // Status i updates RangerNetwork.FriendList[i], so the reply order must match that
            // list. OnAskFriendListState fires after all entries are applied.
            short count = br.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                FriendStaus staus = (FriendStaus)br.ReadInt16();
                RangerFriend friend = RangerNetwork.FriendList[i];
                if (friend != null)
                {
                    friend.FriendStaus = staus;
                }
            }
            SendMessage(RangerMesageEvent.OnAskFriendListState.ToString());
        }
    }

    /// <summary>
    /// 各种玩家间交互的消息
    /// </summary>
    /// <param name="br"></param>
    void OnMsgPlayerInteract(BinaryReader br)
    {
        print("on msg player interact!");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            switch ((PlayerInteractEvent)br.ReadInt16())
            {
                case PlayerInteractEvent.SendMessage:
                    break;
                case PlayerInteractEvent.MatchInvite:
                    PlayerInteractMatchInviteEvent(br);
                    break;
                case PlayerInteractEvent.FriendMessageNotify:
                    PlayerInteractFriendMessageNotifyEvent(br);
                    break;
            }
        }
    }

    void OnMsgTeamQueueUp(BinaryReader br)
    {
        print("on msg team queue up!");
        errorCode = br.ReadInt16();
        if (errorCode == (short)ErrorCode.Succeeded)
        {
            // On success, the Loading scene is loaded through GlobalManager.
            GlobalManager.loadScene("Loading");
        }
    }

    /// <summary>
    /// 离开匹配队列成功
    /// </summary>
    /// <param name="br"></param>
    void OnMsgLeaveQueue(BinaryReader br)
    {
        // Raises OnLeaveQueue without reading the packet's contents.
        print("on msg leave queue up!");
        SendMessage(RangerMesageEvent.OnLeaveQueue.ToString());
    }

    void PlayerInteractMatchInviteEvent(BinaryReader br)
    {
        //用户名
        string userName = br.ReadUnicodeString();
        //房间号
        int roomID = br.ReadInt32();
        // Fires OnReceiveMatchInvite, with the name and room ID in a two-element object array,
        // only when the name is non-empty and the room ID is positive.
        if (!string.IsNullOrEmpty(userName) && roomID > 0)
        {
            SendMessage(RangerMesageEvent.OnReceiveMatchInvite.ToString(), new object[] { userName, roomID });
        }
    }

    void PlayerInteractFriendMessageNotifyEvent(BinaryReader br)
    {
        SendMessage(RangerMesageEvent.OnReceiveFriendMessageNotify.ToString());
    }

    /// <summary>
    /// Mirrors the positional SendOpCustomInstantiate layout: user ID, object name, Int16 category
    /// and three floats. In battle the object is created at once; otherwise the event joins
    /// RangerHandle.instantiateQueue.
    /// </summary>
    void OpCustomInstantiateEvent(BinaryReader br)
    {
        print("Op Custom Instantiate Event! ");
        string userID = br.ReadUnicodeString();
        string objName = br.ReadUnicodeString();
        short category = br.ReadInt16();
        float x = br.ReadSingle();
        float y = br.ReadSingle();
        float z = br.ReadSingle();
        Vector3 pos = new Vector3(x, y, z);

        InstantiateEvent instantiateEvent = new InstantiateEvent();
        instantiateEvent.UserID = userID;
        instantiateEvent.ObjectName = objName;
        instantiateEvent.Position = pos;
        instantiateEvent.ViewCategory = (ViewCategory)category;
        if (RangerHandle.isInBattleScene)
        {
            RangerHandle.Instantiate(instantiateEvent);
        }
        else
        {
            RangerHandle.instantiateQueue.Add(instantiateEvent);
        }
    }

    /// <summary>
    /// Reads the owner ID, view ID, method name and the length-prefixed parameter; a length of 0
    /// leaves the parameter null. Outside the battle scene, the call is queued in
    /// rpcEventModelQueue instead of run.
    /// </summary>
    void OpCustomRpcEvent(BinaryReader br)
    {
        print("Op Custom Rpc Event! ");
        string userID = br.ReadUnicodeString();
        int viewID = br.ReadInt32();
        string method = br.ReadUnicodeString();
        int afteLength = br.ReadInt32();
        object rpcMethodParam = null;
        if (afteLength > 0)
        {
            rpcMethodParam = GameUtility.BytesToObject(br.ReadBytes(afteLength));
        }
        RPCEventModel rpcEventModel = new RPCEventModel();
        rpcEventModel.UserID = userID;
        rpcEventModel.ViewID = viewID;
        rpcEventModel.Method = method;
        rpcEventModel.MethodParam = rpcMethodParam;

        if (RangerHandle.isInBattleScene)
        {
            RangerHandle.RPCHandle(rpcEventModel);
        }
        else
        {
            RangerHandle.rpcEventModelQueue.Add(rpcEventModel);
        }
    }

    /// <summary>
    /// Same parameter decoding as OpCustomRpcEvent but with no view. Outside the battle scene the
    /// call is queued in globalRpcEventModelQueue.
    /// </summary>
    void OpCustomGlobalRpcEvent(BinaryReader br)
    {
        string method = br.ReadUnicodeString();
        print("接收!" + method);
        int afteLength = br.ReadInt32();
        object rpcMethodParam = null;
        if (afteLength > 0)
        {
            rpcMethodParam = GameUtility.BytesToObject(br.ReadBytes(afteLength));
        }
        GlobalRPCEventModel rpcEventModel = new GlobalRPCEventModel();
        rpcEventModel.Method = method;
        rpcEventModel.MethodParam = rpcMethodParam;
        rpcEventModel.mono = this;
        if (RangerHandle.isInBattleScene)
        {
            RangerHandle.GlobalRPCHandle(rpcEventModel);
        }
        else
        {
            RangerHandle.globalRpcEventModelQueue.Add(rpcEventModel);
        }
    }

    /// <summary>
    /// After the Int16 target, Room changes hold a length-prefixed Hashtable, and Player changes
    /// hold a user ID followed by the Hashtable. The bytes are deserialized only when the room or
    /// player is known locally, but the change event is raised either way.
    /// </summary>
    void OpPropertiesChangedEvent(BinaryReader br)
    {
        print("Op Properties  Event! ");
        Hashtable ht = new Hashtable();
        PropertiesChangedTarget target = (PropertiesChangedTarget)br.ReadInt16();
        switch (target)
        {
            case PropertiesChangedTarget.Room:
                if (RangerNetwork.room != null)
                {
                    int byteLeng = br.ReadInt32();
                    RangerHandle.SetMessageRoomProperties(GameUtility.BytesToObject(br.ReadBytes(byteLeng)) as Hashtable);
                }
                SendMessage(RangerMesageEvent.OnPropertiesChange.ToString(), target);
                break;
            case PropertiesChangedTarget.Player:
                string userID = br.ReadUnicodeString();
                RangerPlayer player = RangerHandle.GetPlayer(userID);
                if (player != null)
                {
                    int byteLeng = br.ReadInt32();
                    RangerHandle.SetMessagePlayerProperties(GameUtility.BytesToObject(br.ReadBytes(byteLeng)) as Hashtable, player);
                }
                SendMessage(RangerMesageEvent.OnPlayerPropertiesChange.ToString(), userID);
                break;
        }
    }

    /// <summary>
    /// Reads the layout written by SendOpCustomCampChange: the changed player's ID and seat, a
    /// flag, and, when the flag is 1, a count of ID and seat pairs. OnCampChanged fires only for
    /// players whose seat actually changed, and unknown IDs are read past without effect.
    /// </summary>
    void OpCampChangeEvent(BinaryReader br)
    {
        print("Op Camp Change  Event! ");
        string userID = br.ReadUnicodeString();
        short seat = br.ReadInt16();
        RangerPlayer player = RangerHandle.GetPlayer(userID);
        if (player != null)
        {
            int lastSeat = player.Seat;
            player.Seat = seat;
            if (lastSeat != seat)
                CampChangeMessage(userID);
        }
        if (br.ReadInt16() == 1)
        {
            short totalNum = br.ReadInt16();
            if (totalNum > 0)
            {
                for (int i = 0; i < totalNum; i++)
                {
                    string memberID = br.ReadUnicodeString();
                    short tempSeat = br.ReadInt16();
                    RangerPlayer tempPlayer = RangerHandle.GetPlayer(memberID);
                    if (tempPlayer != null)
                    {
                        int lastSeat = tempPlayer.Seat;
                        tempPlayer.Seat = tempSeat;
                        if (lastSeat != tempSeat)
                            CampChangeMessage(memberID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises OnCampChanged with the user's ID, both for seats assigned locally by the master and
    /// for changes received from others.
    /// </summary>
    void CampChangeMessage(string userID)
    {
        SendMessage(RangerMesageEvent.OnCampChanged.ToString(), userID);
    }

    /// <summary>
    /// Reads the owner ID and view ID written by SendOpCustomDestory and destroys the view if it is
    /// found.
    /// </summary>
    void OpCustomDestoryEvent(BinaryReader br)
    {
        print("Op Custom Destory Event! ");
        string userID = br.ReadUnicodeString();
        int viewID = br.ReadInt32();
        RangerView view = RangerHandle.GetView(userID, viewID);
        if (view != null)
        {
            RangerHandle.RangerDestroy(view);
        }
    }

    /// <summary>
    /// Reports the battle link's rtt while that link is connected, otherwise the lobby's.
    /// </summary>
    public int GetPing()
    {
        int result = 0;
        if ((ForwardProxyBattle != null) && (ForwardProxyBattle.Connected))
        {
            result = ForwardProxyBattle.rtt;
        }
        else
        {
            result = ForwardProxy.rtt;
        }
        return result;
    }

    /// <summary>
    /// Reflects only the lobby link, not the battle link.
    /// </summary>
    public bool Connected()
    {
        return this.ForwardProxy.Connected;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Enters the game through NetworkController when one exists; the message payload is not read.
    /// </summary>
    void OnMsgAllReady(BinaryReader br)
    {
        print("匹配成功，开始游戏");
        var networkController = NetworkController.networkController;
        if (networkController != null)
        {
            networkController.EnterGame();
        }
    }

    public NetWorkSend()
    {
    }
}
