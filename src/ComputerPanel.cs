/*
 * Shows the opposing player during a match: their name, their scroll presets and a timed
 * expression animation. OpenPanel takes the opponent from the current RangerNetwork room.
 * ScrollStateDisplay fills the presets from parallel arrays and hands each one the
 * ComputerController's scroll unit. ExecutionScroll later finds a preset by scroll id and fires
 * the matching ScrollAbility. ClickButton and Update share the disapper flag and the timer, which
 * together hide the expression after two seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RangerNet;
using System.Linq;

/// <summary>
/// 个人信息面板
/// </summary>
public class ComputerPanel : MonoBehaviour
{
    /// <summary>
    /// 对方头像
    /// </summary>
    public Image icon;
    /// <summary>
    /// 对方名字
    /// </summary>
    public Text title;
    /// <summary>
    /// 对方卷轴
    /// </summary>
    public List<ScrollPreset> playerScrollPresets = new List<ScrollPreset>();
    /// <summary>
    /// 对方RangerPlayer
    /// </summary>
    public RangerPlayer rangerPlayer;
    /// <summary>
    /// 表情
    /// </summary>
    public Animator expression;
    public ComputerController computerController;
    public GameUIController gameUIController;
    /// <summary>
    /// Set by ClickButton and cleared by Update once the timer expires.
    /// </summary>
    private bool disapper = false;
    /// <summary>
    /// 表情消失时间
    /// </summary>
    private float disappearanceTime = 0f;
    private void Update()
    {
        if (disapper)
        {
            disappearanceTime += Time.deltaTime;
            // After 2 seconds, the Expression parameter is reset to 0 before the animator object
            // is hidden.
            if (disappearanceTime >= 2)
            {
                disappearanceTime = 0f;
                disapper = false;
                expression.SetInteger("Expression", 0);
                expression.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 表情播放
    /// </summary>
    public void ClickButton(int id)
    {
        expression.gameObject.SetActive(true);
        expression.SetInteger("Expression", id);
        disapper = true;
        // Resetting the timer here gives a new expression a full 2 seconds, even if the previous
        // one was still showing.
        disappearanceTime = 0f;
    }
    /// <summary>
    /// 开启面板
    /// </summary>
    public void OpenPanel()
    {
        RangerRoom room = RangerNetwork.room;
        if (room != null)
        {
            if (room.playerList != null && room.playerList.Count > 0)
            {
                foreach (RangerPlayer item in room.playerList)
                {
                    // The opponent is the first room player whose NickName differs from the local
                    // user's name. If none matches, title and rangerPlayer keep their previous
                    // values.
                    if (item.NickName != GlobalManager.GetBriefUser().UserName)
                    {
                        title.text = item.NickName;
                        rangerPlayer = item;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 在准备界面显示对方拥有的卷轴信息
    /// </summary>
    public void ScrollStateDisplay(int[] state, int[] ids, int[] numbers)
    {
        computerController.scrollUnit.ScrollAbilitysSetData(ids);
        // state, ids and numbers are parallel arrays indexed alike, so ids, numbers and
        // playerScrollPresets each need at least state.Length entries.
        for (int i = 0; i < state.Length; i++)
        {
            playerScrollPresets[i].scrollState = state[i];
            playerScrollPresets[i].scrollID = ids[i];
            playerScrollPresets[i].scrollNumber = numbers[i];
            playerScrollPresets[i].gameUIController = gameUIController;
            playerScrollPresets[i].unit = computerController.scrollUnit;
            playerScrollPresets[i].InitData();
        }
    }
    /// <summary>
    /// 查找卷轴
    /// </summary>
    private ScrollPreset FindScrolls(int id)
    {
        foreach (ScrollPreset item in playerScrollPresets)
        {
            if (item.scrollID == id)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 执行卷轴
    /// </summary>
    public void ExecutionScroll(object[] param)
    {
        // param[0] must hold a boxed int scroll id. The scroll fires only when it is off cooldown,
        // has charges left, and its ability is present in the unit's list.
        ScrollPreset sp = FindScrolls((int)param[0]);
        if (sp != null && sp.scrollCD <= 0 && sp.scrollNumber > 0 && sp.unit != null && sp.unit.ScrollAbilities != null && sp.unit.ScrollAbilities.Count > 0)
        {
            ScrollAbility scrollAbility = sp.unit.ScrollAbilities.Find(a => a.ID == sp.scrollID);
            if (scrollAbility != null)
            {
                // Scrolls whose id is in Consts.MirrorScrollIDS receive the whole param array; all
                // other scrolls run without arguments.
                if (Consts.MirrorScrollIDS.Contains(scrollAbility.ID))
                {
                    scrollAbility.Executive(param);
                }
                else
                {
                    scrollAbility.Executive();
                }
                // A charge is consumed and the cooldown started only when ReleaseType is true.
                // Example: with one charge left, the count drops to 0, the cooldown is cleared,
                // the icon mask is filled and the number text is hidden.
                if (scrollAbility.ReleaseType)
                {
                    sp.scrollCD = scrollAbility.ScrollCD;
                    sp.scrollNumber--;
                    sp.textNumber.text = sp.scrollNumber.ToString();
                    if (sp.scrollNumber <= 0)
                    {
                        sp.scrollCD = 0;
                        sp.IconMask.fillAmount = 1;
                        sp.textNumber.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
