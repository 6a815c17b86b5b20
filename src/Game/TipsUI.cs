/*
 * A help box that shows a title and a text given by the caller; Init finds both texts before
 * base.Init hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// A help box: a title and a text.
    /// </summary>
    public class TipsUI : PanelUI
    {
        private Text titleText = null;
        private Text desText = null;

        public override void Init()
        {
            titleText = transform.Find("title").GetComponent<Text>();
            desText = transform.Find("des").GetComponent<Text>();
            base.Init();
        }

        public void Show(string title, string des)
        {
            titleText.text = title;
            desText.text = des;
            // The texts are set before Show, so the box appears already filled.
            Show();
        }
    }
}
