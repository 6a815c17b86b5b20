using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// A help box: a title and a text.
    /// </summary>
    public class TipsUI : MonoBehaviour , IUIManager
    {
        private Text titleText = null;
        private Text desText = null;

        public void Init()
        {
            titleText = transform.Find("title").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            Hide();
        }

        public void Show(string title, string des)
        {
            titleText.text = title;
            desText.text = des;
            Show();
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
