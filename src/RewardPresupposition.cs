using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励预期预设
/// </summary>
public class RewardPresupposition : MonoBehaviour
{
    /// <summary>
    /// 标题
    /// </summary>
    public Text title;

    /// <summary>
    /// 是否激活
    /// </summary>
    public Image mask;

    /// <summary>
    /// 奖励组
    /// </summary>
    public List<GameObject> rewards = new List<GameObject>();

    /// <summary>
    /// 奖励描述组
    /// </summary>
    public List<Text> rewardTexts = new List<Text>();
}
