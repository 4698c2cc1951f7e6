/*
 * Builds and refreshes the three formation grids on the home page and handles unlocking and
 * choosing a formation. Start calls OpenPanel, which creates each grid's 28 cells from the
 * floorGridPreset template only while that grid's list is empty, then calls GridStatusRefresh for
 * that formation. GridStatusRefresh reads the saved per-cell upgrade levels and writes each cell's
 * label, upgrade cost, colour and back-references, and it also redraws the use buttons through
 * UseRefresh. UnlockFormation stores the chosen index in unlockingID before opening a confirmation
 * prompt, and the prompt's callback Unlocking reads that index back. UseFormation asks for
 * confirmation before it switches the formation and clears the saved records.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 阵型面板
/// </summary>
public class FormationPanel : MonoBehaviour
{
    //引用主页控制器
    public HomePageUIController homePageUIController;

    /// <summary>
    ///方型阵
    /// </summary>
    public List<FloorGridPreset> fgpsSquare = new List<FloorGridPreset>();
    /// <summary>
    /// 犄角阵
    /// </summary>
    public List<FloorGridPreset> fgpsHorn = new List<FloorGridPreset>();
    /// <summary>
    /// 山型阵
    /// </summary>
    public List<FloorGridPreset> fgpsMountain = new List<FloorGridPreset>();

    //类型
    public FloorGridPreset floorGridPreset;
    //地路图片
    public Sprite ground;
    /// <summary>
    /// OpenPanel gives every new cell the road sprite and the 塔基 type, then switches the cells
    /// listed in the matching Consts index set to the ground sprite and the 路径 type.
    /// </summary>
    public Sprite road;
    //使用按钮
    public Sprite use;
    /// <summary>
    /// UseRefresh gives all three buttons useNot and text key 37, then gives only the selected
    /// formation's button use and text key 38.
    /// </summary>
    public Sprite useNot;
    /// <summary>
    /// 方型阵
    /// </summary>
    //阵型提示
    [Header("方型阵")]
    public Text tipeSquare;
    //内容
    public Transform contentSquare;
    //使用
    public Image useBtnSquare;
    public Text useTextSquare;
    /// <summary>
    /// 犄角阵
    /// </summary>
    [Header("犄角阵")]
    public Text tipeHorn;
    /// <summary>
    /// Shown while FormationUnlocking[1] is 0 and hidden once Unlocking has set that slot to 1.
    /// </summary>
    public Image maskHorn;
    public Transform contentHorn;
    public Image useBtnHorn;
    public Text useTextHorn;
    /// <summary>
    /// 山型阵
    /// </summary>
    [Header("山型阵")]
    public Text tipeMountain;
    /// <summary>
    /// Shown while FormationUnlocking[2] is 0, in the same way as maskHorn for slot 1.
    /// </summary>
    public Image maskMountai;
    public Transform contentMountai;
    public Image useBtnMountain;
    public Text useTextMountain;

    //颜色
    private Color color;
    private string colorString;

    //当前解锁的阵型ID
    public int unlockingID;

    /// <summary>
    /// The Count checks inside OpenPanel mean that a later call builds nothing again, so the grids
    /// are created once for each panel instance.
    /// </summary>
    private void Start()
    {
        OpenPanel();
    }

    /// <summary>
    /// 阵型状态
    /// </summary>
    public void GridStatusRefresh(GameFormation gf)
    {
        // Refreshes one formation from the saved data. The cell list is indexed by the position in
        // the saved Adds array, so it must hold at least as many cells as that array.
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // This always marks the currently selected formation, whatever gf is. Because it goes
            // through UseRefresh, each call also plays the button sound and saves the user data
            // again.
            UseRefresh((int)userData.CurrentGameFormation);

            string addText = "";
            if (userData != null)
            {
                switch (gf)
                {
                    case GameFormation.方阵:
                        tipeSquare.text = Consts.FormationPrompt[0];
                        for (int i = 0; i < userData.SquareAdds.Length; i++)
                        {
                            int add = userData.SquareAdds[i];
                            FloorGridPreset fgpF = fgpsSquare[i];

                            addText = "";
                            if (add != 0)
                            {
                                // Each upgrade level is worth 0.1%, so level 35 shows "3.5%".
                                // Level 0 leaves the label empty.
                                addText = (add * 0.1f).ToString("f1") + "%";
                            }

                            fgpF.id = i;
                            fgpF.gf = gf;
                            fgpF.text.text = addText;
                            // The cost of the next upgrade grows by 200 per level. Level 0 costs
                            // 200 and level 35 costs (35 + 1) × 200 = 7200.
                            fgpF.gold = (add + 1) * 200;
                            fgpF.image.color = GetColor(add);

                            fgpF.formationPanel = this;
                            fgpF.homePageUIController = this.homePageUIController;
                        }
                        break;
                    case GameFormation.犄角阵:
                        tipeHorn.text = Consts.FormationPrompt[1];
                        // The lock mask covers the horn grid while its unlock flag is 0.
                        maskHorn.gameObject.SetActive((userData.FormationUnlocking[1] == 0));
                        for (int i = 0; i < userData.HornAdds.Length; i++)
                        {
                            int add = userData.HornAdds[i];
                            FloorGridPreset fgpF = fgpsHorn[i];

                            addText = "";
                            if (add != 0)
                            {
                                addText = (add * 0.1f).ToString("f1") + "%";
                            }

                            fgpF.id = i;
                            fgpF.gf = gf;
                            fgpF.text.text = addText;
                            fgpF.gold = (add + 1) * 200;
                            fgpF.image.color = GetColor(add);

                            fgpF.formationPanel = this;
                            fgpF.homePageUIController = this.homePageUIController;
                        }
                        break;
                    case GameFormation.山型阵:
                        tipeMountain.text = Consts.FormationPrompt[2];
                        maskMountai.gameObject.SetActive((userData.FormationUnlocking[2] == 0));
                        for (int i = 0; i < userData.MountainAdds.Length; i++)
                        {
                            int add = userData.MountainAdds[i];
                            FloorGridPreset fgpF = fgpsMountain[i];

                            addText = "";
                            if (add != 0)
                            {
                                addText = (add * 0.1f).ToString("f1") + "%";
                            }

                            fgpF.id = i;
                            fgpF.gf = gf;
                            fgpF.text.text = addText;
                            fgpF.gold = (add + 1) * 200;
                            fgpF.image.color = GetColor(add);

                            fgpF.formationPanel = this;
                            fgpF.homePageUIController = this.homePageUIController;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    public void OpenPanel()
    {
        //初始化方型阵
        if (fgpsSquare.Count == 0)
        {
            // The cells are built only on the first call. SetParent with false keeps each copy's
            // local layout under the content transform instead of keeping its world position.
            for (int i = 0; i < 28; i++)
            {
                FloorGridPreset fgp = Instantiate(floorGridPreset);
                fgp.image.sprite = road;
                fgp.groundType = GroundType.塔基;
                // Cells whose index is in Consts.Matrixs become path cells with the ground sprite.
                // All other cells stay 塔基 with the road sprite.
                if (Consts.Matrixs.Contains(i))
                {
                    fgp.image.sprite = ground;
                    fgp.groundType = GroundType.路径;
                }

                fgp.transform.SetParent(contentSquare, false);
                fgpsSquare.Add(fgp);
            }
            // The values are filled in right after creation, once the list holds all 28 cells that
            // GridStatusRefresh will index.
            GridStatusRefresh(GameFormation.方阵);
        }

        //初始化犄角阵
        if (fgpsHorn.Count == 0)
        {
            for (int i = 0; i < 28; i++)
            {
                FloorGridPreset fgp = Instantiate(floorGridPreset);
                fgp.image.sprite = road;
                fgp.groundType = GroundType.塔基;
                if (Consts.HornArray.Contains(i))
                {
                    fgp.groundType = GroundType.路径;
                    fgp.image.sprite = ground;
                }
                fgp.transform.SetParent(contentHorn, false);
                fgpsHorn.Add(fgp);
            }
            GridStatusRefresh(GameFormation.犄角阵);
        }


        //初始化山型阵
        if (fgpsMountain.Count == 0)
        {
            for (int i = 0; i < 28; i++)
            {
                FloorGridPreset fgp = Instantiate(floorGridPreset);
                fgp.image.sprite = road;
                fgp.groundType = GroundType.塔基;
                if (Consts.MountainArray.Contains(i))
                {
                    fgp.groundType = GroundType.路径;
                    fgp.image.sprite = ground;
                }
                fgp.transform.SetParent(contentMountai, false);
                fgpsMountain.Add(fgp);
            }
            GridStatusRefresh(GameFormation.山型阵);
        }
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    private Color GetColor(int id)
    {
        // Picks one colour for each band of 20 levels by integer division. Levels 0 to 19 read
        // MapColorion[0], and level 45 reads MapColorion[2].
        color = Color.white;
        id /= 20;
        ColorUtility.TryParseHtmlString(Consts.MapColorion[id], out color);
        return color;
    }

    /// <summary>
    /// 解锁阵型
    /// </summary>
    public void UnlockFormation(int id)
    {
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        // The index is kept in a field because the prompt callback Unlocking takes no argument and
        // reads the index from here.
        unlockingID = id;
        homePageUIController.promptPanel.OpenPanel("解锁", "是否花费10000金币解锁阵型", "确定", Unlocking);
    }

    /// <summary>
    /// 解锁
    /// </summary>
    public void Unlocking()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // The 10000 cost matches the prompt text. The code deducts the gold, refreshes the
            // scroll panel, sets the unlock flag and saves, then updates the player header and
            // this grid. The same index is used as the FormationUnlocking slot and, after the
            // cast, as the GameFormation to refresh.
            if (userData.PlayerGold >= 10000)
            {
                GlobalManager.ConsumeGoldCoinDisPlay(10000);
                homePageUIController.scrollPanel.RefreshStatus();
                userData.FormationUnlocking[unlockingID] = 1;
                GlobalManager.saveUserData(userData);
                homePageUIController.PlayerInformationDisplay();
                GridStatusRefresh((GameFormation)unlockingID);
            }
            else
            {
                TipsUtils.DisplayTips("金币不足！");
            }
        }
    }

    /// <summary>
    /// 使用阵型
    /// </summary>
    public void UseFormation(int id)
    {
        // Confirmation comes first because the callback clears userData.recordDatas and saves it,
        // which drops the saved game progress.
        homePageUIController.promptPanel.OpenPanel("提示", "更换阵型将清空已保存的游戏进度", "确定", () =>
        {
            UseRefresh(id);
            UserData userData = GlobalManager.getUserData();
            userData.recordDatas.Clear();
            GlobalManager.saveUserData(userData);
        });
    }

    /// <summary>
    /// 使用阵型刷新
    /// </summary>
    private void UseRefresh(int id)
    {
        // Resets all three buttons to the not-in-use look, then marks only the button for id 0, 1
        // or 2. Any other id leaves all three buttons unmarked but is still stored as the current
        // formation.
        AudioUIController.Instance.PlaySoundEffect(SoundEffectType.button);
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            useBtnSquare.sprite = useNot;
            useTextSquare.text = GameData.getText("37");
            useBtnHorn.sprite = useNot;
            useTextHorn.text = GameData.getText("37");
            useBtnMountain.sprite = useNot;
            useTextMountain.text = GameData.getText("37");
            switch (id)
            {
                case 0:
                    useBtnSquare.sprite = use;
                    useTextSquare.text = GameData.getText("38");
                    break;
                case 1:
                    useBtnHorn.sprite = use;
                    useTextHorn.text = GameData.getText("38");
                    break;
                case 2:
                    useBtnMountain.sprite = use;
                    useTextMountain.text = GameData.getText("38");
                    break;
            }
        }
        // The choice is stored both in the saved user data and in
        // GlobalManager.PlayerGameFormation, and then saved.
        userData.CurrentGameFormation = (GameFormation)id;
        GlobalManager.PlayerGameFormation = userData.CurrentGameFormation;
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 查询提示
    /// </summary>
    public void TipsFormation()
    {
        // This is an information prompt only, so its confirm callback is empty. The last two
        // arguments set the text style and anchor.
        homePageUIController.promptPanel.OpenPanel("升级说明", "点击一次阵型的方格区域，可以花费金币进行升级，使该方格中的精灵或元素伤害提升，最高提升20%; 点击一次阵型的圆圈区域，可以花费金币进行升级，使该方格中的怪物受到的伤害提升，最高提升20%。", "确定", () =>
        {
        }, FontStyle.Normal, TextAnchor.LowerCenter);
    }




}
