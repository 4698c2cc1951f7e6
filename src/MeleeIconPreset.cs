using UnityEngine;
using UnityEngine.UI;

public class MeleeIconPreset : MonoBehaviour
{
    public string ID;
    /// <summary>
    /// 宝石图标
    /// </summary>
    public Image icon;
    /// <summary>
    /// 宝石名字
    /// </summary>
    public Text gemName;
    /// <summary>
    /// 开启失败
    /// </summary>
    public Image fail;
    /// <summary>
    /// 失败
    /// </summary>
    public void FailGem()
    {
        fail.gameObject.SetActive(true);
    }
}
