/*
 * Models one hotel department: its type, level, open state, staff list, monthly pay and income
 * counters, and a countdown for a running upgrade. Once a day, DailySettlement adds maintenance
 * cost to MonthPay and runs each staff member's own settlement. For the catering and recreation
 * types it also turns room usage into income paid through Game.GameDataManager.AddMoney. Last, it
 * ticks the upgrade countdown and raises the level when the countdown hits zero. The periodic
 * events (retirement, leaving, birthdays, escape) report staff into lists the caller passes in,
 * and all of them except birthdays also remove those staff. Save writes a dep element with the
 * staff nested inside, and Open reads that layout back. Open does not read the type attribute, so
 * the object must be constructed with the matching DepType.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Xml;
public class DepInfo : CellDataInfo
{
    /// <summary>
    /// Accumulates daily maintenance cost. MonthBeinInit resets it and Open restores it.
    /// </summary>
    public int MonthPay { get; protected set; }
    /// <summary>
    /// Accumulates the daily income computed by DailySettlement; only catering and recreation add
    /// to it.
    /// </summary>
    public int MonthIncome { get; protected set; }

    /// <summary>
    /// Clears both monthly counters and leaves staff, level and upgrade state untouched.
    /// </summary>
    public void MonthBeinInit()
    {
        MonthPay = 0;
        MonthIncome = 0;
    }
    public bool IsOpen { get;  set; }
    public DepType DepType { get; protected set; }
    public int Level { get; protected set; }

    /// <summary>
    /// Staff currently in the department. The event methods remove entries here and hand them to
    /// caller lists, after which wages, ability, maintenance and saving no longer count those
    /// people.
    /// </summary>
    private List<PeopleInfo> peopleList = new List<PeopleInfo>();
    public DepInfo(DepType type)
    {
        DepType = type;
        Level = 1;
        IsOpen = false;
    }
    /// <summary>
    /// Resets the level and cancels any running upgrade, but keeps IsOpen, staff and the monthly
    /// counters.
    /// </summary>
    public virtual void Init()
    {
        Level = 1;
        UpgradeTime = 0;
    }
    /// <summary>
    /// Days left on a running upgrade; 0 means none is running. BeginUpgrade sets it, and
    /// DailySettlement counts it down and upgrades when it reaches 0.
    /// </summary>
    public int UpgradeTime { get; protected set; }
    /// <summary>
    /// Upgrade duration in days grows by 8 per level and is capped at 120. Level 1 gives 38, level
    /// 11 gives 118, and level 12 and above give 120.
    /// </summary>
    public int GetUpgradeTime()
    {
        int time = 30 + Level * 8;
        time = Mathf.Min(time, 120);
        return time;
    }

    /// <summary>
    /// Fills cost and time for an upgrade. Cost scales with head count, so an empty department
    /// costs 0. For example, with BaseWages 3200 and Level 2 the per-person base is 3200*3 +
    /// 2*200*0.7 = 9880, which is then multiplied by the head count and the Fun_Line factor.
    /// </summary>
    public void UpgradeCost(ref int cost, ref int time)
    {
        int peopleCount = PeopleCount();
        float countFun = GlobaleData.Fun_Line(1, 100, 0.8f, peopleCount);
        float mCost = (BaseWages() * 3 + Level * GetUpgradeWages() * 0.7f) * peopleCount * countFun;
        cost = (int)mCost;
        time = GetUpgradeTime();
    }

    /// <summary>
    /// Does nothing while an upgrade is already counting down. Watching an ad halves the time, with
    /// a floor of one day: 38 becomes 19 and 1 stays 1. This method only starts the countdown and
    /// posts a report; it charges no cost.
    /// </summary>
    public void BeginUpgrade(bool isPalyAds)
    {
        if (0 < UpgradeTime) {
            return;
        }

        int upgradeTime = GetUpgradeTime();

        if (isPalyAds) {
            upgradeTime = (int)(upgradeTime * 0.5f);
            upgradeTime = Mathf.Max(1, upgradeTime);
        }

        UpgradeTime = upgradeTime;

        string msg = string.Format(LgManager.GetLgById(179), GetName(), UpgradeTime);
        Game.GameDataManager.AddReport(msg);
    }

    /// <summary>
    /// Runs when the countdown ends. It raises the level and then lets every current staff member
    /// react through PeiXun.
    /// </summary>
    void Upgrade()
    {
        Level++;
        string msg = string.Format("{0}:升级完成", GetName());
        Debug.Log(msg);
        foreach (var people in peopleList) {
            people.PeiXun(this);
        }
    }
    /// <summary>
    /// Sums GetMonthWages over the staff into a long. GetTotalSalary, by contrast, sums GetWages
    /// into an int.
    /// </summary>
    public long GetMonthTotalWages()
    {
        long ret = 0;
        int count = peopleList.Count;
        for (int i = 0; i < count; ++i) {
            ret += peopleList[i].GetMonthWages();
        }
        return ret;
    }

    /// <summary>
    /// Hands the caller a new list holding the same staff objects, so adding or removing items in
    /// it leaves the department's staff unchanged.
    /// </summary>
    public void GetPeopleList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (var people in peopleList) {
            list.Add(people);
        }
    }

    public int PeopleCount()
    {
        return peopleList.Count;
    }
    /// <summary>
    /// Always reports success. List.Add appends the person even if they are already present, and
    /// the person is then notified through EntryEvent.
    /// </summary>
    public bool AddPeople(PeopleInfo people)
    {
        peopleList.Add(people);
        people.EntryEvent(this);
        return true;
    }

    /// <summary>
    /// Removes the first matching entry and returns true whether or not the person was in the list.
    /// </summary>
    public bool DelPeople(PeopleInfo people)
    {
        peopleList.Remove(people);
        return true;
    }
    /// <summary>
    /// Ability the department needs, computed as a per-type share of the hotel-wide room factor. A
    /// room factor of 200 gives 100 for the guest-room type (0.5) and 16 for security (0.08). Types
    /// not listed use the full factor.
    /// </summary>
    public virtual float GetNeedAbility()
    {
        //计算员工需要的能力
        float rate = 1.0f;
        if (DepType == DepType.DepType_bangongshi) {
            rate = 0.2f;
        } else if (DepType == DepType.DepType_caiwu) {
            rate = 0.1f;
        } else if (DepType == DepType.DepType_canyin) {
            rate = 0.1f;
        } else if (DepType == DepType.DepType_gongcheng) {
            rate = 0.2f;
        } else if (DepType == DepType.DepType_kefang) {
            rate = 0.5f;
        } else if (DepType == DepType.DepType_kangle) {
            rate = 0.3f;
        } else if (DepType == DepType.DepType_baoan) {
            rate = 0.08f;
        }
        float roomFactor = Game.GameDataManager.GetTotalRoomFactor();
        float factor = roomFactor * rate;
        return factor;
    }

    /// <summary>
    /// Sums staff Ability and truncates the total to int, so an empty department gives 0.
    /// </summary>
    public virtual int GetTotalAbility()
    {
        float ret = 0;
        foreach (var people in peopleList) {
            ret += people.Ability;
        }
        return (int)ret;
    }

    /// <summary>
    /// Workload, computed as needed ability over available ability; a value above 1 means the staff
    /// are overloaded, so need 50 against ability 40 gives 1.25. With zero total ability it returns
    /// 0 instead of dividing, and otherwise it never goes below 0.01.
    /// </summary>
    public virtual float GetTired()
    {
        int abilityFact = GetTotalAbility();
        if (abilityFact == 0) {
            return 0;
        }

        float abilityNeed = GetNeedAbility();
        float value = abilityNeed / abilityFact;
        value = Mathf.Max(value, 0.01f);
        return value;
    }
    /// <summary>
    /// Shows the workload as a whole percent, in red when it is 0 or above 100; 1.25 shows as a red
    /// 125%.
    /// </summary>
    public virtual string GetTiredStr()
    {
        float value = GetTired() * 100;
        int iValue = (int)value;
        string str = string.Format("{0}%", iValue);
        if (iValue == 0) {
            str = string.Format("<color=red>{0}%</color>", 0);
        } else if (100 < iValue) {
            str = string.Format("<color=red>{0}%</color>", iValue);
        } else {
            str = string.Format("{0}%", iValue);
        }
        return str;
    }

    /// <summary>
    /// Per-person daily step, run from DailySettlement before income is computed.
    /// </summary>
    protected virtual void UpdatePeopleInfo()
    {
        int count = peopleList.Count;
        for (int i = 0; i < count; ++i) {
            peopleList[i].DailySettlement();
        }
    }

    /// <summary>
    /// Closed departments skip everything, including the upgrade countdown, so an upgrade pauses
    /// while its department is closed.
    /// </summary>
    public override void DailySettlement()
    {
        if (IsOpen == false) {
            return;
        }

        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();

        // Maintenance uses the level and head count as they were before any upgrade that finishes
        // later in this same call.
        MonthPay += GetWeiHuCostByLvl(Level);

        UpdatePeopleInfo();

        //每天收入
        if (DepType == DepType.DepType_canyin || DepType == DepType.DepType_kangle) {
            //餐饮部和康乐部需要进行每天的统计
            int abilityFact = GetTotalAbility();

            List<CellDataInfo> roomList;
            // Every entry is cast to RoomInfo below, so the room list must hold only RoomInfo
            // items or the cast throws.
            Game.GameDataManager.GetRoomList(out roomList);
            float rateAdd = 0;
            int roomUseNum = 0;
            float incomeDay = 0;
            if (DepType == DepType.DepType_canyin || DepType == DepType.DepType_kangle) {
                if (DepType == DepType.DepType_canyin) {
                    // Base share of room revenue: 12% for catering and 20% for recreation. Each
                    // open room draws its own rate from NormalRand with a spread of 0.1.
                    rateAdd = 0.12f;
                } else {
                    rateAdd = 0.2f;
                }
                int count = roomList.Count;
                for (int i = 0; i < count; ++i) {
                    RoomInfo roomInfo = (RoomInfo)roomList[i];
                    if (roomInfo.IsOpen) {
                        int num = roomInfo.GetTodayRoomUseNum(timeInfo.day);
                        roomUseNum += num;
                        int roomPrice = roomInfo.Price;
                        float rate = GlobaleData.NormalRand(rateAdd, 0.1f);
                        // A negative draw is clamped to 0, so no room can reduce the day's income.
                        rate = Mathf.Max(rate, 0);

                        // Raw income for one room. For example, 10 uses at price 300 and rate 0.12
                        // give 360.
                        incomeDay += num * roomPrice * rate;
                    }
                }
            }

            // With no room use the day earns nothing, and the scaling below is skipped, which also
            // avoids dividing by zero room uses.
            if (0 < roomUseNum) {

                float factor = 1.0f;

                float defInc = GlobaleData.LinearFunc(1, 2, 0.3f, 0.4f, Level);
                // Level factor from LinearFunc, never allowed above 1.
                defInc = Mathf.Min(factor, defInc);
                // Staff ability per room use, so ability 30 against 60 uses gives 0.5. LinearFunc
                // maps it, and the result is clamped to between 0.02 and 1.5.
                float rateFactor = (float)abilityFact / roomUseNum;
                float minRateValue = 0.02f;
                float maxRateValue = 1.5f;
                float normalRateValue = GlobaleData.LinearFunc(1, 10, minRateValue, 1.0f, rateFactor);
                normalRateValue = Mathf.Max(minRateValue, normalRateValue);
                normalRateValue = Mathf.Min(normalRateValue, maxRateValue);
                // The final income is truncated to int, both for the month tally and for the money
                // added.
                incomeDay = incomeDay * defInc * normalRateValue;
                MonthIncome += (int)incomeDay;
                Game.GameDataManager.AddMoney((int)incomeDay);
            }
        }

        // The countdown runs after income, so the day an upgrade completes still earns at the old
        // level.
        if (0 < UpgradeTime) {
            UpgradeTime -= 1;
            if (UpgradeTime == 0) {
                Upgrade();
            }
        }
    }

    /// <summary>
    /// Walks the staff from the end so RemoveAt does not skip anyone. Each person at or over the
    /// GlobaleData retirement age retires with a probability from LinearFunc of the years past that
    /// age, and retirees move from this department into tuixiuList.
    /// </summary>
    public void TuiXiuEvent(List<PeopleInfo> tuixiuList)
    {
        int tuixiuAge = GlobaleData.GetTuiXiuAge();
        for (int i = peopleList.Count - 1; 0 <= i; i--) {
            PeopleInfo peopleInfo = peopleList[i];
            int age = peopleInfo.Age;
            if (tuixiuAge <= age) {
                //推算从岗位退休
                int subAge = age - tuixiuAge;
                float rate = GlobaleData.LinearFunc(0, 10, 0.1f, 1, subAge);
                // Random.Range on floats includes both ends, so a rate of 1 or more always retires
                // the person.
                if (Random.Range(0.0f, 1.0f) <= rate) {
                    tuixiuList.Add(peopleInfo);
                    peopleList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// No one leaves in the first four months of year 1. Otherwise each person's chance is a month
    /// factor times a workload factor, and PeopleInfo.LeaveJobEvent makes the actual decision.
    /// </summary>
    public void LeaveJobEvent(List<PeopleInfo> leaveList)
    {
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        if (timeInfo.year == 1 && timeInfo.month <= 4) {
            return;
        }
        float monthFactor = 1.0f;
        if (timeInfo.month == 1 || timeInfo.month == 2) { //1月2月大跳槽
            monthFactor = 1.5f;
        } else if (timeInfo.month == 3 || timeInfo.month == 4) {
            monthFactor = 1.4f;
        } else if (timeInfo.month == 9 || timeInfo.month == 10) {
            monthFactor = 1.2f;
        } else if (timeInfo.month == 11) {//11月离职
            monthFactor = 0.3f;
        } else if (timeInfo.month == 12) {
            monthFactor = 0.1f;
        }

        float tiredFactor = GetTired();
        // Workload factor from LinearFunc on GetTired, clamped to between 0.1 and 1.4.
        float tiredRateAdd = GlobaleData.LinearFunc(0.5f, 1, 0.5f, 0.9f, tiredFactor);
        tiredRateAdd = Mathf.Min(tiredRateAdd, 1.4f);
        tiredRateAdd = Mathf.Max(0.1f, tiredRateAdd);

        int curLeaveCount = 0;
        // Caps departures per call at one plus 30% of the head count, truncated: 10 staff allow 4
        // and 2 staff allow 1. The head count is taken before any removal.
        int maxLeaveCount = 1 + (int)(peopleList.Count * 0.3f);

        // Iterates from the end so RemoveAt keeps the remaining indices valid. The cap check after
        // each person can stop the loop early.
        for (int i = peopleList.Count - 1; 0 <= i; i--) {
            PeopleInfo peopleInfo = peopleList[i];
            float rate = monthFactor * tiredRateAdd;
            // Staff of retirement age or over get a zero rate here.
            if (GlobaleData.GetTuiXiuAge() <= peopleInfo.Age) {
                rate = 0;
            }
            bool leav = peopleInfo.LeaveJobEvent(rate);
            if (leav) {
                leaveList.Add(peopleInfo);
                peopleList.RemoveAt(i);
                curLeaveCount++;
            }

            if (maxLeaveCount <= curLeaveCount) {
                break;
            }
        }
    }

    /// <summary>
    /// Adds staff whose birth month equals the current month without removing them. The backward
    /// loop fills the list in reverse staff order.
    /// </summary>
    public void BirthdaybEvent(List<PeopleInfo> birthdayList)
    {
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        int month = timeInfo.month;
        for (int i = peopleList.Count - 1; 0 <= i; i--) {
            PeopleInfo people = peopleList[i];
            int birthMonth = people.BirthMonth();
            if (birthMonth == month) {
                birthdayList.Add(people);
            }
        }
    }

    /// <summary>
    /// Only a department with one or two staff loses them here. All of them are removed and their
    /// names returned, joined through LgManager text 135 when there are two. Any other head count,
    /// including zero, returns an empty string and changes nothing.
    /// </summary>
    public string EscapeEvent()
    {
        string name = string.Empty;
        int count = peopleList.Count;
        if (1 <= count && count <= 2) {

            if (count == 1) {
                PeopleInfo p = peopleList[0];
                name = p.GetName();
                peopleList.RemoveAt(0);
            } else {
                PeopleInfo p1 = peopleList[0];
                PeopleInfo p2 = peopleList[1];
                name = string.Format(LgManager.GetLgById(135), p1.GetName(), p2.GetName());
                peopleList.RemoveAt(0);
                // Removing index 0 twice takes both entries, because the second entry shifts into
                // position 0.
                peopleList.RemoveAt(0);
            }
        }
        return name;
    }

    public override string GetName()
    {
        return LgManager.GetDepartmentName(DepType);
    }

    /// <summary>
    /// Integer sum of each person's GetWages, which GetTotalSalaryStr formats as money.
    /// </summary>
    public int GetTotalSalary()
    {
        int ret = 0;
        foreach (var people in peopleList) {
            ret += people.GetWages();
        }
        return ret;
    }

    public virtual string GetTotalSalaryStr()
    {
        float val = GetTotalSalary();
        return LgManager.GetMoneyStr((long)val);
    }
    /// <summary>
    /// Writes a dep element whose attributes match what Open reads. Each person's Save output is
    /// nested inside peoplelist on its own line.
    /// </summary>
    public string Save()
    {
        string headInfo = "\n<peoplelist>";

        string body = string.Empty;
        StringBuilder builder = new StringBuilder();
        int count = peopleList.Count;
        for (int i = 0; i < count; ++i) {
            string item = peopleList[i].Save();
            builder.Append("\n");
            builder.Append(item);
        }
        body = builder.ToString();

        string tail = "</peoplelist>";

        string final = string.Format("{0}\n{1}\n{2}", headInfo, body, tail);
        string ret = string.Format("<dep type=\"{0}\" isopen=\"{1}\" pay=\"{2}\" income=\"{3}\" level=\"{4}\" upgradetime=\"{5}\">{6}\n</dep>",
                                   (int)DepType, IsOpen ? 1 : 0, MonthPay, MonthIncome, Level, UpgradeTime, final);
        return ret;
    }
    /// <summary>
    /// Restores the fields written by Save and rebuilds the staff from the peoplelist children,
    /// replacing any current staff. Each attribute goes through int.Parse, so a missing or
    /// non-numeric attribute throws.
    /// </summary>
    public void Open(XmlElement depElm)
    {
        IsOpen = int.Parse(depElm.GetAttribute("isopen")) == 1;
        MonthPay = int.Parse(depElm.GetAttribute("pay"));
        MonthIncome = int.Parse(depElm.GetAttribute("income"));
        Level = int.Parse(depElm.GetAttribute("level"));
        UpgradeTime = int.Parse(depElm.GetAttribute("upgradetime"));
        peopleList.Clear();
        // Throws if the element has no peoplelist child, because SelectSingleNode then returns
        // null.
        XmlNodeList peopleListElm = depElm.SelectSingleNode("peoplelist").ChildNodes;
        foreach (XmlElement peopleElm in peopleListElm) {
            PeopleInfo info = new PeopleInfo();
            info.Open(peopleElm);
            peopleList.Add(info);
        }
    }

    /// <summary>
    /// Hotel level needed to unlock: 3 for catering, 2 for security and 4 for every other type.
    /// </summary>
    public int GetUnLockLvl()
    {
        if (DepType == DepType.DepType_canyin) {
            return 3;
        }
        if (DepType == DepType.DepType_baoan) {
            return 2;
        }
        return 4;
    }
    /// <summary>
    /// Unlock price by type. One of the branches always replaces the starting 10000.
    /// </summary>
    public int GetUnLockCost()
    {
        int ret = 10000;
        if (DepType == DepType.DepType_canyin) {
            ret = 5000000;
        } else if (DepType == DepType.DepType_baoan) {
            ret = 3000000;
        } else {
            ret = 9000000;
        }
        return ret;
    }

    /// <summary>
    /// Monthly base wage per type, 3500 for types not listed. UpgradeCost uses it, and subclasses
    /// may override it.
    /// </summary>
    public virtual int BaseWages()
    {
        int ret = 3000;
        if (DepType == DepType.DepType_bangongshi) {
            ret = 3200;
        } else if (DepType == DepType.DepType_caiwu) {
            ret = 3400;
        } else if (DepType == DepType.DepType_canyin) {
            ret = 3100;
        } else if (DepType == DepType.DepType_gongcheng) {
            ret = 3100;
        } else if (DepType == DepType.DepType_kefang) {
            ret = 3200;
        } else if (DepType == DepType.DepType_baoan) {
            ret = 3300;
        } else {
            ret = 3500;
        }
        return ret;
    }

    public virtual int GetUpgradeWages()
    {
        return 200;
    }
    /// <summary>
    /// Daily maintenance: a per-type min/max pair is fed into LinearFunc with the level, multiplied
    /// by head count, raised by 30% from level 10 up and truncated to int. An empty department
    /// costs 0.
    /// </summary>
    public int GetWeiHuCostByLvl(int lvl)
    {
        int min = 20;
        int max = 30;
        if (DepType == DepType.DepType_bangongshi) {
            min = 15;
            max = 25;
        } else if (DepType == DepType.DepType_caiwu) {
            min = 14;
            max = 26;
        } else if (DepType == DepType.DepType_canyin) {
            min = 20;
            max = 30;
        } else if (DepType == DepType.DepType_gongcheng) {
            min = 20;
            max = 35;
        } else if (DepType == DepType.DepType_kefang) {
            min = 20;
            max = 34;
        } else if (DepType == DepType.DepType_baoan) {
            min = 18;
            max = 33;
        } else {
            min = 25;
            max = 40;
        }
        int factPeopleCount = PeopleCount();
        float value = GlobaleData.LinearFunc(1, 2, min, max, lvl) * factPeopleCount;
        if (10 <= lvl) {
            value = value * 1.3f;
        }
        return (int)value;
    }
}
