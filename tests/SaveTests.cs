/*
 * Checks the save-slot panel and the XML form of the game data. Clicking a row's button saves into
 * that slot when the panel was opened with SaveFileClick, and loads from it when the panel came
 * from FetchFileClick or MainUI Load. The round-trip test compares two XML strings with their time
 * attributes removed.
 */
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Rows are addressed by this prefix plus the row index.
    /// </summary>
    private const string Slot = "SaveFileUI/Scroll View/Content/";

    [Fact]
    public void SaveWritesTheSlotAndMarksItNewest()
    {
        Play play = new Play().Begin("福满");
        play.Days(3);
        play.Do("call FuncUI SaveFileClick", "click Game/" + Slot + "1/btn");
        Assert.True(System.IO.File.Exists(GameUI.SaveFileUI.GetPath(1)));
        string row = play.Text(Slot + "1/text1");
        // Three days after day 1 the row reads day 4, and the newest save is marked.
        Assert.StartsWith("福满旅馆（最新） | 星级：1星 | 资金：" + Play.Data.GetHotelMoneyStr() + " | 第4天  存档时间：", row);
        Assert.Equal("空存档", play.Text(Slot + "0/text1"));
        // Saving into another slot moves the newest mark to that slot.
        play.Do("click Game/" + Slot + "3/btn");
        Assert.DoesNotContain("最新", play.Text(Slot + "1/text1"));
        Assert.Contains("最新", play.Text(Slot + "3/text1"));
    }

    [Fact]
    public void LoadEntersTheSavedGamePausedAndAnEmptySlotChangesNothing()
    {
        Play play = new Play().Begin("福满");
        play.Days(5);
        play.Do("call FuncUI SaveFileClick", "click Game/" + Slot + "2/btn");
        long money = Play.Data.HotelMoney;
        // Opening the save panel paused time, so RunClick resumes it; day 6 plus 3 days gives day
        // 9.
        play.Do("call FuncUI RunClick");
        play.Days(3);
        play.Do("call FuncUI FetchFileClick", "click Game/" + Slot + "0/btn");
        // Loading an empty slot only logs a red message; the day stays at 9.
        Assert.Equal("这是一个空存档  {red}", play.Text("LogTextUI/des"));
        Assert.Equal(9, Play.Data.GetTimeInfo().totalDay);

        play.Do("click Game/" + Slot + "2/btn");
        // Loading slot 2 restores day 6 and its balance, pauses time, closes the panel and shows
        // the date in red.
        Assert.Equal(6, Play.Data.GetTimeInfo().totalDay);
        Assert.Equal(money, Play.Data.HotelMoney);
        Assert.True(Game.TurnBased.IsPause);
        Assert.False(Play.Shown("SaveFileUI"));
        Assert.Equal("1年1月6日 第6天  {red}", play.Text("FuncUI/top/time"));

        string folder = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        Play menu = new Play();
        // The new Play points at a new folder, so setting the variable back makes the menu load
        // read the first game's save.
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        menu.Do("call MainUI Load", "click Game/" + Slot + "2/btn");
        Assert.True(Game.Instance.IsEnterGame);
        Assert.False(Play.Shown("MainUI"));
        Assert.Equal("福满旅馆", menu.Text("FuncUI/top/hotel"));
    }

    [Fact]
    public void SavedGameReadsBackTheSame()
    {
        Play play = new Play().Begin("福满");
        PeopleInfo p = Play.Hire(DepType.DepType_kefang, ability: 12.5f, sex: true, wages: 3300);
        Play.Hire(DepType.DepType_caiwu);
        DepInfo dep = Play.Data.GetDepInfo(DepType.DepType_kefang);
        dep.BeginUpgrade(false);
        play.Days(30);
        play.Do("call FuncUI RunClick");
        play.Days(2);
        Play.Data.AddMoney(2500000);
        play.Do("call FuncUI ClickFunc 1", "click Game/RoomUI/Scroll View/Content/2/btn");
        Play.Data.AddShengWang(2);
        Play.Data.ChengJiuM.CheckUpdate(0);
        Play.Data.DeductMoney2(1000000);
        // The steps above cover a staffed department, an upgrade, a month end, an opened room
        // type, a star rise and an achievement, so all of them go through the save.
        string saved = Play.Data.Save();

        new Play();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(saved);
        Play.Data.Open(doc.DocumentElement);
        Assert.Equal(Strip(saved), Strip(Play.Data.Save()));
        DepInfo loaded = Play.Data.GetDepInfo(DepType.DepType_kefang);
        // After the load, the upgrade time, the level and the staff count are the same as before.
        Assert.Equal((1, dep.UpgradeTime, 1), (loaded.Level, loaded.UpgradeTime, loaded.PeopleCount()));
        Assert.Equal((2, 3), (Play.Data.GetTimeInfo().month, Play.Data.GetTimeInfo().day));
        Assert.Equal(2, Play.Data.HotelLvl);
        System.Collections.Generic.List<CellDataInfo> list;
        Play.Data.ChengJiuM.GetChengJiuList(out list);
        Assert.True(((ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_2_Star]).IsFinish);
        Assert.True(((ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_diyitongjin_100]).IsFinish);
        Play.Data.GetRoomList(out list);
        Assert.True(((RoomInfo)list[2]).IsOpen);
    }

    private static string Strip(string xml)
    {
        // Removes the time and timelong attributes, which record when a save was made.
        return Regex.Replace(xml, " time=\"[^\"]*\" timelong=\"[0-9]*\"", string.Empty);
    }
}
