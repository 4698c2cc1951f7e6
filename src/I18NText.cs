/*
 * Fills the sibling Text with GameData.getText(Key) on enable or editor reset, and an unknown key
 * gives null text.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class I18NText : MonoBehaviour
{
    public string Key;

    public void Reset()
    {
        GetComponent<Text>().text = GameData.getText(Key);
    }

    void OnEnable()
    {
        GetComponent<Text>().text = GameData.getText(Key);
    }
}
