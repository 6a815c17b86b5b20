/*
 * Drives a started game through the text player's call, click, type and wait commands, then checks
 * the result three ways: the lines that `show` prints for a path (read with Play.Text), whether
 * panel objects are active, and the values in the game data. Each test builds a new Play, which
 * destroys any earlier Game object and points the save folder at a new temporary directory, so no
 * state carries over between tests. Most tests then call Begin to name the hotel and enter the
 * game. Tests that let days pass first resume time, because opening a tab pauses the turns.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class PanelTests
{
    [Fact]
    public void RenameGoesThroughTheBoxAndTheAd()
    {
        // Begin types the name and confirms it, which leaves the game running on day 1.
        Play play = new Play().Begin("福满");
        play.Do("call FuncUI EditNameClick");
        // The box opens with the current name in brackets, and opening it pauses the turns.
        Assert.Equal("[福满]", play.Text("InputUI/plane/inputNode/InputField"));
        Assert.True(Game.TurnBased.IsPause);
        // Confirming a new name with button 0 does not rename yet; it asks with popup text 156.
        play.Do("type Game/InputUI/plane/inputNode/InputField 长安", "call InputUI BtnClickEvent 0");
        Assert.Equal(LgManager.GetLgById(156), play.Text("PopBox/plane/des"));
        // Button 1 turns the popup down: the input box stays open and the name is unchanged.
        play.Do("call PopBox BtnClickEvent 1");
        Assert.True(Play.Shown("InputUI"));
        Assert.Equal("福满", Play.Data.HotleName);
        // Accepting with button 0 plays the ad, which Play has set to finish successfully. The
        // rename then adds the hotel suffix, closes both boxes and counts one ad play.
        play.Do("call InputUI BtnClickEvent 0", "call PopBox BtnClickEvent 0");
        Assert.Equal("长安旅馆", play.Text("FuncUI/top/hotel"));
        Assert.False(Play.Shown("InputUI"));
        Assert.False(Play.Shown("PopBox"));
        Assert.Equal(1, Play.Data.ChengJiuM.GetPlayAdsCount());

        // Confirming again straight away closes the box with no popup and lets time run again.
        play.Do("call FuncUI EditNameClick", "call InputUI BtnClickEvent 0");
        Assert.False(Play.Shown("InputUI"));
        Assert.False(Play.Shown("PopBox"));
        Assert.False(Game.TurnBased.IsPause);
    }

    [Fact]
    public void TabsShowOnePanelEachAndPause()
    {
        Play play = new Play().Begin();
        // A panel's index is its tab number; tab 0 is FuncUI's own scroll view.
        string[] panels = { "FuncUI/Scroll View", "RoomUI", "DepartmentUI", "ChengJiuUI", "SettUI" };
        // The unpause before each click shows that the click itself pauses, even when the same
        // panel was already paused.
        for (int tab = 4; tab >= 0; tab--)
        {
            Game.TurnBased.IsPause = false;
            play.Do("call FuncUI ClickFunc " + tab);
            Assert.True(Game.TurnBased.IsPause);
            for (int i = 0; i < panels.Length; i++)
            {
                Assert.Equal(i == tab, Play.Shown(panels[i]));
                UnityEngine.UI.Text label = Game.Instance.transform.Find("FuncUI/down/fun" + i + "/Text").GetComponent<UnityEngine.UI.Text>();
                // Only the selected tab's label has its green channel at 0; the others keep 1.
                Assert.Equal(i == tab ? 0f : 1f, label.color.g);
            }
        }
    }

    [Fact]
    public void RoomUIOpensAClosedTypeForItsCost()
    {
        Play play = new Play().Begin();
        play.Do("call FuncUI ClickFunc 1");
        Assert.Equal("房型：大床房 | 等级：1 | 房间数：30 | 价格：500元 | 未开放", play.Text("RoomUI/Scroll View/Content/1/text1"));
        // Null means row 0 shows no button text, since that room type is already open.
        Assert.Null(play.Text("RoomUI/Scroll View/Content/0/btn/Text"));
        play.Do("click Game/RoomUI/Scroll View/Content/1/btn");
        // A failed open leaves a red log message and charges nothing.
        Assert.Equal("资金不足  {red}", play.Text("LogTextUI/des"));
        Play.Data.AddMoney(500000);
        play.Do("click Game/RoomUI/Scroll View/Content/1/btn");
        // The balance was 500,000 at the start plus the 500,000 added here, and it ends at 0, so
        // opening this type cost the whole balance.
        Assert.Equal(0, Play.Data.HotelMoney);
        Assert.EndsWith("开放", play.Text("RoomUI/Scroll View/Content/1/text1"));
        Assert.Null(play.Text("RoomUI/Scroll View/Content/1/btn/Text"));
        // With this type open, the total room factor becomes 80.
        Assert.Equal(80, Play.Data.GetTotalRoomFactor());
    }

    [Fact]
    public void ChengJiuUIShowsProgressAndFinishing()
    {
        Play play = new Play().Begin();
        play.Do("call FuncUI ClickFunc 3");
        Assert.Equal("2星旅馆 | 达成“2星旅馆”", play.Text("ChengJiuUI/Scroll View/Content/0/text1"));
        // Progress toward two stars reads 1 / 2 because the hotel starts at one star.
        Assert.Equal("进度：1 / 2 | 未完成", play.Text("ChengJiuUI/Scroll View/Content/0/text2"));
        // Two reputation points reach the one-star limit of 2 and raise the hotel a star.
        Play.Data.AddShengWang(2);
        // The tab click paused the game, so RunClick resumes it and a day can pass for the
        // achievement check to post its report.
        play.Do("call FuncUI RunClick");
        play.Days(1);
        Assert.Contains("达成成就：2星旅馆", Play.Data.GetReportList()[0]);
        play.Do("call FuncUI ClickFunc 3");
        Assert.Equal("进度：2 / 2 | 已完成", play.Text("ChengJiuUI/Scroll View/Content/0/text2"));
        // The achievement list holds 29 rows.
        Assert.Equal(29, Game.Instance.transform.Find("ChengJiuUI/Scroll View").GetComponent<UnityEngine.UI.ScrollRect>().content.childCount);
    }

    [Fact]
    public void ReportsShowNewestFirstAndPanelsCloseWithBack()
    {
        Play play = new Play().Begin("福满");
        Play.Data.AddReport("第二条");
        play.Do("call FuncUI ReportClick");
        // Reports are listed newest first, each prefixed with the game date.
        Assert.Equal("1年1月1日 第二条", play.Text("ReportUI/Scroll View/Content/0/text1"));
        Assert.Equal("1年1月1日 福满旅馆开业了", play.Text("ReportUI/Scroll View/Content/1/text1"));
        play.Do("call ReportUI BackClick", "call FuncUI OtherClick");
        Assert.False(Play.Shown("ReportUI"));
        Assert.True(Play.Shown("OtherUI"));
        play.Do("call OtherUI BackClick");
        Assert.False(Play.Shown("OtherUI"));
    }

    [Fact]
    public void GameClickOpensThePlatformsStoreAndIosShowsTheAnswerNode()
    {
        // The test never calls Begin, so the main menu stays up.
        Play play = new Play();
        TextWriter stdout = System.Console.Out;
        StringWriter written = new StringWriter();
        // OpenURL writes to the console, so the test captures it and restores the original writer
        // before asserting.
        System.Console.SetOut(written);
        play.Do("call MainUI GameClick");
        // The iOS platform opens a different store link from the default.
        Game.Instance.PlatformType = MyPlatformType.Platform_Ios;
        play.Do("call MainUI GameClick");
        System.Console.SetOut(stdout);
        // Both calls are logged in order; carriage returns are stripped so the match does not
        // depend on the line-ending style.
        Assert.Equal("OpenURL https://store-a.example/app/000000\nOpenURL https://store-b.example/app/id0000000000\n", written.ToString().Replace("\r", ""));
        Game.Instance.transform.Find("MainUI/gameobj").gameObject.SetActive(false);
        // Show makes the answer node active again after the test has hidden it.
        play.Do("call MainUI Show");
        Assert.True(Play.Shown("MainUI/gameobj"));
    }

    [Fact]
    public void LogTextHidesAfterTwoAndAHalfSecondsFromTheNewestMessage()
    {
        Play play = new Play();
        Game.Instance.LogTextUI.Show("一", LogType.LogType_good);
        // The second message comes 2 s after the first and restarts the 2.5 s timer.
        play.Do("wait 2");
        Game.Instance.LogTextUI.Show("二", LogType.LogType_bad);
        play.Do("wait 2");
        // At 4 s the first message would already have expired, but the second one is still shown.
        Assert.Equal("二", play.Text("LogTextUI/des"));
        play.Do("wait 0.6");
        // At 2.6 s after the newest message the log panel is hidden.
        Assert.False(Play.Shown("LogTextUI"));
    }

    [Fact]
    public void ReputationAtTheLimitRaisesAStar()
    {
        Play play = new Play().Begin();
        // Reputation is clamped at 0 instead of going negative.
        Play.Data.AddShengWang(-3);
        Assert.Equal(0, Play.Data.HotelShengWang);
        Play.Data.AddShengWang(1);
        Assert.Equal(1, Play.Data.HotelLvl);
        Play.Data.AddShengWang(1);
        // At one star the limit is 2: one point keeps the star, the second raises it.
        Assert.Equal(2, Play.Data.HotelLvl);
        Assert.Contains("旅馆升为2星", Play.Data.GetReportList()[0]);
        play.Do("call FuncUI RunClick");
        Assert.Equal("星级：2星", play.Text("FuncUI/top/level"));
        // Reputation keeps its value of 2 after the rise, and the two-star limit is 5.
        Assert.Equal("声望：2 / 5", play.Text("FuncUI/top/shengwang"));
    }

    [Fact]
    public void InputReplacesMarkupAndFiltersWords()
    {
        Play play = new Play().Begin("a<b>\"c'&笨蛋");
        // Each of < > " ' & becomes ？ and the filtered word becomes two asterisks.
        Assert.Equal("a？b？？c？？**", Play.Data.HotleName);
        int seen = -1;
        play.Do("call FuncUI EditNameClick");
        // Replacing the callback lets the test see the type value that a confirm passes.
        Game.Instance.InputUI.clickEvent = (type, str) => { seen = type; return 0; };
        play.Do("type Game/InputUI/plane/inputNode/InputField a<b>\"c'&笨蛋", "call InputUI BtnClickEvent 0");
        Assert.Equal(1, seen);
    }

    [Fact]
    public void AchievementTargetsFollowTheirCounters()
    {
        Play play = new Play().Begin();
        List<CellDataInfo> list;
        Play.Data.ChengJiuM.GetChengJiuList(out list);
        // The list is indexed by the ChengJiuType value.
        ChengJiuInfo ads = (ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_playads_512];
        ChengJiuInfo hired = (ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_xiaozhao_500];
        ChengJiuInfo couple = (ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_qinglv_2000];
        ChengJiuInfo rooms = (ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_qinglvroom_1000];
        for (int i = 0; i < 520; i++)
        {
            Play.Data.ChengJiuM.AddPalyAdsCount();
        }
        Assert.False(ads.CheckUpdate(0));
        Play.Data.ChengJiuM.AddPalyAdsCount();
        // 520 ad plays do not complete this achievement; the 521st does, and 521 is also its
        // target.
        Assert.True(ads.CheckUpdate(0));
        Assert.Equal(521, ads.MaxValue);
        Assert.Equal(0, hired.GetCurValue());
        Assert.Equal(500, hired.MaxValue);

        Play.Data.AddMoney(2000000);
        // The tab click pauses, so RunClick resumes time after opening room row 2.
        play.Do("call FuncUI ClickFunc 1", "click Game/RoomUI/Scroll View/Content/2/btn", "call FuncUI RunClick");
        // Opening that room type adds 20 to its counter straight away, before any day passes.
        Assert.Equal(20, rooms.GetCurValue());
        play.Days(2);
        RoomInfo room = (RoomInfo)GetRoom(2);
        // The counter equals row 2's income divided by its price, which is the number of nights
        // sold.
        Assert.Equal(room.MonthIncome / room.Price, couple.GetCurValue());
        Assert.True(couple.GetCurValue() > 0);
    }

    private static CellDataInfo GetRoom(int index)
    {
        List<CellDataInfo> rooms;
        Play.Data.GetRoomList(out rooms);
        return rooms[index];
    }
}
