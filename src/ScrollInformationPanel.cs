/*
 * Shows the panel with the given scroll name and description in its two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollInformationPanel:MonoBehaviour
{
    public Text scrollName;
    public Text scrollDescribe;
    public void OpenPanel(string name,string describe)
    {
        gameObject.SetActive(true);
        scrollName.text = name;
        scrollDescribe.text = describe ;
    }
}
