/*
 * Drives the department screen: a scroll list with one cell per department showing its stats and
 * action buttons, plus an overlaid list for dismissing staff. Init caches the child objects and
 * must run before any other method, since every field starts out null. Show and UpdateList refill
 * the department cells from the game data. Every department cell button finds its department from
 * the currently selected UI object and goes through FuncClick, which stores the department and
 * action in curdepInfo and curType before opening a pop box, another screen or the fire list. The
 * pop box callbacks and the fire list later read those fields, so they act on the department
 * clicked last.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DepartmentUI : MonoBehaviour, IUIManager
{
    private Text peoNumText;
    /// <summary>
    /// Shows the fire list count as "shown/total" after sex filtering; written by UpdateFireList.
    /// </summary>
    private Text firePeoNumText;

    //0:升级部门;1:招聘;2:解雇;3:说明文字;4:查看员工;5:解锁
    private int curType;
    /// <summary>
    /// Department of the last clicked cell; the pop box callbacks, the upgrade ad callback and
    /// UpdateFireList all read it, so FuncClick must have set it first.
    /// </summary>
    private DepInfo curdepInfo;
    /// <summary>
    /// Employee picked in the fire list, held until FireBoxClick receives the answer from the
    /// confirmation box.
    /// </summary>
    private PeopleInfo curpeopleInfo;
    private ScroViewList scroViewList;
    private Transform fireUI;
    private ScroViewList fireScroViewList;

    /// <summary>
    /// Ability sort toggles; InitToggleState and NengliSortClick always leave exactly one of them
    /// on, and only nengliReduceToggle is read to choose the order.
    /// </summary>
    private Toggle nengliAddToggle;
    private Toggle nengliReduceToggle;
    /// <summary>
    /// Sex filters for the fire list; both may be on, and with both off the filtered list is empty.
    /// </summary>
    private Toggle boyToggle;
    private Toggle girlToggle;

    /// <summary>
    /// Looks up every child by fixed name, so renaming a child in the hierarchy breaks this lookup.
    /// </summary>
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.InitInfo();

        fireUI = transform.Find("fireUI");
        fireScroViewList = fireUI.Find("fireList").GetComponent<ScroViewList>();
        fireScroViewList.InitInfo();
        fireScroViewList.onUpdateDelegate = OnUpdateFireCellInfo;

        peoNumText = transform.Find("num").GetComponent<Text>();
        ///解雇页面
        Transform paixu = fireUI.Find("paixu");
        Transform panel = paixu.Find("Panel");
        nengliAddToggle = panel.Find("sort1").GetComponent<Toggle>();
        nengliReduceToggle = panel.Find("sort2").GetComponent<Toggle>();
        boyToggle = panel.Find("boy").GetComponent<Toggle>();
        girlToggle = panel.Find("girl").GetComponent<Toggle>();

        firePeoNumText = fireUI.Find("num").GetComponent<Text>();
    }
    /// <summary>
    /// Resets the filters each time the fire list opens: ascending ability, both sexes shown.
    /// </summary>
    private void InitToggleState()
    {
        SwitchToggleState(nengliAddToggle, nengliReduceToggle, 0);
        boyToggle.isOn = true;
        girlToggle.isOn = true;
    }
    private void SwitchToggleState(Toggle t1, Toggle t2, int type)
    {
        if (type == 0)
        {
            t1.isOn = true;
            t2.isOn = false;
        }
        else
        {
            t1.isOn = false;
            t2.isOn = true;
        }
    }

    /// <summary>
    /// A positive type selects ascending ability, zero or negative selects descending; the list is
    /// then rebuilt and reset.
    /// </summary>
    public void NengliSortClick(int type)
    {
        if (type > 0)
        {
            nengliAddToggle.isOn = true;
            nengliReduceToggle.isOn = false;
        }
        else
        {
            nengliAddToggle.isOn = false;
            nengliReduceToggle.isOn = true;
        }
        UpdateFireList(true);
    }
    /// <summary>
    /// The filter reads boyToggle and girlToggle directly, so this only rebuilds the list from
    /// their current states.
    /// </summary>
    public void SexClick(int type)
    {
        UpdateFireList(true);
    }

    /// <summary>
    /// Fills a reused department cell; all text and button states are rewritten on each call so
    /// nothing is carried over from the department the cell showed before.
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        DepInfo depInfo = (DepInfo)dataInfo;
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();

        string lg46 = LgManager.GetLgById(46);
        string str1 = string.Format(lg46, LgManager.GetLgById(3), depInfo.GetName());
        string str2 = string.Format(lg46, LgManager.GetLgById(45), depInfo.Level);
        string str3 = string.Format(lg46, LgManager.GetLgById(5), depInfo.PeopleCount());
        string str4 = string.Format(lg46, LgManager.GetLgById(4), depInfo.GetTiredStr());
        string str5 = string.Format(lg46, LgManager.GetLgById(6), depInfo.GetTotalSalaryStr());
        string str6 = string.Format("{0}\n{1}\n{2}\n{3}\n{4}", str1, str2, str3, str4, str5);
        text1.text = str6;

        Button helpBtn = cell.transform.Find("help").GetComponent<Button>();
        // Cells are recycled, so the handler is removed before it is added; otherwise each refresh
        // would stack another copy and one click would fire it several times.
        helpBtn.onClick.RemoveListener(HelpClick);
        helpBtn.onClick.AddListener(HelpClick);

        Transform panel = cell.transform.Find("Panel");
        Button btn = panel.Find("btn1").GetComponent<Button>();
        btn.onClick.RemoveListener(UpgradeClick);
        btn.onClick.AddListener(UpgradeClick);

        int upgradeTime = depInfo.UpgradeTime;
        GlobaleData.UpdateBtnState(btn, upgradeTime, 49, 50, false);

        Button btn2 = panel.Find("btn2").GetComponent<Button>();
        btn2.onClick.RemoveListener(ZhaoPingClick);
        btn2.onClick.AddListener(ZhaoPingClick);
        GlobaleData.UpdateBtnState(btn2, 0, 32, 0, false);

        Button btn3 = panel.Find("btn3").GetComponent<Button>();
        btn3.onClick.RemoveListener(ShowFireListClick);
        btn3.onClick.AddListener(ShowFireListClick);

        Button btn4 = panel.Find("btn4").GetComponent<Button>();
        btn4.onClick.RemoveListener(YuanGongClick);
        btn4.onClick.AddListener(YuanGongClick);

        // A department with no staff gets different upgrade and fire button states, since there is
        // nobody to dismiss.
        if (depInfo.PeopleCount() == 0)
        {
            GlobaleData.UpdateBtnState(btn, upgradeTime, 49, 49, true);
            GlobaleData.UpdateBtnState(btn3, 1, 51, 51, false);
        }
        else
        {
            GlobaleData.UpdateBtnState(btn3, 0, 51, 51, false);
        }

        Transform noopen = cell.transform.Find("noopen");
        noopen.gameObject.SetActive(!depInfo.IsOpen);
        Button unlockBtn = noopen.Find("btn").GetComponent<Button>();
        unlockBtn.onClick.RemoveListener(UnLockClick);
        unlockBtn.onClick.AddListener(UnLockClick);

        Text txt = unlockBtn.transform.Find("Text").GetComponent<Text>();
        txt.text = string.Format("{0}{1}", LgManager.GetLgById(204), depInfo.GetName());

        // Example: with HotelLvl 2 and an unlock level of 3, the requirement text shows and the
        // unlock button hides; at level 3 or higher the button shows instead.
        if (!depInfo.IsOpen)
        {
            int hotelLvl = Game.GameDataManager.HotelLvl;
            int needLvl = depInfo.GetUnLockLvl();
            Text unlockLvlTxt = noopen.Find("unlock").GetComponent<Text>();
            if (hotelLvl < needLvl)
            {
                unlockLvlTxt.gameObject.SetActive(true);
                unlockBtn.gameObject.SetActive(false);
                unlockLvlTxt.text = string.Format(LgManager.GetLgById(209), LgManager.GetHotelLvlStr(needLvl), depInfo.GetName());
            }
            else
            {
                unlockLvlTxt.gameObject.SetActive(false);
                unlockBtn.gameObject.SetActive(true);
            }
        }
    }
    public void HelpClick()
    {
        FuncClick(3);
    }

    /// <summary>
    /// Fills a reused employee cell in the fire list, splitting the fields over three text blocks.
    /// </summary>
    private void OnUpdateFireCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        PeopleInfo peple = (PeopleInfo)dataInfo;
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();
        Text text3 = cell.transform.Find("text3").GetComponent<Text>();

        Button btn = cell.transform.Find("fireBtn").GetComponent<Button>();
        btn.onClick.RemoveListener(FireListFireEvent);
        btn.onClick.AddListener(FireListFireEvent);


        string lg46 = LgManager.GetLgById(46);
        string str1 = string.Format(lg46, LgManager.GetLgById(61), peple.GetName());
        string str2 = string.Format(lg46, LgManager.GetLgById(62), LgManager.GetDepartmentName(peple.DepType));
        // Ability is a float rounded for display, e.g. 72.4 shows as 72.
        string str3 = string.Format(lg46, LgManager.GetLgById(78), (int)Mathf.Round(peple.Ability));
        string str4 = string.Format(lg46, LgManager.GetLgById(79), peple.GetWages());
        string str5 = string.Format(lg46, LgManager.GetLgById(80), LgManager.GetXueLitName(peple.XueLi));
        string str6 = string.Format(lg46, LgManager.GetLgById(81), peple.Age);
        string str7 = string.Format(lg46, LgManager.GetLgById(82), LgManager.GetSex(peple.Sex));
        string str8 = string.Format(lg46, LgManager.GetLgById(83), peple.FireWagesString());
        string str9 = string.Format(lg46, LgManager.GetLgById(84), peple.GetEntryYearStr());
        string str10 = string.Format("{0}\n{1}\n{2}\n{3}", str1, str2, str3, str4);
        text1.text = str10;
        string str11 = string.Format("{0}\n{1}\n{2}\n{3}", str5, str6, str7, str8);
        text2.text = str11;
        text3.text = str9;

    }
    private void FireListFireEvent()
    {
        // The fire button sits directly under its cell, so the cell and its employee come from the
        // selected object's parent.
        GameObject go = EventSystem.current.currentSelectedGameObject;
        ScroViewCell cell = go.transform.parent.GetComponent<ScroViewCell>();
        PeopleInfo p = (PeopleInfo)cell.CellData;
        curpeopleInfo = p;

        string str1 = p.FireWagesString();
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(51);
        info.des = string.Format(LgManager.GetLgById(58), p.GetName(), str1);
        info.btnTitle[0] = LgManager.GetLgById(59);
        info.btnTitle[1] = LgManager.GetLgById(60);
        info.btnTitle[2] = LgManager.GetLgById(35);
        info.isShowMoney = true;
        info.onClickEvent = FireBoxClick;
        Game.Instance.PopBox.Show(info);
    }
    /// <summary>
    /// Answers the fire confirmation box: button 0 fires with the severance cost paid, button 1
    /// fires without it at a reputation cost, and any other button only returns 0. Returns 1 only
    /// when the money deduction fails.
    /// </summary>
    private int FireBoxClick(int type)
    {
        if (type == 0)
        {
            int years = 0;
            // FireWages also hands back the full years of service; only the returned cost is used
            // here.
            int cost = curpeopleInfo.FireWages(ref years);
            if (Game.GameDataManager.DeductMoney(cost))
            {

                Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(76), curpeopleInfo.GetName()), LogType.LogType_good);

                // The employee is removed only after DeductMoney succeeds, so a failed payment
                // leaves the department unchanged.
                curdepInfo.DelPeople(curpeopleInfo);
                UpdateFireList(false);
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
        }
        else if (type == 1)
        {
            // Firing without pay always costs exactly 1, passed as a negative amount to
            // AddShengWang.
            int shengwangsub = 1;
            string log = string.Format(LgManager.GetLgById(77), curpeopleInfo.GetName(), shengwangsub);
            Game.Instance.LogTextUI.Show(log, LogType.LogType_good);

            curdepInfo.DelPeople(curpeopleInfo);
            Game.GameDataManager.AddShengWang(-shengwangsub);

            Game.GameDataManager.AddReport(log);
            UpdateFireList(false);
        }
        return 0;
    }


    /// <summary>
    /// These wrappers let the cell buttons share FuncClick, each passing its action code.
    /// </summary>
    private void UpgradeClick()
    {
        FuncClick(0);
    }
    private void ZhaoPingClick()
    {
        FuncClick(1);
    }
    private void ShowFireListClick()
    {
        FuncClick(2);
    }
    private void YuanGongClick()
    {
        FuncClick(4);
    }

    public void UnLockClick()
    {
        FuncClick(5);
    }

    /// <summary>
    /// Central handler for department cell buttons: resolves the clicked cell, stores curType and
    /// curdepInfo, then opens the screen or pop box for that action.
    /// </summary>
    private void FuncClick(int type)
    {
        this.curType = type;
        GameObject go = EventSystem.current.currentSelectedGameObject;
        // Buttons under "Panel" and the unlock button under "noopen" sit two levels below the
        // cell. The help button sits one level below, so when the grandparent has no ScroViewCell
        // the parent is tried instead.
        ScroViewCell cell = go.transform.parent.parent.GetComponent<ScroViewCell>();
        if (!cell)
        {
            cell = go.transform.parent.GetComponent<ScroViewCell>();
        }

        DepInfo depInfo = (DepInfo)cell.CellData;
        this.curdepInfo = depInfo;
        if (depInfo == null)
        {
            return;
        }
        if (curType == 0)
        {
            int cost = 0;
            int time = 0;
            // UpgradeCost returns both the money cost and the upgrade time through its ref
            // arguments; both are shown in the box text.
            depInfo.UpgradeCost(ref cost, ref time);

            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(49);
            info.des = string.Format(LgManager.GetLgById(52), depInfo.GetName(), time, LgManager.GetMoneyStr(cost));
            info.btnTitle[0] = LgManager.GetLgById(250);
            info.btnTitle[1] = LgManager.GetLgById(249);
            info.btnTitle[2] = LgManager.GetLgById(35);
            info.isShowMoney = true;
            info.onClickEvent = UpgradeBoxCallBack;
            Game.Instance.PopBox.Show(info);
        }
        else if (curType == 1)
        {
            Game.Instance.ZhaoPingUI.Show();
        }
        else if (curType == 2)
        {
            ShowFireList();
        }
        else if (curType == 3)
        {
            Game.Instance.TipsUI.Show(depInfo.GetName(), string.Format("{0}\n\n{1}", LgManager.GetDepartmentDes(depInfo.DepType), LgManager.GetLgById(85)));
        }
        else if (curType == 4)
        {
            // The department returns a CellDataInfo list, which is copied into a typed PeopleInfo
            // list for PeopleListUI.
            List<CellDataInfo> list;
            depInfo.GetPeopleList(out list);
            List<PeopleInfo> list1 = new List<PeopleInfo>();

            for (int i = 0; i < list.Count; i++)
            {
                list1.Add((PeopleInfo)list[i]);
            }

            string des = string.Format("{0}{1}", depInfo.GetName(), LgManager.GetLgById(149));
            Game.Instance.PeopleListUI.Show(list1, des);
        }
        else if (curType == 5)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = string.Empty;
            int cost = depInfo.GetUnLockCost();
            string costStr = LgManager.GetMoneyStr(cost);
            info.des = string.Format(LgManager.GetLgById(155), costStr, depInfo.GetName());
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.btnTitle[1] = LgManager.GetLgById(35);
            info.isShowMoney = true;
            info.isReport = false;
            info.onClickEvent = UnLockPopBoxCLick;
            Game.Instance.PopBox.Show(info);
        }
    }

    /// <summary>
    /// Answers the unlock box: button 0 deducts the unlock cost and opens the department, while an
    /// unaffordable cost logs an error, calls ShowPoChan and returns 1.
    /// </summary>
    private int UnLockPopBoxCLick(int type)
    {
        if (type == 0)
        {
            int cost = curdepInfo.GetUnLockCost();
            if (Game.GameDataManager.DeductMoney(cost))
            {
                curdepInfo.IsOpen = true;
                string str1 = string.Format(LgManager.GetLgById(144), curdepInfo.GetName());
                Game.Instance.LogTextUI.Show(str1, LogType.LogType_good);
                Game.GameDataManager.AddReport(str1);
                UpdateList();
                return 0;
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                Game.Instance.PopBox.ShowPoChan();
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs when the ad finishes. Only a successful play hides the pop box, counts the ad and
    /// starts the upgrade; any other state leaves the box open.
    /// </summary>
    private void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpgradeEvent(true);
        }
    }
    /// <summary>
    /// Cost is computed again here instead of passed in, so an ad that finishes later charges the
    /// cost the department has at that moment.
    /// </summary>
    private void UpgradeEvent(bool isPlayAds)
    {

        DepInfo depInfo = curdepInfo;
        int cost = 0;
        int time = 0;
        depInfo.UpgradeCost(ref cost, ref time);

        Game.GameDataManager.DeductMoney2(cost);
        depInfo.BeginUpgrade(isPlayAds);
        UpdateList();

    }
    /// <summary>
    /// Both upgrade buttons check funds first, so neither the ad nor the direct upgrade starts
    /// while HotelMoney is below the cost. The third button, or a curType other than 0, returns 0
    /// with no action.
    /// </summary>
    private int UpgradeBoxCallBack(int nType)
    {
        DepInfo depInfo = curdepInfo;
        if (curType == 0)
        {
            if (nType == 0 || nType == 1)
            {
                int cost = 0;
                int time = 0;
                depInfo.UpgradeCost(ref cost, ref time);
                long money = Game.GameDataManager.HotelMoney;

                if (money < cost)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                    return 1;
                }
                else
                {
                    if (nType == 0)
                    {
                        PalyAdsInfo palyInfo = new PalyAdsInfo();
                        palyInfo.palyAdsCallBack = PlayAdsCallBackUpgrade;
                        AdsManager.Instance.PlayAds(palyInfo);

                        // Returns 1 while the ad plays; PlayAdsCallBackUpgrade later hides the box
                        // and upgrades only on success.
                        return 1;
                    }
                    else
                    {
                        UpgradeEvent(false);
                    }
                }
            }
        }
        return 0;
    }


    /// <summary>
    /// Rebuilds the department list from the game data, hides the fire list and refreshes the staff
    /// total; called after every unlock and upgrade.
    /// </summary>
    private void UpdateList()
    {
        List<CellDataInfo> list;
        Game.GameDataManager.GetDepartmentList(out list);
        SetIsShowFireList(false);
        scroViewList.gameObject.SetActive(true);
        scroViewList.UpdateShow(list, true);
        UpdatePeoNum();
    }

    public void UpdatePeoNum()
    {
        int count = Game.GameDataManager.GetTotalPeoPleCount();

        string lg46 = LgManager.GetLgById(46);
        string str = string.Format(lg46, LgManager.GetLgById(217), count);
        peoNumText.text = str;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        UpdateList();
    }

    public void CloseFireList()
    {
        UpdateList();
        SetIsShowFireList(false);
    }
    private void ShowFireList()
    {
        InitToggleState();
        SetIsShowFireList(true);
        UpdateFireList(true);
    }
    private void SetIsShowFireList(bool b)
    {
        fireUI.gameObject.SetActive(b);
    }
    /// <summary>
    /// Filters curdepInfo's staff by the sex toggles, sorts them by ability and shows the result;
    /// isReset is passed on to UpdateShow.
    /// </summary>
    private void UpdateFireList(bool isReset)
    {
        DepInfo dep = curdepInfo;
        List<CellDataInfo> list;
        dep.GetPeopleList(out list);

        List<CellDataInfo> list1 = new List<CellDataInfo>();

        bool isboy = boyToggle.isOn;
        bool isgirl = girlToggle.isOn;
        for (int i = 0; i < list.Count; i++)
        {
            PeopleInfo p = (PeopleInfo)list[i];
            bool sex = p.Sex;
            // A false Sex value passes the boy filter and a true value passes the girl filter.
            if (isboy && !sex)
            {
                list1.Add(p);
            }
            else if (isgirl && sex)
            {
                list1.Add(p);
            }
        }


        int nenli = 1;
        if (nengliReduceToggle.isOn)
        {
            nenli = -1;
        }

        // Ties within Mathf.Epsilon sort by ascending JobNumber whatever the direction. Example:
        // abilities 50, 70, 50 with job numbers 3, 1, 2 give #2, #3, #1 ascending and #1, #2, #3
        // descending.
        list1.Sort((CellDataInfo x, CellDataInfo y) =>
        {
            PeopleInfo px = (PeopleInfo)x;
            PeopleInfo py = (PeopleInfo)y;

            if (Mathf.Abs(px.Ability - py.Ability) < Mathf.Epsilon)
            {
                return px.JobNumber.CompareTo(py.JobNumber);
            }
            else
            {
                return nenli * px.Ability.CompareTo(py.Ability);
            }
        });

        string lg46 = LgManager.GetLgById(46);
        // Example: five staff with two of them filtered out shows "3/5".
        string str = string.Format("{0}/{1}", list1.Count, list.Count);
        firePeoNumText.text = string.Format(lg46, LgManager.GetLgById(231), str);
        fireScroViewList.UpdateShow(list1, isReset);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Hides every cell of the department list before hiding the screen.
    /// </summary>
    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
    }
}
