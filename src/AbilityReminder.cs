/*
 * Shows a timed element-ability reminder. OpenPanel activates the object, picks the sprite for the
 * given element from the controller's spriteElement array by name, and may play a sound. Update
 * then counts time and hides the object after two seconds. The shared time field links the two, so
 * calling OpenPanel again while the reminder is visible restarts the two-second window.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 元素化技能提示脚本
/// </summary>
public class AbilityReminder : MonoBehaviour
{
    public GameUIController gameUIController; //游戏界面展示控制器

    public Image image;

    public AudioSource audioSource;

    private float time;

    /// <summary>
    /// 打开面板
    /// </summary>
    public void OpenPanel(ElementSystem elementSystem)
    {
        this.gameObject.SetActive(true);
        // Reset so that a reopen stays visible for a full two seconds instead of hiding at once on
        // leftover time.
        time = 0;
        if (gameUIController.spriteElement.Length > 0)
        {
            // Any element not listed in the switch keeps the default sprite name "001".
            var str = "001";
            switch (elementSystem)
            {
                case ElementSystem.风:
                    str = "001";
                    break;
                case ElementSystem.火:
                    str = "002";
                    break;
                case ElementSystem.雷电:
                    str = "003";
                    break;
                case ElementSystem.金:
                    str = "004";
                    break;
                case ElementSystem.水:
                    str = "005";
                    break;
                case ElementSystem.土:
                    str = "006";
                    break;
            }

            // The Length check only guards an empty array; First throws if no sprite carries the
            // chosen name.
            image.sprite = gameUIController.spriteElement.First(a => a.name == str);
        }

        // The sound plays only when the stored IsSound flag is 1.
        if (GlobalManager.getUserData().IsSound == 1)
        {
            AudioClip Clip = AudioUIController.Instance.soundEffects[(int)SoundEffectType.超能元素];
            if (Clip != null && audioSource != null)
            {
                audioSource.clip = Clip;
                audioSource.Play();
            }
        }
    }

    //提示文字展示功能
    void Update()
    {
        time += Time.deltaTime;
        if (time >= 2)
        {
            // Deactivating the object also stops Update, so time stays frozen until OpenPanel
            // resets it.
            this.gameObject.SetActive(false);
        }
    }
}
