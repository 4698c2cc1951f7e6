/*
 * The battle scene's UI hub: its panels, the layers that effects, bullets, elements and monsters
 * are put under, and the icon sprites. The battle scripts reach it through PresetControl.pc.guic
 * or their gameUIController fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
    public GameControl gameControl;
    public PlayerPanel playerPanel;
    public ComputerPanel computerPanel;
    public EatChickenPanel eatChickenPanel;
    public ElementInformationPanel elementInformationPanel;
    public ScrollInformationPanel scrollInformationPanel;
    public AbilityReminder abilityReminder;
    public GameObject buffDisplayLayer;
    public GameObject bulletLayer;
    public GameObject elememtPresetLayer;
    public GameObject montersLayer;
    public Sprite[] abilityAvailableIcon;
    public Sprite[] abilityIcon;
    public Sprite[] buffIcon;
    public Sprite[] bulletIcon;
    public Sprite[] expressionIcons;
    public Sprite[] levelElement;
    public Sprite[] monsterIcon;
    public Sprite[] scrollAbilityIcons;
    public Sprite[] skillIcon;
    public Sprite[] spriteElement;
    public Sprite NoUnlockScroll;
    public Sprite unlockScroll;

    /// <summary>
    /// 一条提示飘完后，播下一条缓存的提示
    /// </summary>
    public void CachePlayback()
    {
        TipsUtils.CachePlayback();
    }

    /// <summary>
    /// 对方同步来的数据：阵法（重摆电脑一方的格子）、卷轴栏、精灵与地块加成
    /// </summary>
    public void ExecutionGlobRpcData(GlobRpcData data)
    {
        switch (data.Type)
        {
            case GlobRpcType.同步阵法:
                GlobalManager.RivalGameFormation = (GameFormation)data.Params[0];
                gameControl.RivalBoard();
                break;
            case GlobRpcType.同步卷轴:
                computerPanel.ScrollStateDisplay((int[])data.Params[0], (int[])data.Params[1], (int[])data.Params[2]);
                break;
            case GlobRpcType.同步加成:
                GlobalManager.SpiritBonusSet = (List<SpiritBonus>)data.Params[0];
                GlobalManager.GroundBonusSet = (List<GroundBonus>)data.Params[1];
                break;
        }
    }
}
