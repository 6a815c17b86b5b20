/*
 * Shows a single message line in front of the other UI and hides it 2.5 seconds later through a
 * DOTween sequence with a fixed id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class LogTextUI : MonoBehaviour , IUIManager
    {
        private Text desText = null;
        public void Init()
        {
            desText = transform.Find("des").GetComponent<Text>();
            Hide();
        }

        
        public void Show(string des,LogType type)
        {
            desText.text = des;
            // LogType_bad gets the biaotibai color, and every other type gets hongse1.
            if (type == LogType.LogType_bad)
            {
                desText.color = GlobaleData.GetUIColor(UIColor.biaotibai);
            }
            else
            {
                desText.color = GlobaleData.GetUIColor(UIColor.hongse1);
            }
            Show();

            string showId = "showId";
            // Killing by the id first restarts the timer. This stops an earlier message's sequence
            // from hiding a newer message early.
            DOTween.Kill(showId);
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(2.5f);
            sequence.AppendCallback(
                delegate()
                {
                    Hide();
                }
            );
            sequence.SetId(showId);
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

        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
