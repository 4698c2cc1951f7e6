/*
 * The battle scene's UI hub: its panels, the layers that effects, bullets, elements and monsters
 * are put under, and the icon sprites. The battle scripts reach it through PresetControl.pc.guic
 * or their gameUIController fields.
 */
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
    /// 进场前缓存的全局同步：GlobRpcData 还没有内容，没有可执行的
    /// </summary>
    public void ExecutionGlobRpcData(GlobRpcData data)
    {
    }
}
