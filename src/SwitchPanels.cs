/*
 * Swaps between two panels from a Toggle on the same GameObject, showing Menu when it is on and
 * Panel when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 切换按钮
/// </summary>
public class SwitchPanels : MonoBehaviour
{
    //两个面板
    public GameObject Menu;
    public GameObject Panel;

    void Awake()
    {
        //按钮的监听
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleClick);
    }

    //当点击off后改变为on
    public void OnToggleClick(bool isActive)
    {
        Menu.SetActive(isActive);
        Panel.SetActive(!isActive);
    }
}
