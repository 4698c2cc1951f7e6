/*
 * Runs the lobby view of a custom room, where a fixed list of Room slots shows who has joined.
 * OpenPanel clears and numbers every slot. NewUser, RemoveUser and RefreshCombatPower update slots
 * by player ID, and each join or leave calls RefreshRoom to set the kick buttons and the start
 * button. PanelRefresh and SetCustomBateleMode switch the mode and lock the slots beyond the
 * mode's player count, and the master client stores the mode as a room property.
 */
using RangerNet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelfBuiltRoomPanel : MonoBehaviour
{
    /// <summary>
    /// Slots in display order; a slot is empty when its userID is empty.
    /// </summary>
    public List<Room> rooms = new List<Room>();
    public Text roomNumber;
    public Button button;

    public Sprite choiceButton;
    public Sprite notChoiceButton;
    public Sprite choiceBase;
    public Sprite notChoiceBase;

    public void OpenPanel(int roomID)
    {

        
        GlobalManager.roomMode = RoomMode.组队;
        roomNumber.text = string.Format("房号：{0} (社交页面输入房号，可加入房间)", roomID);
        // The start button stays hidden until RefreshRoom finds enough players.
        button.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // Slot IDs and rank labels are both 1-based: the first slot gets ID 1 and label 1.
        int i = 0;
        foreach (var item in rooms)
        {
            item.userID = "";
            item.icon.gameObject.SetActive(false);
            item.tirle.gameObject.SetActive(false);
            item.tirle.text = "";
            item.combat.gameObject.SetActive(false);
            item.combat.text = "";
            item.ranking.gameObject.SetActive (true);
            item.ranking.text = (i + 1).ToString();
            item.wait.gameObject.SetActive(true);
            item.baseIcon.sprite= notChoiceBase;
            i++;
            item.ID = i;
        }
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="gameMode"></param>
    public void PanelRefresh(GameMode gameMode)
    {
        foreach (var item in rooms)
        {
            item.baseIcon.sprite = notChoiceBase;
            // The global mode is set on every pass, and later RefreshRoom calls read it to decide
            // on the start button.
            GlobalManager.gameMode = gameMode;
            switch (gameMode)
            {
                // 竞技 and 协作 lock the slots with ID 3 and up, leaving two open; 大乱斗 only hides the
                // lock image; any other mode changes nothing but the base sprite.
                case GameMode.竞技:
                    if (item.ID >=3)
                    {
                        LockingRoom(item);
                    }
                    break;
                case GameMode.大乱斗:
                    item.lockImage.gameObject.SetActive(false);
                    break;
                case GameMode.协作:
                    if (item.ID >= 3)
                    {
                        LockingRoom(item);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 锁定房间
    /// </summary>
    /// <param name="room"></param>
    private void LockingRoom(Room room)
    {
        room.ranking.gameObject.SetActive(false);
        room.icon.gameObject.SetActive(false);
        room.tirle.gameObject.SetActive(false);
        room.combat.gameObject.SetActive(false);
        room.kick.gameObject.SetActive(false);
        room.wait.gameObject.SetActive(false);
        room.lockImage.gameObject.SetActive(true);

    }
    public void ClosePanel()
    {
        if (RangerNetwork.room != null)
        {
            RangerNetwork.LeaveRoom();
        }
        gameObject.SetActive(false);
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    public void StartBattle()
    {
        RangerNetwork.StartBattle();
    }

    /// <summary>
    /// 添加或刷新用户
    /// </summary>
    /// <param name="player"></param>
    public void NewUser(RangerNet.RangerPlayer player)
    {
        foreach (var item in rooms)
        {
            // A player who already has a slot only gets their combat text updated, without another
            // RefreshRoom.
            if (!string.IsNullOrEmpty(item.userID)&&item.userID==player.ID)
            {
                item.combat.text = string.Format("战力：{0}", player.GetRank());
                return;
            }
        }

        // Otherwise the player takes the first empty slot; if no slot is empty, the player is not
        // shown.
        foreach (var item in rooms)
        {
            if (string.IsNullOrEmpty(item.userID))
            {
                // The local player's slot gets the highlighted base.
                if (player.ID == RangerNetwork.userID)
                {
                    item.baseIcon.sprite = choiceBase;
                }
                item.userID = player.ID;
                item.icon.gameObject.SetActive(true);
                item.tirle.gameObject.SetActive(true);
                item.tirle.text = player.NickName;
                item.combat.gameObject.SetActive(true);
                item.combat.text = string.Format("战力：{0}",player.GetRank());
                item.wait.gameObject.SetActive(false);
                RefreshRoom();
                return;
            }
        }
    }

    /// <summary>
    /// 用户离开
    /// </summary>
    /// <param name="playerID"></param>
    public void RemoveUser(string playerID)
    {
        foreach (var item in rooms)
        {
            if (!string.IsNullOrEmpty(item.userID) && item.userID == playerID)
            {
                // When the leaving player is the local one, the panel closes first, leaving the
                // network room if one is still set, and then the slot is cleared.
                if (playerID==RangerNetwork.userID)
                {
                    ClosePanel();
                }
                item.userID = "";
                item.icon.gameObject.SetActive(false);
                item.tirle.gameObject.SetActive(false);
                item.combat.gameObject.SetActive(false);
                item.wait.gameObject.SetActive(true);
                RefreshRoom();
                return;
            }
        }
    }

    /// <summary>
    /// 设置自定义房间的模式
    /// </summary>
    /// <param name="gameMode"></param>
    public void SetCustomBateleMode(GameMode gameMode)
    {
        // Only the master client inside a room may change the mode; calls from anyone else do
        // nothing, not even the local refresh.
        if (RangerNetwork.room != null&&RangerNetwork.IsMasterClient)
        {
            Hashtable customProperties = new Hashtable();
            // The mode is stored in the room's custom properties under the key ROOM_CUSTOM_MODE.
            customProperties.Add("ROOM_CUSTOM_MODE", gameMode);
            RangerNetwork.room.SetCustomProperties(customProperties);
            PanelRefresh(gameMode);
        }
    }

    /// <summary>
    /// 刷新房间，每有用户加入或者离开都要进行刷新
    /// </summary>
    public void RefreshRoom()
    {
        int playerCount = 0;
        foreach (var item in rooms)
        {
            if (!string.IsNullOrEmpty(item.userID))
            {
                playerCount++;
                // Kick buttons show on occupied slots only for the master client, and never on the
                // local player's own slot.
                item.kick.gameObject.SetActive(RangerNetwork.IsMasterClient);
                if (item.userID == RangerNetwork.userID)
                {
                    item.kick.gameObject.SetActive(false);
                }
            }
            else 
            {
                item.kick.gameObject.SetActive(false);
            }
        }
        // The button is hidden first, so non-master clients, and player counts that do not fit the
        // mode, end up with no start button.
        button.gameObject.SetActive(false);
        if (!RangerNetwork.IsMasterClient)
        {
            return;
        }
        switch (GlobalManager.gameMode)
        {
            
            // 竞技 and 协作 need exactly 2 players, while 大乱斗 needs at least 2, so 3 players there
            // still show the button.
            case GameMode.竞技:
                if (playerCount == 2)
                {
                    button.gameObject.SetActive(true);
                }
                break;
            case GameMode.大乱斗:
                if (playerCount >= 2)
                {
                    button.gameObject.SetActive(true);
                }
                break;
            case GameMode.协作:
                if (playerCount == 2)
                {
                    button.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    public void StartMatching()
    {
        // Makes the same network call as StartBattle, with a button sound added.
        RangerNetwork.StartBattle();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }

    /// <summary>
    /// 刷新用户战力
    /// </summary>
    /// <param name="player"></param>
    public void RefreshCombatPower(RangerNet.RangerPlayer player)
    {
        foreach (var item in rooms)
        {
            // Unlike NewUser, this method ignores a player who has no slot.
            if (!string.IsNullOrEmpty(item.userID) && item.userID == player.ID)
            {
                item.combat.text = string.Format("战力：{0}", player.GetRank());
                return;
            }
        }
    }
}
