/*
 * One shared box for choices. Show(PopBoxInfo) fills the title, the text, an optional funds line
 * and three buttons, and keeps the info so BtnClickEvent can pass the pressed button's index to
 * its handler. A button whose title is empty is hidden. ShowPoChan builds one such box; MonthEnd
 * calls it when the money is below zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// Shared box with a title, a text, the funds line and up to three buttons. A handler
    /// returning 0 closes it; nonzero keeps it open.
    /// </summary>
    public class PopBox : PanelUI
    {
        private Text titleText = null;
        private Text desText = null;
        private Text moneyText = null;
        /// <summary>
        /// The three buttons are the children "0", "1" and "2" of "btnlist", and each index is the
        /// value BtnClickEvent receives.
        /// </summary>
        private Button[] btns = new Button[3];
        private Text[] btnTexts = new Text[3];
        private PopBoxInfo info = null;

        public override void Init()
        {
            Transform plane = transform.Find("plane");
            titleText = plane.Find("title").GetComponent<Text>();
            desText = plane.Find("des").GetComponent<Text>();
            moneyText = plane.Find("money").GetComponent<Text>();
            Transform btnlist = plane.Find("btnlist");
            for (int i = 0; i < btns.Length; ++i)
            {
                btns[i] = btnlist.Find(i.ToString()).GetComponent<Button>();
                btnTexts[i] = btns[i].transform.Find("Text").GetComponent<Text>();
            }
            base.Init();
        }

        public void Show(PopBoxInfo info)
        {
            this.info = info;
            titleText.text = info.title;
            desText.text = info.des;
            // The funds line uses text 46's "label: value" format with label 19 and the money at
            // the time Show runs; it is not updated while the box stays open.
            moneyText.text = string.Format(LgManager.GetLgById(46), LgManager.GetLgById(19), Game.GameDataManager.GetHotelMoneyStr());
            moneyText.gameObject.SetActive(info.isShowMoney);
            for (int i = 0; i < btns.Length; ++i)
            {
                btnTexts[i].text = info.btnTitle[i];
                // btnTitle is read at indexes 0 to 2, so it needs at least three entries.
                btns[i].gameObject.SetActive(info.btnTitle[i] != string.Empty);
            }
            Show();
        }

        public void BtnClickEvent(int type)
        {
            // With no info or no handler the result stays 0, so any button simply closes the box.
            int resultType = 0;
            if (info != null && info.onClickEvent != null)
            {
                resultType = info.onClickEvent.Invoke(type);
            }
            if (resultType == 0)
            {
                Hide();
            }
        }

        /// <summary>
        /// Offers bankruptcy: button 0 declares it and goes back to the main menu, 1 cancels.
        /// </summary>
        public void ShowPoChan()
        {
            PopBoxInfo poChanInfo = new PopBoxInfo(LgManager.GetLgById(309));
            poChanInfo.des = LgManager.GetLgById(310);
            poChanInfo.btnTitle[0] = LgManager.GetLgById(311);
            poChanInfo.btnTitle[1] = LgManager.GetLgById(35);
            poChanInfo.isShowMoney = true;
            poChanInfo.onClickEvent = PoChanClick;
            Show(poChanInfo);
        }

        private int PoChanClick(int type)
        {
            if (type == 0)
            {
                // Declaring bankruptcy counts it for the achievements, reports it under the
                // hotel's full name, and goes back to the main menu, which hides every panel. Any
                // other button only closes the box and the game goes on.
                Game.GameDataManager.ChengJiuM.AddPoChanCount();
                Game.GameDataManager.AddReport(string.Format(LgManager.GetLgById(312), Game.GameDataManager.GetHotleName2()));
                Game.Instance.BackMainUI();
            }
            return 0;
        }
    }
}
