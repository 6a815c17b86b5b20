/*
 * Holds the state of a running hotel game and moves it forward. Game.Update calls DailySettlement
 * for each elapsed day; it advances the date, runs MonthEnd on a month's first day, settles rooms
 * and departments, reports achievements and adds chart points. MonthEnd charges wages, costs and
 * tax, pauses and shows MonthSettleUI, resets monthly figures, runs staff events, offers
 * bankruptcy when the money is negative, and renews the pool. NewGame and Open replace the hotel,
 * time, departments and rooms, and Save writes the XML that Open reads.
 */
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's data: the hotel, the date, the seven departments in DepType order, the rooms, the
/// reports, the two charts, the achievements and the recruitment pool. DailySettlement moves the
/// game on a day and runs the month end on each first day.
/// </summary>
public class GameDataManager
{
    /// <summary>
    /// The money a new hotel starts with.
    /// </summary>
    public const long StartMoney = 500000;
    /// <summary>
    /// Share of a month's profit taken as tax.
    /// </summary>
    public const float TaxRate = 0.1f;

    /// <summary>
    /// NewGame and Open replace this object rather than edit it.
    /// </summary>
    private HotelInfo hotelInfo = new HotelInfo();
    private TimeInfo timeInfo = new TimeInfo();
    /// <summary>
    /// GetDepInfo indexes this list by (int)DepType. NewGame builds it in that order, and Open
    /// keeps the order Save wrote.
    /// </summary>
    private List<DepInfo> depList = new List<DepInfo>();
    private List<RoomInfo> roomList = new List<RoomInfo>();
    /// <summary>
    /// Reports newest first, at index 0.
    /// </summary>
    private List<string> reportList = new List<string>();
    /// <summary>
    /// Each chart is a fixed array of points with a count of the points used; the count goes back
    /// to 0 at each new game, load and month start.
    /// </summary>
    private LineChatinfo moneyChat = new LineChatinfo();
    private LineChatinfo guestChat = new LineChatinfo();
    /// <summary>
    /// The last job number handed out; it starts again at 0 in NewGame, so the first number after
    /// that is 1.
    /// </summary>
    private int jobNumber = 0;

    public ChengJiuManager ChengJiuM { get; private set; }
    public ZhaoPinManager ZhaoPinManager { get; private set; }

    public GameDataManager()
    {
        // ChengJiuM lasts across NewGame, and only Open replaces it.
        ChengJiuM = new ChengJiuManager();
        ZhaoPinManager = new ZhaoPinManager();
        // The chart titles are set once, here.
        moneyChat.title = LgManager.GetLgById(321);
        guestChat.title = LgManager.GetLgById(322);
    }

    /// <summary>
    /// A new hotel of that name; the achievements and their counters carry over.
    /// </summary>
    public void NewGame(string name)
    {
        hotelInfo = new HotelInfo();
        hotelInfo.level = 1;
        hotelInfo.name = name;
        hotelInfo.money = StartMoney;
        hotelInfo.shengwang = 0;
        timeInfo = new TimeInfo();
        jobNumber = 0;
        depList.Clear();
        // Seven departments are made in DepType order; canyin, kangle and baoan start closed and
        // the other four start open.
        for (int i = 0; i < 7; ++i)
        {
            DepInfo dep = new DepInfo((DepType)i);
            dep.Init();
            dep.IsOpen = dep.DepType != DepType.DepType_canyin && dep.DepType != DepType.DepType_baoan && dep.DepType != DepType.DepType_kangle;
            depList.Add(dep);
        }
        roomList.Clear();
        // Four room types are made, and only the standard type starts open.
        for (int i = 0; i < 4; ++i)
        {
            RoomInfo room = new RoomInfo((RoomType)i);
            room.IsOpen = room.RoomType == RoomType.RoomType_biaozhun;
            roomList.Add(room);
        }
        // The pool is renewed and both charts are emptied for the new hotel.
        ZhaoPinManager.NewPool();
        moneyChat.count = 0;
        guestChat.count = 0;
    }

    public int HotelLvl { get { return hotelInfo.level; } }
    public long HotelMoney { get { return hotelInfo.money; } }
    public int HotelShengWang { get { return hotelInfo.shengwang; } }
    public string HotleName { get { return hotelInfo.name; } }
    public float KeliuAddRate { get { return hotelInfo.keliuAddRate; } }

    public string GetHotleName2()
    {
        return string.Format("{0}{1}", hotelInfo.name, LgManager.GetLgById(20));
    }

    public string GetHotelMoneyStr()
    {
        return LgManager.GetMoneyStr(hotelInfo.money);
    }

    public string GetHotelLvlStr()
    {
        return LgManager.GetHotelLvlStr(hotelInfo.level);
    }

    public void EditHotleName(string name)
    {
        hotelInfo.name = name;
    }

    public void AddMoney(int money)
    {
        hotelInfo.money += money;
    }

    /// <summary>
    /// False, and nothing taken, when the money is short.
    /// </summary>
    public bool DeductMoney(int money)
    {
        // For example, with money 300 and a cost of 500 the result is false and the money stays
        // 300.
        if (hotelInfo.money < money)
        {
            return false;
        }
        hotelInfo.money -= money;
        return true;
    }

    /// <summary>
    /// Taken even into debt.
    /// </summary>
    public void DeductMoney2(int money)
    {
        // Money can go below zero here, and MonthEnd checks for that after paying.
        hotelInfo.money -= money;
    }

    /// <summary>
    /// Reputation never falls below 0; reaching GetSWLvlLimit of the level raises the hotel a star.
    /// </summary>
    public void AddShengWang(int value)
    {
        // For example, reputation 10 plus a value of -30 gives 0, not -20.
        hotelInfo.shengwang = Mathf.Max(0, hotelInfo.shengwang + value);
        // A large gain can raise several levels in one call, and each level gets its own report
        // and log line.
        while (GlobaleData.GetSWLvlLimit(hotelInfo.level) <= hotelInfo.shengwang)
        {
            hotelInfo.level++;
            string msg = string.Format(LgManager.GetLgById(305), GetHotelLvlStr());
            AddReport(msg);
            Game.Instance.LogTextUI.Show(msg, LogType.LogType_good);
        }
    }

    /// <summary>
    /// Kept with its date, newest first.
    /// </summary>
    public void AddReport(string text)
    {
        // The date is the current one. During MonthEnd it is already the new month's first day,
        // because NextDay runs first.
        string date = string.Format(LgManager.GetLgById(320), timeInfo.year, timeInfo.month, timeInfo.day);
        reportList.Insert(0, string.Format("{0} {1}", date, text));
    }

    public List<string> GetReportList()
    {
        // This is the list itself, not a copy.
        return reportList;
    }

    public DepInfo GetDepInfo(DepType type)
    {
        return depList[(int)type];
    }

    public void GetDepartmentList(out List<CellDataInfo> list)
    {
        // The list is copied, but callers share the DepInfo objects.
        list = new List<CellDataInfo>(depList);
    }

    public void GetRoomList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>(roomList);
    }

    public void GetLineChatList(out List<CellDataInfo> list)
    {
        // The same two chart objects are returned each time.
        list = new List<CellDataInfo> { moneyChat, guestChat };
    }

    public TimeInfo GetTimeInfo()
    {
        return timeInfo;
    }

    public int NextJobNumber()
    {
        return ++jobNumber;
    }

    /// <summary>
    /// The open rooms' RoomCount times Level, summed.
    /// </summary>
    public int GetTotalRoomFactor()
    {
        // For example, an open room type with RoomCount 10 and Level 2 adds 20, and closed types
        // add nothing.
        int ret = 0;
        foreach (RoomInfo room in roomList)
        {
            if (room.IsOpen)
            {
                ret += room.RoomCount * room.Level;
            }
        }
        return ret;
    }

    public int GetTotalPeoPleCount()
    {
        int ret = 0;
        foreach (DepInfo dep in depList)
        {
            // Every department counts, open or closed.
            ret += dep.PeopleCount();
        }
        return ret;
    }

    /// <summary>
    /// One game day: the date moves on (the month end runs first on a first day), rooms and
    /// departments settle, achievements are checked and the charts get today's point.
    /// </summary>
    public void DailySettlement()
    {
        // The date moves first, so MonthEnd's reports carry the new month's date and today's chart
        // point is the first of the emptied charts.
        timeInfo.NextDay();
        if (timeInfo.day == 1)
        {
            MonthEnd();
        }
        int guests = 0;
        foreach (RoomInfo room in roomList)
        {
            // Every room settles, but only open rooms add their guests for the day.
            room.DailySettlement();
            if (room.IsOpen)
            {
                guests += room.GetTodayRoomUseNum(timeInfo.day);
            }
        }
        foreach (DepInfo dep in depList)
        {
            dep.DailySettlement();
        }
        // Each achievement finished today is reported and logged once.
        foreach (ChengJiuInfo info in ChengJiuM.CheckUpdate(timeInfo.day))
        {
            string msg = string.Format(LgManager.GetLgById(304), info.GetName());
            AddReport(msg);
            Game.Instance.LogTextUI.Show(msg, LogType.LogType_good);
        }
        // Money is charted in units of 10000; for example, 500000 is plotted as 50.
        AddChatPoint(moneyChat, hotelInfo.money / 10000f);
        AddChatPoint(guestChat, guests);
    }

    private void AddChatPoint(LineChatinfo chat, float value)
    {
        // Once the array is full, further points are dropped until the count is reset.
        if (chat.count < chat.vec.Length)
        {
            chat.vec[chat.count] = new Vector2(timeInfo.day, value);
            chat.count++;
        }
    }

    /// <summary>
    /// The tax on a month's profit; none without profit.
    /// </summary>
    public static long GetShuiShou(long income, long pay, long wages)
    {
        // For example, income 100000, pay 30000 and wages 20000 give a profit of 50000 and a tax
        // of 5000; a loss or zero profit gives 0.
        long profit = income - pay - wages;
        return profit <= 0 ? 0 : (long)(profit * TaxRate);
    }

    /// <summary>
    /// Pays the month that ended and shows it, then begins the new month with its staff events.
    /// </summary>
    private void MonthEnd()
    {
        // The totals cover every department and room for the month that just ended.
        long wages = 0;
        long pay = 0;
        long income = 0;
        foreach (DepInfo dep in depList)
        {
            wages += dep.GetMonthTotalWages();
            pay += dep.MonthPay;
            income += dep.MonthIncome;
        }
        foreach (RoomInfo room in roomList)
        {
            pay += room.MonthPay;
            income += room.MonthIncome;
        }
        long shuiShou = GetShuiShou(income, pay, wages);
        // The total is cast to int for DeductMoney2, which takes it even when the money goes
        // negative.
        DeductMoney2((int)(wages + pay + shuiShou));

        // Pausing ends Game.Update's day loop after this day, and the settlement panel is shown
        // with the tax set just before.
        Game.TurnBased.IsPause = true;
        Game.Instance.MonthSettleUI.shuiShou = shuiShou;
        Game.Instance.MonthSettleUI.Show();

        // MonthSettleUI.Show has already run when the rooms', departments' and people's monthly
        // figures are reset below.
        foreach (RoomInfo room in roomList)
        {
            room.MonthBeinInit();
        }
        foreach (DepInfo dep in depList)
        {
            dep.MonthBeinInit();
            List<CellDataInfo> people;
            dep.GetPeopleList(out people);
            foreach (CellDataInfo p in people)
            {
                ((PeopleInfo)p).MonthBeinInit();
            }

            // One list is reused for the retirement, leaving and birthday events, and it is
            // cleared between them.
            List<PeopleInfo> list = new List<PeopleInfo>();
            dep.TuiXiuEvent(list);
            ReportPeople(list, 300);
            list.Clear();
            dep.LeaveJobEvent(list);
            ReportPeople(list, 301);
            list.Clear();
            dep.BirthdaybEvent(list);
            foreach (PeopleInfo p in list)
            {
                // The age is raised here, so the report shows the new age.
                p.Age++;
                AddReport(string.Format(LgManager.GetLgById(302), p.GetName(), p.Age));
            }
        }
        // This check comes after paying. Each department's EscapeEvent may name someone, and an
        // empty name means no one left; then bankruptcy is offered.
        if (hotelInfo.money < 0)
        {
            foreach (DepInfo dep in depList)
            {
                string name = dep.EscapeEvent();
                if (name != string.Empty)
                {
                    AddReport(string.Format(LgManager.GetLgById(303), name));
                }
            }
            Game.Instance.PopBox.ShowPoChan();
        }
        // The pool is renewed every month, FuncUI's count is refreshed, and both charts start
        // empty.
        ZhaoPinManager.NewPool();
        Game.Instance.FuncUI.UpdateZhaoPinNum();
        moneyChat.count = 0;
        guestChat.count = 0;
    }

    private void ReportPeople(List<PeopleInfo> list, int lgId)
    {
        foreach (PeopleInfo p in list)
        {
            AddReport(string.Format(LgManager.GetLgById(lgId), p.GetName()));
        }
    }

    /// <summary>
    /// The whole game as XML; the hotel element also holds the save slot's summary.
    /// </summary>
    public string Save()
    {
        StringBuilder builder = new StringBuilder();
        // The root game element carries jobnumber, and every other part is written inside it.
        builder.AppendFormat("<game jobnumber=\"{0}\">\n", jobNumber);
        // The player's name is escaped for the attribute. day is totalDay, and time and timelong
        // are the slot summary SaveFileUI reads.
        builder.AppendFormat("<hotel name=\"{0}\" level=\"{1}\" money=\"{2}\" shengwang=\"{3}\" day=\"{4}\" time=\"{5}\" timelong=\"{6}\" />\n",
                             SecurityElement.Escape(hotelInfo.name), hotelInfo.level, hotelInfo.money, hotelInfo.shengwang, timeInfo.totalDay,
                             System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.DateTime.Now.Ticks);
        // The full date is kept apart from the summary, and Open restores the clock from it.
        builder.AppendFormat("<time year=\"{0}\" month=\"{1}\" day=\"{2}\" totalday=\"{3}\" weekday=\"{4}\" />\n",
                             timeInfo.year, timeInfo.month, timeInfo.day, timeInfo.totalDay, timeInfo.weekDay);
        builder.Append("<deps>");
        foreach (DepInfo dep in depList)
        {
            builder.Append(dep.Save());
        }
        builder.Append("\n</deps>\n<rooms>");
        foreach (RoomInfo room in roomList)
        {
            builder.Append("\n").Append(room.Save());
        }
        // The achievements' own element is nested in the game element, and Open finds it by the
        // name chengjiu_m.
        builder.Append("\n</rooms>\n").Append(ChengJiuM.Save()).Append("\n</game>");
        return builder.ToString();
    }

    /// <summary>
    /// Reads back what Save wrote.
    /// </summary>
    public void Open(XmlElement gameElm)
    {
        jobNumber = int.Parse(gameElm.GetAttribute("jobnumber"));
        XmlElement hotelElm = (XmlElement)gameElm.SelectSingleNode("hotel");
        // keliuAddRate is not written by Save, so after loading it keeps HotelInfo's default.
        hotelInfo = new HotelInfo();
        hotelInfo.name = hotelElm.GetAttribute("name");
        hotelInfo.level = int.Parse(hotelElm.GetAttribute("level"));
        hotelInfo.money = long.Parse(hotelElm.GetAttribute("money"));
        hotelInfo.shengwang = int.Parse(hotelElm.GetAttribute("shengwang"));
        XmlElement timeElm = (XmlElement)gameElm.SelectSingleNode("time");
        timeInfo = new TimeInfo();
        timeInfo.year = int.Parse(timeElm.GetAttribute("year"));
        timeInfo.month = int.Parse(timeElm.GetAttribute("month"));
        timeInfo.day = int.Parse(timeElm.GetAttribute("day"));
        timeInfo.totalDay = int.Parse(timeElm.GetAttribute("totalday"));
        timeInfo.weekDay = int.Parse(timeElm.GetAttribute("weekday"));
        depList.Clear();
        foreach (XmlElement depElm in gameElm.SelectSingleNode("deps").ChildNodes)
        {
            // Departments are added in file order, so GetDepInfo's index works because Save wrote
            // them in list order.
            DepInfo dep = new DepInfo((DepType)int.Parse(depElm.GetAttribute("type")));
            dep.Open(depElm);
            depList.Add(dep);
        }
        roomList.Clear();
        foreach (XmlElement roomElm in gameElm.SelectSingleNode("rooms").ChildNodes)
        {
            RoomInfo room = new RoomInfo((RoomType)int.Parse(roomElm.GetAttribute("type")));
            room.Open(roomElm);
            roomList.Add(room);
        }
        // A fresh manager comes first, so achievements missing from the file start unfinished
        // while the counters come from the file.
        ChengJiuM = new ChengJiuManager();
        ChengJiuM.Open((XmlElement)gameElm.SelectSingleNode("chengjiu_m"));
        // The pool and the charts are not saved, so loading renews the pool and empties both
        // charts.
        ZhaoPinManager.NewPool();
        moneyChat.count = 0;
        guestChat.count = 0;
    }
}
