/*
 * Holds the widgets of one room slot and kicks the slot's player. KickOut sends a KickRoom room
 * RPC to all targets carrying userID, so userID must hold the occupant's ID before the button is
 * used. The display fields are not touched in this class.
 */
using RangerNet;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间预设
/// </summary>
public class Room : MonoBehaviour
{
    /// <summary>
    /// 编号
    /// </summary>
    public int ID;

    /// <summary>
    /// 玩家ID
    /// </summary>
    public string userID;


    /// <summary>
    /// 排行
    /// </summary>
    public Text ranking;

    /// <summary>
    /// 头像
    /// </summary>
    public Image icon;

    /// <summary>
    /// 玩家名字
    /// </summary>
    public Text tirle;

    /// <summary>
    /// 战力
    /// </summary>
    public Text combat;

    /// <summary>
    /// 踢出网络用户的按钮
    /// </summary>
    public Image kick;

    /// <summary>
    /// 等待展示
    /// </summary>
    public Text wait;

    /// <summary>
    /// 锁状态
    /// </summary>
    public Image lockImage;

    /// <summary>
    /// 基础图
    /// </summary>
    public Image baseIcon;

    /// <summary>
    /// 踢出房间
    /// </summary>
    public void KickOut()
    {
        // Whatever userID holds, including an empty string, is sent as is; nothing here checks
        // that the slot is occupied.
        RangerNetwork.SendGlobalRoomRPC("KickRoom", CustomTarget.All, userID);
    }
}
