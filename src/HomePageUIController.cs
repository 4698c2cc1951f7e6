/*
 * The home scene's UI hub: its panels, the player name text and the sprite sets of elements,
 * scrolls, stories and treasure boxes. The home-page scripts reach it through their
 * homePageUIController fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePageUIController : MonoBehaviour
{
    public CombatPanel combatPanel;
    public CombatRewardPanel combatRewardPanel;
    public ElementDetailsPanel elementDetailsPanel;
    public MatchWaitingPanel matchWaitingPanel;
    public NovicePanel novicePanel;
    public PromptPanel promptPanel;
    public RewardListPanel rewardListPanel;
    public ScrollPanel scrollPanel;
    public ScrollPurchasePanel scrollPurchasePanel;
    public SettingsPanel settingsPanel;
    public SignInPanel signInPanel;
    public SpritePanel spritePanel;
    public StoryPanel storyPanel;
    public Text playerName;
    public Sprite[] elementWholeBody;
    public Sprite[] levelElement;
    public Sprite[] scrollAbilityIcons;
    public Sprite[] scrollNotIcons;
    public Sprite[] spriteElement;
    public Sprite[] story;
    public Sprite[] treasureBox;

    public void JumpShop(int index)
    {
    }

    public void PlayerInformationDisplay()
    {
    }
}
