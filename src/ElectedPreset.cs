/*
 * Holder for a chosen ElementPreset. AddElement reparents the element and centres it, and
 * RemElement hands it to the player panel's RemElement and clears the reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElectedPreset : MonoBehaviour
{
    public GameUIController gameUIController;
    public ElementPreset elementPreset;
    
    public void AddElement(ElementPreset elementPreset)
    {
        this.elementPreset = elementPreset;
        this.elementPreset.transform.SetParent(transform, false);
        this.elementPreset.transform.localPosition = Vector2.zero;
    }
    
    public void RemElement()
    {
        gameUIController.playerPanel.RemElement(elementPreset);
        elementPreset = null;
    }
}
