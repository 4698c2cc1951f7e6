/*
 * The shared confirmation dialog that TipsUtils.ShowConifrmPanel loads from the ConfirmWindow
 * prefab. It holds the content text, the cancel button and the two handlers; Show makes it visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BelvoTix
{
    public class ConfirmPanel : MonoBehaviour
    {
        public Text txtContent;
        public Button btnCancel;
        public ConfirmHandleDelegate okEventHandel;
        public ConfirmHandleDelegate cancelEventHandel;

        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
