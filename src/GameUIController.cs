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

    public void CachePlayback()
    {
    }

    public void ExecutionGlobRpcData(GlobRpcData data)
    {
    }
}
