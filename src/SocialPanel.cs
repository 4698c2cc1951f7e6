/*
 * Backs the social screen: showing the player's ID, opening the ranking and mode-selection panels,
 * joining a custom room by number, and the invitation flow. Binding an inviter grants 2000 gold,
 * the copied invite text promises the same, and claiming rewards pays 2000 gold per counted
 * invitation plus any gems, each followed by a refresh of the player display.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 社交界面
/// </summary>
public class SocialPanel : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public RankingListPanel rankingListPanel;
    public SelfBuiltRoomPanel selfBuiltRoomPanel;
    public InputField inputField;
    /// <summary>
    /// 模式选择
    /// </summary>
    public SelectModePanel selectModePanel;

    public Text MyID;
    public InputField inputFieldID;
    void Start()
    {
        MyID.text = string.Format("我的ID:{0}", GlobalManager.GetBriefUser().UserID);
    }
    public void RankingList()
    {
        rankingListPanel.OpenPanel();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 创建房间
    /// </summary>
    public void CreateRoom()
    {
        selectModePanel.OpenPanel();
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
    }
    /// <summary>
    /// 加入房间（此处只有选定模式才能加入）
    /// </summary>
    public void JoinRoom()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var roomID = inputField.text;
        if (string.IsNullOrEmpty(roomID))
            return;
        // These globals are set before the ID is validated, so they change even when no connection
        // is attempted.
        GlobalManager.CustomRoomEvent = CustomRoomEvent.Join;
        GlobalManager.modeCategory = ModeCategory.Custom;
        int id;
        // Non-numeric input leaves id at 0, which the check below rejects along with negative
        // numbers.
        int.TryParse(roomID, out id);
        if (id > 0)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                TipsUtils.DisplayTips("检查网络后重试！", 1f);
                return;
            }
            // The room ID is stored in GlobalManager before Connect is called.
            GlobalManager.roomID = id;
            RangerNet.RangerNetwork.Connect();
        }
    }


    public void ConfirmBind()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        if (string.IsNullOrEmpty(inputFieldID.text))
        {
            TipsUtils.DisplayTips("ID不能为空！", 1f);
            return;
        }
        int id;
        // A non-numeric ID is passed on as 0.
        int.TryParse(inputFieldID.text, out id);
        var r = ApiManager.BindInvitation(id);
        if (r != null)
        {
            if (r.Result)
            {
                // The bind reward is granted locally only after the server reports success.
                GlobalManager.GetGoldCoinDisPlay(2000, true);
                homePageUIController.PlayerInformationDisplay();
                TipsUtils.DisplayTips("绑定成功！", 1f);
            }
            else
            {
                TipsUtils.DisplayTips(r.ErrorMsg, 1f);
            }
        }
    }
    /// <summary>
    /// 一键邀请
    /// </summary>
    public void InviteFriends()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        GUIUtility.systemCopyBuffer = string.Format("我在玩“元素精灵”，快来加入我！输入我的邀请ID:{0},立即获得2000金币！", GlobalManager.GetBriefUser().UserID);
        TipsUtils.DisplayTips("复制成功！", 1f);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public void DrawReward()
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        var r = ApiManager.ReceiveInvitationAward();
        if (r != null)
        {
            if (r.Result)
            {
                // Both counts at zero means nothing to claim.
                if (r.GemCount == 0 && r.InvitationCount == 0)
                {
                    TipsUtils.DisplayTips("无奖励领取！", 1f);
                }
                else
                {
                    // 2000 gold per invitation, e.g. 3 invitations give 6000; gems are recorded
                    // only when nonzero. User data is saved before the display refresh.
                    GlobalManager.GetGoldCoinDisPlay(r.InvitationCount * 2000, false);
                    if (r.GemCount != 0)
                    {
                        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.获得_邀请, r.GemCount, false);
                    }
                    GlobalManager.UserSaveData();
                    homePageUIController.PlayerInformationDisplay();
                    TipsUtils.DisplayTips("领取成功！", 1f);
                }
            }
            else
            {
                TipsUtils.DisplayTips(r.ErrorMsg, 1f);
            }
        }

    }
}
