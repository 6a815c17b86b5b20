using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// A panel that Init hides, Show puts on top and BackClick closes.
    /// </summary>
    public class PanelUI : MonoBehaviour , IUIManager
    {
        public virtual void Init()
        {
            Hide();
        }

        public virtual void Show()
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
