using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// A panel of its own; the scripts give it no content.
    /// </summary>
    public class SettUI : MonoBehaviour , IUIManager
    {
        public void Init()
        {
            Hide();
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }

        public void Hide()
        {
            transform.gameObject.SetActive(false);
        }

        public void BackClick()
        {
            Hide();
        }
    }
}
