/*
 * Tracks how many players remain in a melee match, keeping one avatar per room player and marking
 * avatars as players are reported lost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 吃鸡面板
/// </summary>
public class EatChickenPanel : MonoBehaviour {
    [Header("游戏剩余人数")]
    /// <summary>
    /// 游戏剩余人数
    /// </summary>
    public int remainingNumber;
    /// <summary>
    /// 头像面板
    /// </summary>
    public List<MeleeIconPreset> meleeIconPresets = new List<MeleeIconPreset>();
    /// <summary>
    /// 头像预设体
    /// </summary>
    public MeleeIconPreset meleeIconPreset;
    /// <summary>
    /// 头像容器
    /// </summary>
    public GameObject consts;
    /// <summary>
    /// 创造头像
    /// </summary>
    public void CreateAvatar()
    {
        foreach (var item in RangerNet.RangerNetwork.room.playerList)
        {
            // Each avatar is keyed by the player's ID, which Losers later matches against.
            MeleeIconPreset meleeIcon = Instantiate(meleeIconPreset);
            meleeIcon.transform.SetParent(consts.transform, false);
            meleeIcon.transform.localPosition = Vector2.zero;
            meleeIcon.ID = item.ID;
            meleeIcon.gemName.text = item.NickName;
            meleeIconPresets.Add(meleeIcon);
        }
        // Counts the whole meleeIconPresets list, including any avatars added by earlier calls.
        remainingNumber = meleeIconPresets.Count;
    }
    /// <summary>
    /// 输了
    /// </summary>
    public void Losers(string id)
    {
        foreach (MeleeIconPreset item in meleeIconPresets)
        {
            if (item.ID == id)
            {
                // Only an avatar whose fail object is not yet active in the hierarchy decrements
                // remainingNumber. The search stops at the first matching ID either way, and an
                // unknown ID changes nothing.
                if (!item.fail.gameObject.activeInHierarchy)
                {
                    remainingNumber--;
                    item.FailGem();
                }
                break;
            }
        }
    }
}
