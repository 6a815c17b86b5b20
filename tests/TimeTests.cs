/*
 * Tests the game clock and the daily and month-end settlement, partly through the text player and
 * partly by calling TimeInfo, PeopleInfo and GameDataManager directly. Days(n) waits n seconds,
 * which is n days at speed 1, so after Begin on day 1 it reaches day n + 1 unless something
 * pauses. A month end pauses the game and opens MonthSettleUI, so tests that go on past it call
 * RunClick first. Hired staff accrue wages at 100 a day on a monthly wage of 3000.
 */
using System.Collections.Generic;
using Xunit;

public class TimeTests
{
    [Fact]
    public void NewGameOpensTheHotelAndTimeRuns()
    {
        Play play = new Play().Begin("福满");
        Assert.Contains("福满旅馆开业了", Play.Data.GetReportList()[0]);
        Assert.Equal("福满旅馆", play.Text("FuncUI/top/hotel"));
        Assert.Equal("资金：500,000元  (50万)", play.Text("FuncUI/top/totalMoney"));
        Assert.Equal("星级：1星", play.Text("FuncUI/top/level"));
        Assert.Equal("声望：0 / 2", play.Text("FuncUI/top/shengwang"));
        Assert.Equal("1年1月1日 第1天", play.Text("FuncUI/top/time"));
        Assert.Equal("星期一", play.Text("FuncUI/top/week"));
        Assert.False(Game.TurnBased.IsPause);
    }

    [Fact]
    public void EmptyNameDoesNothingAndCancelCloses()
    {
        Play play = new Play();
        play.Do("call MainUI Begin", "call InputUI BtnClickEvent 0");
        Assert.True(Play.Shown("InputUI"));
        // An empty name leaves the box open and the game not entered.
        Assert.False(Game.Instance.IsEnterGame);
        play.Do("call InputUI BtnClickEvent 1");
        Assert.False(Play.Shown("InputUI"));
        Assert.True(Play.Shown("MainUI"));
    }

    [Fact]
    public void DaysPassAtTheSpeedAndStopWhilePaused()
    {
        Play play = new Play().Begin();
        play.Days(3);
        Assert.Equal(4, Play.Data.GetTimeInfo().totalDay);
        play.Do("call FuncUI SuDuClick");
        Assert.Equal("速度 x1.25", play.Text("FuncUI/ui/Content/sudu/Text"));
        play.Do("wait 4");
        // At speed 1.25, 4 seconds pass 5 days, so day 4 becomes day 9.
        Assert.Equal(9, Play.Data.GetTimeInfo().totalDay);
        play.Do("call FuncUI RunClick", "wait 3");
        // While paused, waiting adds no days, and the date is shown in red.
        Assert.Equal(9, Play.Data.GetTimeInfo().totalDay);
        Assert.Equal("继续", play.Text("FuncUI/ui/Content/run/Text"));
        Assert.Equal("1年1月9日 第9天  {red}", play.Text("FuncUI/top/time"));
        Assert.StartsWith("暂停", play.Text("FuncUI/top/pause"));
        play.Do("call FuncUI RunClick", "wait 2");
        // After resuming, 2 seconds take day 9 to day 11.
        Assert.Equal(11, Play.Data.GetTimeInfo().totalDay);
        Assert.Null(play.Text("FuncUI/top/pause"));
    }

    [Fact]
    public void EachDayRoomsEarnDepartmentsSettleAndChartsGrow()
    {
        Play play = new Play().Begin();
        PeopleInfo p = Play.Hire(DepType.DepType_kefang, wages: 3000);
        play.Days(2);
        RoomInfo room = (RoomInfo)Rooms()[0];
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        Assert.True(room.MonthIncome > 0);
        // Wages and upkeep are not taken daily, so after two days the balance is only the starting
        // money plus the rooms' income.
        Assert.Equal(GameDataManager.StartMoney + room.MonthIncome, Play.Data.HotelMoney);
        Assert.Equal(2 * room.GetDayPay(), room.MonthPay);
        Assert.Equal(2 * dep.GetWeiHuCostByLvl(1), dep.MonthPay);
        // Two days at 3000 / 30 a day gives 200.
        Assert.Equal(200, p.GetMonthWages());
        List<CellDataInfo> charts;
        Play.Data.GetLineChatList(out charts);
        // One chart point is added each day.
        Assert.Equal(2, ((LineChatinfo)charts[0]).count);
    }

    [Fact]
    public void DiningIncomeGrowsWithAFractionalStaffingRatio()
    {
        // The same seed gives both runs the same guests; about 36 rooms are used, so ability 20 is
        // below a ratio of 1 (the floor rate) and 60 is between 1 and 2.
        long[] income = new long[2];
        for (int i = 0; i < 2; i++)
        {
            Play play = new Play().Begin();
            DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_canyin);
            dep.IsOpen = true;
            // The two runs differ only in the cook's ability, 20 and then 60.
            Play.Hire(DepType.DepType_canyin, ability: 20 + 40 * i);
            play.Days(1);
            income[i] = dep.MonthIncome;
        }
        Assert.True(0 < income[0] && income[0] < income[1]);
    }

    [Fact]
    public void MonthEndPaysShowsTheMonthAndPauses()
    {
        Play play = new Play().Begin();
        PeopleInfo p = Play.Hire(DepType.DepType_kefang, wages: 3000);
        p.BirthMonthValue = 2;
        // 29 days reach day 30, the last day of month 1; the next day settles the month.
        play.Days(29);
        RoomInfo room = (RoomInfo)Rooms()[0];
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        long income = room.MonthIncome;
        long pay = room.MonthPay + dep.MonthPay;
        long before = Play.Data.HotelMoney;
        play.Days(1);
        // 2900 is the wage figure the settlement uses, 29 days at 100 each.
        long tax = GameDataManager.GetShuiShou(income, pay, 2900);
        Assert.Equal(2, Play.Data.GetTimeInfo().month);
        Assert.True(Game.TurnBased.IsPause);
        Assert.True(Play.Shown("MonthSettleUI"));
        // Wages, upkeep and tax are taken out, and the new month's first day of room income is
        // added back.
        Assert.Equal(before - 2900 - pay - tax + room.MonthIncome, Play.Data.HotelMoney);
        Assert.Equal("#本月税收 | #税收：" + LgManager.GetMoneyStr(tax), play.Text("MonthSettleUI/Scroll View/Content/11/text1"));
        // The shown upkeep leaves out the department's 29 days of level-1 upkeep.
        Assert.Equal("本月维护费：" + LgManager.GetMoneyStr(pay - dep.GetWeiHuCostByLvl(1) * 29) + " | 本月收入：" + LgManager.GetMoneyStr(income),
                     play.Text("MonthSettleUI/Scroll View/Content/7/text2"));
        Assert.Equal(room.GetDayPay(), room.MonthPay);
        // Birth month 2 makes the worker age from 30 to 31 when month 2 begins.
        Assert.Equal(31, p.Age);
        Assert.Contains(p.Name + "过生日了，今年31岁", string.Join("\n", Play.Data.GetReportList()));
        Assert.Equal(Play.Data.ZhaoPinManager.GetZhaoPinInfoString(), play.Text("FuncUI/zhaoPinNumText"));
    }

    [Fact]
    public void BankruptcyAtMonthEndGoesBackToTheMainMenu()
    {
        Play play = new Play().Begin();
        PeopleInfo p = Play.Hire(DepType.DepType_kefang);
        // Taking 10,000,000 leaves the hotel deep in debt before the month ends.
        Play.Data.DeductMoney2(10000000);
        play.Days(30);
        // At bankruptcy the staff leave and a report says so.
        Assert.Equal(0, Play.Data.GetDepInfo(DepType.DepType_kefang).PeopleCount());
        Assert.Contains("卷款逃跑了", string.Join("\n", Play.Data.GetReportList()));
        Assert.Equal("破产", play.Text("PopBox/plane/title"));
        play.Do("call PopBox BtnClickEvent 0");
        Assert.False(Game.Instance.IsEnterGame);
        Assert.True(Play.Shown("MainUI"));
        Assert.False(Play.Shown("FuncUI"));
        Assert.Equal(1, Play.Data.ChengJiuM.GetPoChanCount());
    }

    [Fact]
    public void DayThirtyBonusIsPaidOnceAMonth()
    {
        Play play = new Play().Begin();
        play.Days(28);
        Assert.Equal(29, Play.Data.GetTimeInfo().day);
        Assert.Null(play.Text("FuncUI/top/zhanzhu"));
        play.Days(1);
        // The bonus button appears only on day 30.
        Assert.Equal("<button>", play.Text("FuncUI/top/zhanzhu"));
        long before = Play.Data.HotelMoney;
        AdsManager.Instance.NextState = AdsState.AdsState_notFinished;
        play.Do("call FuncUI ZhanZhuClick", "call PopBox BtnClickEvent 0");
        // An unfinished ad pays nothing and the popup stays open.
        Assert.Equal(before, Play.Data.HotelMoney);
        Assert.True(Play.Shown("PopBox"));
        play.Do("call PopBox BtnClickEvent 0");
        long bonus = Play.Data.HotelMoney - before;
        Assert.InRange(bonus, 30000, 800000);
        // The report's second space-separated part starts with the amount paid.
        Assert.StartsWith("获得奖金" + LgManager.GetMoneyStr(bonus), Play.Data.GetReportList()[0].Split(' ')[1]);
        Assert.Null(play.Text("FuncUI/top/zhanzhu"));
        // The bonus popup left the game paused; RunClick resumes it, the next day is a month end
        // that pauses again, and a second RunClick lets 29 days reach day 30 of month 2.
        play.Do("call FuncUI RunClick");
        play.Days(1);
        play.Do("call FuncUI RunClick");
        play.Days(29);
        Assert.Equal(30, Play.Data.GetTimeInfo().day);
        Assert.Equal("<button>", play.Text("FuncUI/top/zhanzhu"));
    }

    [Fact]
    public void DateRollsOverDayMonthAndYear()
    {
        TimeInfo time = new TimeInfo();
        for (int i = 0; i < 29; i++)
        {
            time.NextDay();
        }
        Assert.Equal((30, 1, 1, 30, 1), (time.day, time.month, time.year, time.totalDay, time.weekDay));
        time.NextDay();
        // Months have 30 days, so day 31 is 1 February; weekDay is 1 on day 30 and 2 on day 31.
        Assert.Equal((1, 2, 1, 31, 2), (time.day, time.month, time.year, time.totalDay, time.weekDay));
        for (int i = 0; i < 330; i++)
        {
            time.NextDay();
        }
        // 30 + 1 + 330 steps gives total day 361, the first day of year 2, which makes a 360-day
        // year.
        Assert.Equal((1, 1, 2, 361), (time.day, time.month, time.year, time.totalDay));
    }

    [Fact]
    public void TaxIsATenthOfProfitAndNoneWithoutIt()
    {
        // The tax is a tenth of income minus pay minus wages: 100000 − 30000 − 20000 = 50000 gives
        // 5000.
        Assert.Equal(5000, GameDataManager.GetShuiShou(100000, 30000, 20000));
        Assert.Equal(0, GameDataManager.GetShuiShou(100000, 60000, 40000));
        // Zero or negative profit gives no tax.
        Assert.Equal(0, GameDataManager.GetShuiShou(100000, 90000, 40000));
    }

    [Fact]
    public void WagesAccrueByDayAndRestartEachMonth()
    {
        PeopleInfo p = new PeopleInfo();
        p.Wages = 3000;
        for (int i = 0; i < 15; i++)
        {
            p.DailySettlement();
        }
        // 15 days at 3000 / 30 a day gives 1500; MonthBeinInit resets the total to 0.
        Assert.Equal(1500, p.GetMonthWages());
        p.MonthBeinInit();
        Assert.Equal(0, p.GetMonthWages());
    }

    [Theory]
    [InlineData(1, 1.5f)]
    [InlineData(3, 1.75f)]
    [InlineData(5, 2f)]
    [InlineData(6, 2.5f)]
    public void SpeedCycleIsCappedByStars(int level, float top)
    {
        Play play = new Play().Begin();
        // Each reputation point is added until the hotel reaches the wanted star level.
        while (Play.Data.HotelLvl < level)
        {
            Play.Data.AddShengWang(1);
        }
        float max = 1;
        // Eight clicks pass the top of the speed cycle, which rises in steps of 0.25.
        for (int i = 0; i < 8; i++)
        {
            play.Do("call FuncUI SuDuClick");
            max = System.Math.Max(max, Game.TurnBased.Speed);
        }
        Assert.Equal(top, max);
        Assert.Equal(level, Play.Data.HotelLvl);
    }

    private static List<CellDataInfo> Rooms()
    {
        List<CellDataInfo> rooms;
        Play.Data.GetRoomList(out rooms);
        return rooms;
    }
}
