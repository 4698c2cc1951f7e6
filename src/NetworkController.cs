/*
 * The controller that queues the player for a match (QueueUp) and enters the battle (EnterGame).
 * It sits on NetWorkSend's object, which is kept across scenes, so it also receives the messages
 * NetWorkSend sends to its own object: on connecting it creates or joins the custom room that
 * GlobalManager.CustomRoomEvent asks for, then keeps the room panel in step with the joins,
 * leaves, seats, modes and ranks, and tips a failed join. NetworkController.networkController is
 * its shared instance. EnterGame loads GameScene through LoadingScene; GameControl takes the
 * battle on from the globals that Mode (or the match) set. In the battle it receives the other
 * players' global RPCs (expressions, scrolls, exchanges, boss skills, battle-royale failures) and
 * applies them to the battle through PresetControl.pc, the opponent being the 电脑 side. Entering
 * an online battle it sends its formation, scroll bar and bonuses to the others (SyncGlobRpcData).
 */
using System.Linq;
using RangerNet;
using UnityEngine;

public class NetworkController : MonoBehaviour
{
    public static NetworkController networkController;

    private void Awake()
    {
        networkController = this;
    }

    private void Update()
    {
        //不在房间时，联网模块的ID和名字跟着登录的玩家
        if (RangerNetwork.room == null)
        {
            SetUser();
        }
    }

    /// <summary>
    /// 把玩家的ID和名字交给联网模块
    /// </summary>
    private void SetUser()
    {
        RangerNetwork.userID = GlobalManager.GetBriefUser().UserID.ToString();
        RangerNetwork.playerName = GlobalManager.GetBriefUser().UserName;
    }

    /// <summary>
    /// 快速匹配：1 竞技，2 协作，3 大乱斗
    /// </summary>
    public void QueueUp(int id)
    {
        GlobalManager.roomMode = RoomMode.匹配;
        GlobalManager.modeCategory = ModeCategory.None;
        SetQueueMode(id);
        GlobalManager.SaveReplicaModeData(false);
        RangerNetwork.StartMatchGame(GlobalManager.gameMode == GameMode.大乱斗 ? 3 : (int)GlobalManager.gameMode);
    }

    /// <summary>
    /// 快速匹配编号对应的模式：1 竞技，2 协作，3 大乱斗
    /// </summary>
    public static void SetQueueMode(int id)
    {
        switch (id)
        {
            case 1:
                GlobalManager.gameMode = GameMode.竞技;
                break;
            case 2:
                GlobalManager.gameMode = GameMode.协作;
                break;
            case 3:
                GlobalManager.gameMode = GameMode.大乱斗;
                break;
        }
    }

    public void EnterGame()
    {
        //自建房间开战时还没有记录本局的模式数据
        if (GlobalManager.roomMode == RoomMode.组队)
        {
            GlobalManager.SaveReplicaModeData(false);
        }
        if (GlobalManager.roomMode != RoomMode.单人)
        {
            //把自己的阵法、卷轴栏和加成告诉对方
            UserData ud = GlobalManager.getUserData();
            SendGlobRpcData(GlobRpcType.同步阵法, GlobalManager.PlayerGameFormation);
            SendGlobRpcData(GlobRpcType.同步卷轴, ud.EquiScrollState, ud.EquiScrollID, ud.EquiScrollNumber);
            SendGlobRpcData(GlobRpcType.同步加成, ud.SpiritBonusSet, ud.GetGroundBonusSet());
        }
        GlobalManager.loadSceneLoading("GameScene");
    }

    private static void SendGlobRpcData(GlobRpcType type, params object[] param)
    {
        RangerNetwork.SendGlobalRoomRPC("SyncGlobRpcData", CustomTarget.Othter, new GlobRpcData { Type = type, Params = param });
    }

    /// <summary>
    /// 对方的阵法、卷轴栏或加成：进了战斗场景就执行，否则等进场时执行
    /// </summary>
    void SyncGlobRpcData(object[] args)
    {
        if (RangerHandle.isInBattleScene)
        {
            PresetControl.pc.guic.ExecutionGlobRpcData((GlobRpcData)args[0]);
        }
        else
        {
            RangerHandle.globRpcDatas.Add((GlobRpcData)args[0]);
        }
    }

    /// <summary>
    /// 连上服务器：按需要创建或加入自建房间
    /// </summary>
    void OnConnect()
    {
        switch (GlobalManager.CustomRoomEvent)
        {
            case CustomRoomEvent.Create:
                RangerNetwork.SendCreateRoom((short)(GlobalManager.gameMode == GameMode.大乱斗 ? 4 : 2));
                break;
            case CustomRoomEvent.Join:
                RangerNetwork.SendJoinRoom(GlobalManager.roomID);
                break;
        }
        GlobalManager.CustomRoomEvent = CustomRoomEvent.None;
    }

    void OnError()
    {
        TipsUtils.DisplayTips("网络连接失败！", 1f);
    }

    static SelfBuiltRoomPanel RoomPanel
    {
        get
        {
            SocialPanel social = FindObjectsOfType<SocialPanel>().FirstOrDefault();
            return social != null ? social.selfBuiltRoomPanel : null;
        }
    }

    /// <summary>
    /// 打开着的房间面板（没打开就是null）
    /// </summary>
    static SelfBuiltRoomPanel OpenRoomPanel
    {
        get
        {
            SelfBuiltRoomPanel panel = RoomPanel;
            return panel != null && panel.isActiveAndEnabled ? panel : null;
        }
    }

    /// <summary>
    /// 进入自建房间：打开房间面板，列出房间里的玩家
    /// </summary>
    void OnJoinCustomRoom()
    {
        SelfBuiltRoomPanel panel = RoomPanel;
        if (panel == null) return;
        panel.OpenPanel(RangerNetwork.room.ID);
        foreach (RangerPlayer player in RangerNetwork.room.playerList.OrderBy(a => a.Seat))
        {
            panel.NewUser(player);
        }
        if (RangerNetwork.IsMasterClient)
        {
            panel.SetCustomBateleMode(GlobalManager.gameMode);
        }
    }

    void OnJoinRoomError(ErrorCode errorCode)
    {
        switch (errorCode)
        {
            case ErrorCode.PlatoonFull:
                TipsUtils.DisplayTips("房间已满！", 1f);
                break;
            case ErrorCode.AlreadyInPlatoon:
                TipsUtils.DisplayTips("已在房间中！", 1f);
                break;
            case ErrorCode.PlatoonNotExist:
                TipsUtils.DisplayTips("房间不存在！", 1f);
                break;
        }
    }

    /// <summary>
    /// 有玩家离开房间
    /// </summary>
    void OnLevelRoom(string userID)
    {
        SelfBuiltRoomPanel panel = OpenRoomPanel;
        if (panel != null)
        {
            panel.RemoveUser(userID);
        }
    }

    void OnMasterSwitch()
    {
        SelfBuiltRoomPanel panel = OpenRoomPanel;
        if (panel != null)
        {
            panel.RefreshRoom();
        }
    }

    /// <summary>
    /// 玩家有了座位（新加入）
    /// </summary>
    void OnCampChanged(string userID)
    {
        SelfBuiltRoomPanel panel = OpenRoomPanel;
        RangerPlayer player = RangerHandle.GetPlayer(userID);
        if (panel != null && player != null)
        {
            panel.NewUser(player);
        }
    }

    /// <summary>
    /// 房主改了房间模式
    /// </summary>
    void OnPropertiesChange(PropertiesChangedTarget target)
    {
        SelfBuiltRoomPanel panel = OpenRoomPanel;
        object mode = RangerNetwork.room != null ? RangerNetwork.room.CustomProperties[GlobalManager.ROOM_CUSTOM_MODE] : null;
        if (panel != null && mode != null && !RangerNetwork.IsMasterClient)
        {
            panel.PanelRefresh((GameMode)mode);
            panel.RefreshRoom();
        }
    }

    void OnPlayerPropertiesChange(string userID)
    {
        SelfBuiltRoomPanel panel = OpenRoomPanel;
        RangerPlayer player = RangerHandle.GetPlayer(userID);
        if (panel != null && player != null)
        {
            panel.RefreshCombatPower(player);
        }
    }

    /// <summary>
    /// 房主把人踢出房间
    /// </summary>
    void KickRoom(object[] args)
    {
        if ((string)args[0] == RangerNetwork.userID)
        {
            SelfBuiltRoomPanel panel = RoomPanel;
            if (panel != null) panel.ClosePanel();
            TipsUtils.DisplayTips("你已被移出房间！", 1f);
        }
    }

    /// <summary>
    /// 对方的表情：(表情ID)
    /// </summary>
    void SendExpressionPack(object[] args)
    {
        PresetControl.pc.guic.computerPanel.ClickButton((int)args[0]);
    }

    /// <summary>
    /// 大乱斗有玩家失败（投降或结束）：(玩家ID)
    /// </summary>
    void FailSend(object[] args)
    {
        PresetControl.pc.guic.eatChickenPanel.Losers((string)args[0]);
    }

    /// <summary>
    /// 对方交换了两个格子上的元素：(起点格子ID, 终点格子ID, 电脑)
    /// </summary>
    void ExchangeElement(object[] args)
    {
        PresetControl.pc.gc.ElementChangePosition((int)args[0], (int)args[1], (CampType)args[2], null);
    }

    /// <summary>
    /// 对方使用了卷轴：(卷轴ID[, 元素等级或元素系])，在对方卷轴栏上执行
    /// </summary>
    void ReleaseScroll(object[] args)
    {
        PresetControl.pc.guic.computerPanel.ExecutionScroll(args);
    }

    /// <summary>
    /// 对方给自己加的卷轴Buff：(ScrollAddBuffCategory, 数值)，加在电脑一方
    /// </summary>
    void SendScrollAddBuff(object[] args)
    {
        PresetControl.pc.gc.computerController.ReceiveScrollAddBuff(args);
    }

    /// <summary>
    /// 对方给我的卷轴DeBuff：(ScrollDeBuffCategory, 数值…)，加在玩家一方
    /// </summary>
    void SendScrollDeBuff(object[] args)
    {
        PresetControl.pc.gc.playerController.ReceiveScrollDeBuff(args);
    }

    /// <summary>
    /// 对方的首领要放技能：电脑一方的首领同样提示并停步，技能效果另行同步
    /// </summary>
    void ExecutiveNotice()
    {
        MonsterPreset boss = PresetControl.pc.gc.computerController.currentBoss;
        boss.SkillCastingNotice(delegate { }, boss.MonsterAbility.Icon);
    }

    /// <summary>
    /// 对方的虚无无序：(格子与元素ID的列表)，电脑一方照样摆放
    /// </summary>
    void VoidDisorder(object[] args)
    {
        PresetControl.pc.gc.computerController.currentBoss.MonsterAbility.Executive(args);
    }

    /// <summary>
    /// 对方的虚无掠夺者：(1 吞噬了元素，0 狂暴回血)，电脑一方的首领照样回血
    /// </summary>
    void VoidMarauder(object[] args)
    {
        PresetControl.pc.gc.computerController.currentBoss.MonsterAbility.Executive(args);
    }
}
