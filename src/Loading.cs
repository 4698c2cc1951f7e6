/*
 * The loading panel that the ranking list shows while it waits for the rank data. OpenPanel shows
 * it and ClosePanel hides it.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public void OpenPanel()
    {
        gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
