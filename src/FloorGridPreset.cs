/*
 * Upgrades one formation grid cell when it is clicked. Promote first checks that the user has at
 * least gold coins. It then calls CanUpgrade, which raises the cell's level counter. Only after
 * that is the gold consumed, the user data saved, the player display and formation panel
 * refreshed, and a tip shown. The counter is kept in the user-data array that matches gf, at index
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using PGDefense;

public class FloorGridPreset : MonoBehaviour
{
    /// <summary>
    /// 阵型类型ID
    /// </summary>
    public int id;
    /// <summary>
    /// 阵型类型
    /// </summary>
    public GameFormation gf;
    /// <summary>
    /// 地面类型
    /// </summary>
    public GroundType groundType;
    /// <summary>
    /// 等级文字
    /// </summary>
    public Text text;
    /// <summary>
    /// 展示区
    /// </summary>
    public Image image;
    /// <summary>
    /// 阵型版
    /// </summary>
    public FormationPanel formationPanel;
    /// <summary>
    /// 升级费用
    /// </summary>
    public int gold;
    /// <summary>
    /// 家园系统
    /// </summary>
    public HomePageUIController homePageUIController;
    /// <summary>
    /// 提升阵型
    /// </summary>
    public void Click()
    {
        Promote();
    }
    /// <summary>
    /// 格子提升
    /// </summary>
    private void Promote()
    {
        UserData ud=GlobalManager.getUserData();
        if (ud != null && ud.PlayerGold >= gold)
        {
            // CanUpgrade both tests and performs the upgrade, because it increments the counter
            // before it returns true, so the level has already changed when the gold is taken.
            if (CanUpgrade())
            {
                GlobalManager.ConsumeGoldCoinDisPlay(gold, false);
                GlobalManager.saveUserData(ud);
                homePageUIController.PlayerInformationDisplay();
                TipsUtils.DisplayTips(string.Format("阵型提升成功，消耗{0}金币", gold), 1.0f);
                formationPanel.GridStatusRefresh(this.gf);
            }
            else
            {
                TipsUtils.DisplayTips("已满级！", 1.0f);
            }
        }
        else
        {
            TipsUtils.DisplayTips("金币不够！", 1.0f);
        }
    }
    /// <summary>
    /// 是否可以提升
    /// </summary>
    /// <returns></returns>
    private bool CanUpgrade()
    {
        UserData ud = GlobalManager.getUserData();
        switch (gf)
        {
            case GameFormation.方阵:
                // Counters below 200 go up by one, so 200 is the cap: 199 becomes 200 and returns
                // true, while 200 falls through to false. A gf outside the three listed formations
                // also returns false, and Promote reports that as max level.
                if (ud.SquareAdds[id] < 200)
                {
                    ud.SquareAdds[id]++;
                    return true;
                }
                break;
            case GameFormation.犄角阵:
                if (ud.HornAdds[id] < 200)
                {
                    ud.HornAdds[id]++;
                    return true;
                }
                break;
            case GameFormation.山型阵:
                if (ud.MountainAdds[id] < 200)
                {
                    ud.MountainAdds[id]++;
                    return true;
                }
                break;
        }
        return false;
    }
}
