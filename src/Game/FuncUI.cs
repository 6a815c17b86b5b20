/*
 * Drives the in-game HUD for the hotel, covering the date, pause state, hotel name, level, money,
 * reputation, the speed and run buttons, the bottom function buttons and a line-chart list. Init
 * finds every label and button by fixed child names, and it must run before any other method
 * because every looked-up field stays null until then. UpdateTime is the per-tick refresh. It
 * paints the date and pause state, clears the day-30 reward flag on day 1, sets that button's
 * visibility, and refreshes the hotel info and run button. Most button handlers pause
 * Game.TurnBased and then open another panel or switch game state. Renaming and the day-30 reward
 * both pass through a dialog and then an ad, and the change is applied only in the ad callback,
 * with the pending value kept in a field between those steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class FuncUI : MonoBehaviour, IUIManager
    {
        /// <summary>
        /// Incremented and then wrapped by 4 on each paused UpdateTime call, so it picks pause
        /// strings 1, 2, 3, 0, 1 and so on.
        /// </summary>
        private int pauseIndex = 0;
        private Transform topNode = null;
        private Transform downNode = null;
        private Transform uiNode = null;
        
        private Text timeText = null;
        private Text weekText = null;
        private Text pauseText = null;
        /// <summary>
        /// Assigned in the Inspector instead of in Init, so it is non-null only if it is wired
        /// there.
        /// </summary>
        [SerializeField] private Text zhaoPinNumText = null; 
        private Text hotelNameText = null;
        private Text totolMoneyText = null;
        private Text hotelLvlText = null;
        private Text hotelShengWangText = null;

        private Button runBtn = null;
        private Text runtext = null;

        /// <summary>
        /// Number of bottom function buttons. Init expects children named fun0 to fun4, and
        /// UpdateFunState loops over this many.
        /// </summary>
        private const int funSize = 5;
        private Button[] funcBtn = null;
        private Button zhanzhuBtn = null;
        private Text sudutext = null;
        private ScroViewList scroViewList = null;
        private ScrollRect uirect = null;

        /// <summary>
        /// Holds the typed name from the confirm press until PlayAdsCallBack applies it. Each
        /// confirm overwrites it.
        /// </summary>
        private string tempEditName = null; //临时旅馆名

        /// <summary>
        /// Index of the highlighted bottom button. It is -1 until UpdateFunState first runs.
        /// </summary>
        private int showIndex = -1;
        
        //是否 战诸侯
        private bool isUseZhanZhu = false;
        /// <summary>
        /// Set in ZhanZhuClick and paid in ZhanzhuPlayAdsCallBack, so clicking again before the ad
        /// finishes replaces the amount that will be paid.
        /// </summary>
        private int tempMoney = 0;//临时钱  战诸侯要用


        #region Money
        // 总资金
        public void UpdateMoney()
        {
            string infoStr = LgManager.GetLgById(46);
            // infoStr is a format string taking two arguments, a label and a value. It is used the
            // same way for level, reputation and the settlement rows.
            string monstr = string.Format(infoStr ,LgManager.GetLgById(19),Game.GameDataManager.GetHotelMoneyStr());
            string monstr2 = LgManager.GetMoneyStr2(Game.GameDataManager.HotelMoney);
            // The second money string is added in parentheses only when GetMoneyStr2 returns
            // non-empty. Otherwise only the plain line is shown.
            if (monstr2 != string.Empty)
            {
                totolMoneyText.text = string.Format("{0}  ({1})",monstr,monstr2);
            }
            else
            {
                totolMoneyText.text = monstr;
            }

        }
        // 旅馆声望度
        public void UpdateShengWang()
        {
            string infoStr = LgManager.GetLgById(46);
            int hotelLvl = Game.GameDataManager.HotelLvl;
            int shengLvlMax = GlobaleData.GetSWLvlLimit(hotelLvl);//根据星级获得 声望等级上限
            // Shown as current over cap. For example, reputation 12 with a level cap of 50
            // displays "12 / 50".
            string shengStr = string.Format("{0} / {1}", Game.GameDataManager.HotelShengWang , shengLvlMax);
            hotelShengWangText.text = string.Format(infoStr , LgManager.GetLgById(112) ,shengStr);
        }
        // 旅馆信息 名字 资金 星级 声望
        public void UpdateHotleInfo()
        {
            hotelNameText.text = Game.GameDataManager.GetHotleName2();

            string infoStr = LgManager.GetLgById(46);
            hotelLvlText.text = string.Format(infoStr ,LgManager.GetLgById(21) ,Game.GameDataManager.GetHotelLvlStr());

            // Money and reputation are refreshed here too, so after any hotel change a caller
            // needs only UpdateHotleInfo.
            UpdateMoney();
            UpdateShengWang();
        }
        #endregion  

        // 初始化
        public void Init()
        {  
            #region UI

            // Child names are fixed. A missing node makes Find return null, and the next Find or
            // GetComponent on it throws.
            topNode = transform.Find("top");
            downNode = transform.Find("down");
            uiNode = transform.Find("ui");
            
            timeText = topNode.Find("time").GetComponent<Text>();
            weekText = topNode.Find("week").GetComponent<Text>();
            pauseText = topNode.Find("pause").GetComponent<Text>();
            hotelNameText =  topNode.Find("hotel").GetComponent<Text>();
            Button editBtn = hotelNameText.transform.Find("editname").GetComponent<Button>();
            
            totolMoneyText =  topNode.Find("totalMoney").GetComponent<Text>();
            hotelLvlText = topNode.Find("level").GetComponent<Text>();
            hotelShengWangText = topNode.Find("shengwang").GetComponent<Text>();

            uirect = uiNode.GetComponent<ScrollRect>();
            Transform content = uirect.content;
            runBtn = content.Find("run").GetComponent<Button>();
            runtext = runBtn.transform.Find("Text").GetComponent<Text>();
            sudutext = content.Find("sudu").Find("Text").GetComponent<Text>();
            

            funcBtn = new Button[funSize];
            for (int i = 0; i < funSize; ++i)
            {
                // Buttons are read from down/fun0 to down/fun4. The array index is the same index
                // that ClickFunc and UpdateFunState use.
                Button btn = downNode.Find(string.Format("fun{0}",i)).GetComponent<Button>();

                funcBtn[i] = btn;
            }

            zhanzhuBtn = topNode.Find("zhanzhu").GetComponent<Button>();
            // Hidden at start. UpdateZhanZhuState later decides visibility from the day and the
            // use flag.
            zhanzhuBtn.gameObject.SetActive(false);

            scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
            scroViewList.InitInfo();
            scroViewList.SpaceRow = 40;
            // Each cell is filled by OnUpdateCellInfo when the list shows its data.
            scroViewList.onUpdateDelegate = OnUpdateCellInfo;

            #endregion
        }

        // 是否可以战诸侯
        public void SetIsUseZhanZhu(bool b)
        {
            isUseZhanZhu = b;

            Debug.Log("SetIsUseZhanZhu :" + b);
        }
        // 更新战诸侯状态
        public void UpdateZhanZhuState()
        {
            int curday = Game.GameDataManager.GetTimeInfo().day;
            // 30号可以 战诸侯
            if (curday == 30 && isUseZhanZhu == false)
            {
                // Visible only on day 30 while the reward is unclaimed. The flag is set after a
                // successful ad and cleared on day 1 by UpdateTime.
                zhanzhuBtn.gameObject.SetActive(true);
            }
            else
            {
                zhanzhuBtn.gameObject.SetActive(false);
            }
        }

        // 更新招聘数
        public void UpdateZhaoPinNum()
        {
            zhaoPinNumText.text = Game.GameDataManager.ZhaoPinManager.GetZhaoPinInfoString();
        }
        // 游戏速度节点
        public void SuDuClick()
        {
            float nowS = Game.TurnBased.Speed;
            // This starting value is overwritten by every branch below.
            float maxSpeed = 2.1f;

            int hotelLvl = Game.GameDataManager.HotelLvl;
            // Caps by hotel level: 2 or below gives 1.5, 3 to 4 gives 1.75, 5 gives 2.0, and
            // anything higher gives 2.5. Each cap sits 0.01 above so that sums of 0.25 still reach
            // it despite float rounding.
            if (hotelLvl <= 2)
            {
                maxSpeed = 1.51f;
            }
            else if (hotelLvl <= 4)
            {
                maxSpeed = 1.751f;
            }
            else if (hotelLvl == 5)
            {
                maxSpeed = 2.1f;
            }
            else
            {
                maxSpeed = 2.51f;
            }
            nowS += 0.25f;

            // Passing the cap wraps the speed back to 1. At level 3 the cycle is 1, 1.25, 1.5,
            // 1.75; the next step, 2.0, exceeds 1.751, so the speed returns to 1.
            if (maxSpeed < nowS)
            {
                nowS = 1f;
            }
            
            Game.TurnBased.Speed = nowS;

            UpdateSuDuText();
        }

        private void UpdateSuDuText()
        {
            float nowS = Game.TurnBased.Speed;
            // The localized format receives the raw float speed.
            sudutext.text = string.Format(LgManager.GetLgById(232), nowS);
        }

        #region 按钮事件

        //更改旅馆名
        public void EditNameClick()
        {
            // Pauses the game and notifies Game first, so time does not advance while the name is
            // typed.
            Game.TurnBased.IsPause = true;
            Game.Instance.UpdateInitPauseState();

            Game.Instance.InputUI.Show(Game.GameDataManager.HotleName);
            // Assigned after Show, because Show(string) sets clickEvent to null.
            Game.Instance.InputUI.clickEvent = EditNameClick;
        }
        /// <summary>
        /// InputUI calls this with type 0 for confirm. Confirm stores the name, opens a
        /// confirmation pop box and returns 1 so the input box stays open. Any other type returns
        /// 0, which lets InputUI close and resume.
        /// </summary>
        public int EditNameClick(int type ,string newName)
        {
            if (type == 0)
            {
                tempEditName = newName;
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                info.title = LgManager.GetLgById(64);
                info.des = LgManager.GetLgById(156);
                info.btnTitle[0] = LgManager.GetLgById(34);
                info.btnTitle[1] = LgManager.GetLgById(35);
                info.btnTitle[2] = string.Empty;
                info.isReport = false;
                info.onClickEvent = EditNamePopBoxClick;
                Game.Instance.PopBox.Show(info);
                return 1;
            }
            return 0;
        }
        private int EditNamePopBoxClick(int type)
        {
            // Confirming the pop box starts an ad instead of renaming at once. The rename waits
            // for PlayAdsCallBack.
            if (type == 0)
            { 
                PalyAdsInfo palyAdsInfo = new PalyAdsInfo();
                palyAdsInfo.palyAdsCallBack = PlayAdsCallBack;
                AdsManager.Instance.PlayAds(palyAdsInfo);
                return 1;
            }
            return 0;
        }
        // 改名广告回调
        private void PlayAdsCallBack (PalyAdsInfo info)
        {
            // Only a finished ad applies tempEditName and closes both boxes. In any other ad state
            // nothing in this method runs.
            if (info.asdState == AdsState.AdsState_playOk)
            {
                Game.GameDataManager.EditHotleName(tempEditName);
                Game.Instance.PopBox.Hide();
                Game.Instance.InputUI.Hide();
                Game.GameDataManager.ChengJiuM.AddPalyAdsCount();

                UpdateHotleInfo();
            }
        }

        private void OnUpdateCellInfo(ScroViewCell cell , CellDataInfo dataInfo)
        {
            // Cast without a check, so the list from GetLineChatList must hold LineChatinfo
            // entries.
            LineChatinfo info = (LineChatinfo)dataInfo;
            LineChat chat = cell.transform.Find("linechat").GetComponent<LineChat>();
            Text title = cell.transform.Find("title").GetComponent<Text>();
            title.text = info.title;
            Vector2[] arr;
            int arrLen = info.GetDataArr(out arr);
            // Clearing before adding removes points from an earlier fill of this cell. With zero
            // points the chart stays empty.
            chat.Clear();
            if (0 < arrLen)
            {
                chat.AddDatas(arr);
            }
        }
        // 更新 数据可视化
        public void UpdateLineChatList()
        {
            List<CellDataInfo> list;
            Game.GameDataManager.GetLineChatList(out list);
            scroViewList.UpdateShow(list,false);
        }
        // 显示
        public void Show()
        {
            transform.gameObject.SetActive(true);
            // Each Show resets the highlight to the first button and refreshes the chart list,
            // recruit count, speed text and day-30 button.
            UpdateFunState(0);
            UpdateLineChatList();
            UpdateZhaoPinNum();
            UpdateSuDuText();
            // Scrolls the ScrollRect to its bottom-left corner every time the panel opens.
            uirect.normalizedPosition = new Vector2(0,0);
            UpdateZhanZhuState();
        }
        // 隐藏
        public void Hide()
        {
            transform.gameObject.SetActive(false);
        }
        // 更新 时间信息
        public void UpdateTime()
        {
            TimeInfo info = Game.GameDataManager.GetTimeInfo();
            timeText.text = string.Format(LgManager.GetLgById(7), info.year, info.month, info.day, info.totalDay);
            weekText.text = LgManager.GetWeekName(info.weekDay);
            if (Game.TurnBased.IsPause == true)
            {
                // While paused, the pause label is shown and cycles, and the date, week and pause
                // text turn red.
                pauseText.gameObject.SetActive(true);
                pauseIndex++;
                pauseIndex = pauseIndex % 4;
                pauseText.text = LgManager.GetPauseStr(pauseIndex);

                Color redColor = GlobaleData.GetUIColor(UIColor.hongse1);
                timeText.color = redColor;
                weekText.color = redColor;
                pauseText.color = redColor;
            }
            else
            {
                // Only the date and week colors are reset here, because pauseText is hidden
                // instead.
                pauseText.gameObject.SetActive(false);

                Color color = GlobaleData.GetUIColor(UIColor.biaotibai);
                timeText.color = color;
                weekText.color = color;
            }

            // 每个月1号  初始化战诸侯标记
            if (info.day == 1)
            {
                SetIsUseZhanZhu(false);
            }
            UpdateZhanZhuState();
            
            UpdateHotleInfo();
            
            // The run button text follows the pause state on every tick, which also covers pause
            // changes made by other panels.
            UpdateRunState(Game.TurnBased.IsPause);
        }
        // 更新 游戏状态
        public void UpdateRunState(bool isPause)
        {
            if (isPause)
            {
                runtext.text = LgManager.GetLgById(29);
            }
            else
            {
                runtext.text = LgManager.GetLgById(28);
            }
        }

        // 游戏状态
        public void RunClick()
        {
            // Toggles pause and notifies Game, then updates the run button text to match.
            Game.TurnBased.IsPause = !Game.TurnBased.IsPause;
            Game.Instance.UpdateInitPauseState();

            UpdateRunState(Game.TurnBased.IsPause);

            // Resets the bottom highlight to the first button after each toggle.
            UpdateFunState(0);
        }

        // 招聘菜单
        public void ZhaoPingClick()
        {
            // This handler and the ones below it pause the game before opening their panel.
            Game.TurnBased.IsPause = true;
            Game.Instance.ZhaoPingUI.Show();
        }

        // 存档
        public void SaveFileClick()
        {
            Game.TurnBased.IsPause = true;
            Game.Instance.SaveFileUI.Show(SaveType.saveFile);
        }
        // 读档
        public void FetchFileClick()
        {
            Game.TurnBased.IsPause = true;
            Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
        }

        
        // 上报
        public void ReportClick()
        {
            Game.TurnBased.IsPause = true;
            Game.Instance.ReportUI.Show();
        }

        // 其他
        public void OtherClick()
        {
            Game.TurnBased.IsPause = true;
            Game.Instance.OtherUI.Show();
        }
        // 战诸侯
        public void ZhanZhuClick()
        {
            int minMoney = 30000;
            int maxMoney = 800000;
            int minRadio = 20;
            int maxRadio = 10;
            long curholemoney = Game.GameDataManager.HotelMoney;
            float minRadio2 = 1f / minRadio;
            float maxRadio2 = 1f / maxRadio;
            // r falls between 1/20 = 0.05 and 1/10 = 0.1. With 1,000,000 in funds and r = 0.08,
            // the reward is 80,000. Funds of 100,000 yield at most 10,000, which is raised to
            // 30,000. Funds of 20,000,000 yield at least 1,000,000, which is lowered to 800,000.
            float r = Random.Range(minRadio2,maxRadio2);
            tempMoney = (int)(curholemoney * r);
            tempMoney = Mathf.Max(minMoney,tempMoney);
            tempMoney = Mathf.Min(tempMoney , maxMoney);
            int sw = 40;
            Game.TurnBased.IsPause = true;
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(212);
            // The description receives the ratio denominators, the money bounds and sw, not the
            // amount stored in tempMoney.
            info.des =string.Format(LgManager.GetLgById(211) , minRadio,maxRadio , LgManager.GetMoneyStr(minMoney) , LgManager.GetMoneyStr(maxMoney) , sw );
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.btnTitle[1] = LgManager.GetLgById(35);
            info.isShowMoney = true;
            info.onClickEvent = Zhanzhubox;
            Game.Instance.PopBox.Show(info);
        }
        private int Zhanzhubox(int type)
        {
            // Confirm starts an ad. The reward is paid only in ZhanzhuPlayAdsCallBack, and
            // returning 1 reports that the press was handled.
            if (type == 0)
            { 
                PalyAdsInfo palyAdsInfo = new PalyAdsInfo();
                palyAdsInfo.palyAdsCallBack = ZhanzhuPlayAdsCallBack;
                AdsManager.Instance.PlayAds(palyAdsInfo);
                return 1;
            }
            return 0;
        }
        // 战诸侯广告回调
        private void ZhanzhuPlayAdsCallBack (PalyAdsInfo info)
        {
            if (info.asdState == AdsState.AdsState_playOk)
            {
                // Marking the reward used and refreshing hides the button until the flag is
                // cleared on day 1.
                SetIsUseZhanZhu(true);
                UpdateZhanZhuState();

                int gestSW = 0;//声望
                // Random.Range(int, int) excludes its upper bound, so 39 of the 100 values (0 to
                // 38) win one reputation point, a 39% chance.
                if (Random.Range(0,100) <= 38)
                {
                    gestSW = 1;

                    Game.GameDataManager.AddShengWang(gestSW);
                }
                
                // Pays the amount fixed when the button was clicked, not a fresh roll.
                Game.GameDataManager.AddMoney(tempMoney);

                Game.Instance.PopBox.Hide();
                Game.Instance.InputUI.Hide();
                Game.GameDataManager.ChengJiuM.AddPalyAdsCount();

                UpdateHotleInfo();

                // The same text goes into the report list and the short on-screen log.
                string report = string.Format(LgManager.GetLgById(213) , LgManager.GetMoneyStr(tempMoney) , gestSW);
                Game.GameDataManager.AddReport(report);
                Game.Instance.LogTextUI.Show(report,LogType.LogType_good);

            }
        }

        private void UpdateFunState(int index)
        {
            // Highlights only the button whose index matches. An index outside 0 to 4 leaves every
            // button unhighlighted.
            showIndex = index;

            for (int i = 0; i < funSize; i++)
            {
                Button btn = funcBtn[i];
                if (showIndex == i)
                {
                    GlobaleData.SetBtnSelState(btn,true);
                }
                else
                {
                    GlobaleData.SetBtnSelState(btn , false);
                }
            }
        }
        // 功能菜单
        public void ClickFunc(int type)
        {
            // Types outside 0 to 4 still update the highlight and pause the game, but switch no
            // state.
            UpdateFunState(type);
            Game.TurnBased.IsPause = true;
            // 功能
            if (type == 0)
            {
                Game.Instance.SetGameState(GameState.GameState_funcUI);
            }
            // 建设
            else if (type == 1)
            {
                Game.Instance.SetGameState(GameState.GameState_roomUI);
            }
            // 科室
            else if (type == 2)
            {
                Game.Instance.SetGameState(GameState.GameState_departmentUI);
            }
            //成就
            else if (type == 3)
            {
                Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
            }
            //设置
            else if (type == 4)
            {
                Game.Instance.SetGameState(GameState.GameState_settUI);
            }
        }

        #endregion


    }
}
