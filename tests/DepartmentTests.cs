/*
 * Tests the department screen and its staff rules through the Play harness. Begin starts a game,
 * and Do sends text commands: call a panel method with an argument, or click or toggle a node by
 * path. Text and Shown read what the panels show, while Hire and Data change or read the game data
 * directly. After such direct changes the tests call FuncUI ClickFunc 2 again before reading the
 * list. Rows are indexed by position: row 0 holds the recruit button, 1 is 财务部, 2 餐饮部, 4 客房部 and 6
 * 保安部.
 */
using System.Collections.Generic;
using Xunit;

public class DepartmentTests
{
    private const string Row = "DepartmentUI/Scroll View/Content/";

    /// <summary>
    /// Starts a game and opens the department screen with FuncUI ClickFunc 2, the same call later
    /// steps reuse to redraw the list.
    /// </summary>
    private static Play Open()
    {
        Play play = new Play().Begin();
        play.Do("call FuncUI ClickFunc 2");
        return play;
    }

    [Fact]
    public void ListShowsEachDepartmentAndItsLock()
    {
        Play play = Open();
        Play.Hire(DepType.DepType_kefang, wages: 3200);
        Play.Hire(DepType.DepType_kefang, wages: 3200);
        play.Do("call FuncUI ClickFunc 2");
        Assert.StartsWith("部门：客房部 | 等级：1 | 员工：2 | 工作量：", play.Text(Row + "4/text1"));
        // The wage total is two hires at 3200, 6400, printed with a thousands separator.
        Assert.EndsWith("工资：6,400元", play.Text(Row + "4/text1"));
        Assert.Equal("员工总数：2", play.Text("DepartmentUI/num"));
        // A locked department shows only its reason until reputation allows it, then only an
        // unlock button; 客房部 shows neither.
        Assert.Equal("旅馆达到2星才能解锁保安部", play.Text(Row + "6/noopen/unlock"));
        Assert.Null(play.Text(Row + "6/noopen/btn/Text"));
        Assert.Null(play.Text(Row + "4/noopen/unlock"));
        Play.Data.AddShengWang(2);
        play.Do("call FuncUI ClickFunc 2");
        Assert.Equal("解锁保安部", play.Text(Row + "6/noopen/btn/Text"));
        Assert.Null(play.Text(Row + "6/noopen/unlock"));
    }

    [Fact]
    public void HelpShowsTheDescription()
    {
        Play play = Open();
        play.Do("click Game/" + Row + "4/help");
        Assert.Equal("客房部", play.Text("TipsUI/title"));
        Assert.EndsWith(LgManager.GetLgById(85), play.Text("TipsUI/des"));
    }

    [Fact]
    public void RecruitHiresIntoOpenDepartmentsOnly()
    {
        Play play = Open();
        play.Do("click Game/" + Row + "0/Panel/btn2");
        Assert.True(Play.Shown("ZhaoPingUI"));
        List<CellDataInfo> pool;
        Play.Data.ZhaoPinManager.GetZhaoPinList(out pool);
        // The pool must hold candidates for both open and closed departments, or FindIndex gives
        // -1 and pool[-1] throws.
        int open = pool.FindIndex(c => Play.Data.GetDepInfo(((PeopleInfo)c).DepType).IsOpen);
        int closed = pool.FindIndex(c => !Play.Data.GetDepInfo(((PeopleInfo)c).DepType).IsOpen);
        PeopleInfo hired = (PeopleInfo)pool[open];
        PeopleInfo refused = (PeopleInfo)pool[closed];

        play.Do("click Game/ZhaoPingUI/Scroll View/Content/" + closed + "/btn");
        Assert.Equal(LgManager.GetDepartmentName(refused.DepType) + "尚未开放，不能招聘  {red}", play.Text("LogTextUI/des"));
        // A refused hire leaves the waiting count at the full pool size.
        Assert.Equal("待招聘：" + pool.Count + "人", play.Text("FuncUI/zhaoPinNumText"));

        play.Do("click Game/ZhaoPingUI/Scroll View/Content/" + open + "/btn");
        Assert.Equal(1, Play.Data.GetDepInfo(hired.DepType).PeopleCount());
        // The first person hired gets job number 1 and is counted once in the achievements.
        Assert.Equal(1, hired.JobNumber);
        Assert.Equal("待招聘：" + (pool.Count - 1) + "人", play.Text("FuncUI/zhaoPinNumText"));
        Assert.Equal("员工总数：1", play.Text("DepartmentUI/num"));
        Assert.Equal(1, Play.Data.ChengJiuM.GetXiaoZhaoPeopleCount());
    }

    [Fact]
    public void UpgradeChargesAndCountsDownToTraining()
    {
        Play play = Open();
        PeopleInfo p = Play.Hire(DepType.DepType_kefang, ability: 10, wages: 3000);
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "4/Panel/btn1");
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        int cost = 0, time = 0;
        dep.UpgradeCost(ref cost, ref time);
        // Pinned numbers for level 1 with one hire of ability 10 and wages 3000: 9740 money and 38
        // days, matching the popup text.
        Assert.Equal(9740, cost);
        Assert.Equal("客房部升级需要38天，花费9,740元", play.Text("PopBox/plane/des"));
        // In the upgrade popup, button 1 pays and button 0 watches an ad (see the next test).
        play.Do("call PopBox BtnClickEvent 1");
        Assert.Equal(GameDataManager.StartMoney - 9740, Play.Data.HotelMoney);
        Assert.Equal(38, dep.UpgradeTime);
        Assert.Equal("升级中，剩余38天  [disabled]", play.Text(Row + "4/Panel/btn1/Text"));
        Assert.Contains("客房部开始升级，需要38天", Play.Data.GetReportList()[0]);

        play.Do("call FuncUI RunClick");
        play.Days(30);
        // 38 days minus 30 run days leaves 8; the clock is restarted with RunClick before each run
        // of days.
        Assert.Equal(8, dep.UpgradeTime);
        play.Do("call FuncUI RunClick");
        play.Days(8);
        Assert.Equal(2, dep.Level);
        // When the upgrade finishes, staff are trained: ability goes from 10 to 12 and wages from
        // 3000 to 3200.
        Assert.Equal(12, p.Ability);
        Assert.Equal(3200, p.Wages);
    }

    [Fact]
    public void UpgradeByAdHalvesTheTimeAndShortMoneyChargesNothing()
    {
        Play play = Open();
        Play.Hire(DepType.DepType_kefang);
        Play.Hire(DepType.DepType_caiwu);
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "4/Panel/btn1", "call PopBox BtnClickEvent 0");
        // Watching the ad halves the 38 days to 19, closes the popup and counts one ad.
        Assert.Equal(19, Play.Data.GetDepInfo(DepType.DepType_kefang).UpgradeTime);
        Assert.False(Play.Shown("PopBox"));
        Assert.Equal(1, Play.Data.ChengJiuM.GetPlayAdsCount());

        // Spends all the money so the paid upgrade fails: money stays 0, no countdown starts and
        // the popup stays open.
        Play.Data.DeductMoney2((int)Play.Data.HotelMoney);
        play.Do("click Game/" + Row + "1/Panel/btn1", "call PopBox BtnClickEvent 1");
        Assert.Equal("资金不足  {red}", play.Text("LogTextUI/des"));
        Assert.Equal(0, Play.Data.HotelMoney);
        Assert.Equal(0, Play.Data.GetDepInfo(DepType.DepType_caiwu).UpgradeTime);
        Assert.True(Play.Shown("PopBox"));
    }

    [Fact]
    public void FireListSortsFiltersAndFires()
    {
        Play play = Open();
        PeopleInfo weak = Play.Hire(DepType.DepType_kefang, ability: 5, sex: true, wages: 3000);
        PeopleInfo strong = Play.Hire(DepType.DepType_kefang, ability: 15, wages: 4000);
        PeopleInfo mid = Play.Hire(DepType.DepType_kefang, ability: 10, wages: 3500);
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "4/Panel/btn3");
        // The list starts in ascending order of ability; Hire names each person 员工 plus their
        // ability, so the names show the order.
        Assert.Equal(new[] { "员工5", "员工10", "员工15" }, Names(play, 3));
        play.Do("call DepartmentUI NengliSortClick 0");
        Assert.Equal(new[] { "员工15", "员工10", "员工5" }, Names(play, 3));
        // Turning off the girl toggle and applying it hides weak, the one hire with sex true,
        // leaving 2 of 3.
        play.Do("toggle Game/DepartmentUI/fireUI/paixu/Panel/girl off", "call DepartmentUI SexClick 0");
        Assert.Equal(new[] { "员工15", "员工10" }, Names(play, 2));
        Assert.Equal("显示：2/3", play.Text("DepartmentUI/fireUI/num"));

        play.Do("click Game/DepartmentUI/fireUI/fireList/Content/0/fireBtn");
        // With under a year of service, severance equals one month's wages, 4000.
        Assert.Equal("解雇员工15需要支付遣散费4,000元", play.Text("PopBox/plane/des"));
        // In the fire popup, button 0 pays severance and button 1 fires for free at a cost of 1
        // reputation.
        play.Do("call PopBox BtnClickEvent 0");
        Assert.Equal(GameDataManager.StartMoney - 4000, Play.Data.HotelMoney);
        Assert.Equal("员工15已被解雇  {red}", play.Text("LogTextUI/des"));
        Assert.Equal("显示：1/2", play.Text("DepartmentUI/fireUI/num"));

        Play.Data.DeductMoney2((int)Play.Data.HotelMoney);
        // Without money the paid firing fails: the popup stays and both remaining staff are kept.
        play.Do("click Game/DepartmentUI/fireUI/fireList/Content/0/fireBtn", "call PopBox BtnClickEvent 0");
        Assert.Equal("资金不足  {red}", play.Text("LogTextUI/des"));
        Assert.True(Play.Shown("PopBox"));
        Assert.Equal(2, Play.Data.GetDepInfo(DepType.DepType_kefang).PeopleCount());

        Play.Data.AddShengWang(1);
        // Reputation goes from 1 to 0; firing mid, the first one shown, leaves only the hidden
        // weak.
        play.Do("call PopBox BtnClickEvent 1");
        Assert.Equal(0, Play.Data.HotelShengWang);
        Assert.Contains("无偿解雇员工10，声望-1", Play.Data.GetReportList()[0]);
        Assert.Equal(new[] { weak }, Staff(DepType.DepType_kefang));
    }

    [Fact]
    public void StaffListShowsTheDepartmentsPeople()
    {
        Play play = Open();
        Play.Hire(DepType.DepType_caiwu, ability: 7);
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "1/Panel/btn4");
        Assert.Equal("财务部的员工", play.Text("PeopleListUI/title"));
        Assert.StartsWith("姓名：员工7 | 部门：财务部 | 能力：7", play.Text("PeopleListUI/Scroll View/Content/0/text1"));
    }

    [Fact]
    public void UnlockOpensThePaidDepartmentOrOffersBankruptcy()
    {
        Play play = Open();
        Play.Data.AddShengWang(2);
        Play.Data.AddMoney(3000000);
        // Adding 3,000,000 and then paying exactly that for the unlock brings money back to
        // StartMoney.
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "6/noopen/btn");
        Assert.Equal("花费3,000,000元解锁保安部？", play.Text("PopBox/plane/des"));
        play.Do("call PopBox BtnClickEvent 0");
        Assert.True(Play.Data.GetDepInfo(DepType.DepType_baoan).IsOpen);
        Assert.Equal(GameDataManager.StartMoney, Play.Data.HotelMoney);
        Assert.Null(play.Text(Row + "6/noopen/btn/Text"));

        // Reputation is raised until the hotel reaches level 3, so row 2 (餐饮部) offers an unlock
        // that the money cannot cover.
        while (Play.Data.HotelLvl < 3)
        {
            Play.Data.AddShengWang(1);
        }
        play.Do("call FuncUI ClickFunc 2", "click Game/" + Row + "2/noopen/btn", "call PopBox BtnClickEvent 0");
        Assert.Equal("资金不足  {red}", play.Text("LogTextUI/des"));
        Assert.False(Play.Data.GetDepInfo(DepType.DepType_canyin).IsOpen);
        Assert.Equal("破产", play.Text("PopBox/plane/title"));
        // Accepting bankruptcy returns to MainUI and counts one bankruptcy.
        play.Do("call PopBox BtnClickEvent 0");
        Assert.True(Play.Shown("MainUI"));
        Assert.Equal(1, Play.Data.ChengJiuM.GetPoChanCount());
    }

    [Fact]
    public void UpkeepGrowsWithStaffAndLevel()
    {
        new Play().Begin();
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        // Pinned upkeep values: 0 with no staff; with two staff, 40 at level 1, 68 at level 2 and
        // 379 at level 10.
        Assert.Equal(0, dep.GetWeiHuCostByLvl(1));
        Play.Hire(DepType.DepType_kefang);
        Play.Hire(DepType.DepType_kefang);
        Assert.Equal(40, dep.GetWeiHuCostByLvl(1));
        Assert.Equal(68, dep.GetWeiHuCostByLvl(2));
        Assert.Equal(379, dep.GetWeiHuCostByLvl(10));
    }

    [Fact]
    public void SeveranceGrowsWithFullYearsOfService()
    {
        new Play().Begin();
        PeopleInfo p = Play.Hire(DepType.DepType_kefang, wages: 3000);
        int years = -1;
        // After 359 days severance is 1 × 3000 with 0 full years; the 360th day makes it 2 × 3000
        // with 1 year.
        for (int i = 0; i < 359; i++)
        {
            Play.Data.GetTimeInfo().NextDay();
        }
        Assert.Equal(3000, p.FireWages(ref years));
        Assert.Equal(0, years);
        Play.Data.GetTimeInfo().NextDay();
        Assert.Equal(6000, p.FireWages(ref years));
        Assert.Equal(1, years);
    }

    [Fact]
    public void LeaveAndRetireKeepTheirBounds()
    {
        new Play().Begin();
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        PeopleInfo young = Play.Hire(DepType.DepType_kefang, age: 59);
        PeopleInfo old = Play.Hire(DepType.DepType_kefang, age: 70);
        TimeInfo time = Play.Data.GetTimeInfo();
        List<PeopleInfo> left = new List<PeopleInfo>();
        time.month = 4;
        // In month 4, fifty tries make nobody leave, and LeaveJobEvent(0) for the 59-year-old also
        // gives false.
        for (int i = 0; i < 50; i++)
        {
            dep.LeaveJobEvent(left);
        }
        Assert.Empty(left);
        Assert.False(young.LeaveJobEvent(0));

        // Retirement takes the 70-year-old and keeps the 59-year-old.
        dep.TuiXiuEvent(left);
        Assert.Equal(new[] { old }, left);
        Assert.Equal(new[] { young }, Staff(DepType.DepType_kefang));
        Play.Hire(DepType.DepType_kefang, age: 60);
        time.month = 5;
        for (int i = 0; i < 50; i++)
        {
            dep.LeaveJobEvent(left);
        }
        // In month 5, a 60-year-old never shows up among those who leave.
        Assert.DoesNotContain(left, p => p.Age == 60);
    }

    private static string[] Names(Play play, int count)
    {
        string[] names = new string[count];
        for (int i = 0; i < count; i++)
        {
            // Takes the first space-separated field and drops its three-character label, so
            // "姓名：员工7" gives "员工7".
            names[i] = play.Text("DepartmentUI/fireUI/fireList/Content/" + i + "/text1").Split(' ')[0].Substring(3);
        }
        return names;
    }

    private static List<PeopleInfo> Staff(DepType type)
    {
        List<CellDataInfo> list;
        Play.Data.GetDepInfo(type).GetPeopleList(out list);
        // Department cells are cast to PeopleInfo so tests can compare people directly.
        return list.ConvertAll(c => (PeopleInfo)c);
    }
}
