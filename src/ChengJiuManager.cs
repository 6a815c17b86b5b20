/*
 * Keeps one ChengJiuInfo for each ChengJiuType value, in enum order, so a type's integer is also
 * its index in the list. It also keeps seven counters that the achievements read through the
 * getters. GameDataManager calls CheckUpdate once a game day, and calls Save and Open as part of
 * the game's XML. Open depends on the list the constructor built, because it indexes that list by
 * each child's type attribute. Only the Add methods raise the counters; the dajie, feiqiu and
 * ouhuang counters change only in Open.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// One achievement per ChengJiuType, and the counters behind them. Robberies, failed and lucky
/// draws have no event in this program, so their counters stay as loaded.
/// </summary>
public class ChengJiuManager
{
    private List<ChengJiuInfo> list = new List<ChengJiuInfo>();
    private int poChanCount = 0;
    private int playAdsCount = 0;
    private int xiaoZhaoPeopleCount = 0;
    private int qingLvRuZhuCount = 0;
    private int daJieCount = 0;
    private int feiQiuCount = 0;
    private int ouHuangCount = 0;

    public ChengJiuManager()
    {
        // The loop includes the last member, ChengJiuType_xiaomubiao, so list[i].ChengJiuType
        // equals (ChengJiuType)i for every entry.
        for (int i = 0; i <= (int)ChengJiuType.ChengJiuType_xiaomubiao; ++i)
        {
            ChengJiuInfo info = new ChengJiuInfo();
            info.ChengJiuType = (ChengJiuType)i;
            list.Add(info);
        }
    }

    public int GetPoChanCount() { return poChanCount; }
    public void AddPoChanCount() { poChanCount++; }
    public int GetPlayAdsCount() { return playAdsCount; }
    public void AddPalyAdsCount() { playAdsCount++; }
    public int GetXiaoZhaoPeopleCount() { return xiaoZhaoPeopleCount; }
    public void AddXiaoZhaoPeopleCount() { xiaoZhaoPeopleCount++; }
    public int GetQingLvRuZhuCount() { return qingLvRuZhuCount; }
    /// <summary>
    /// Unlike the other Add methods, this one adds a caller's count rather than 1.
    /// </summary>
    public void AddQingLvRuZhuCount(int count) { qingLvRuZhuCount += count; }
    public int GetDaJieCount() { return daJieCount; }
    public int GetFeiQiuCount() { return feiQiuCount; }
    public int GetOuHuangCount() { return ouHuangCount; }

    /// <summary>
    /// Rooms of the couple type while it is open.
    /// </summary>
    public int GetQingLvRoomCount()
    {
        List<CellDataInfo> rooms;
        Game.GameDataManager.GetRoomList(out rooms);
        // The cast holds because GameDataManager's room list holds only RoomInfo. The first open
        // couple-type room decides the result; with none open the result is 0.
        foreach (CellDataInfo cell in rooms)
        {
            RoomInfo room = (RoomInfo)cell;
            if (room.RoomType == RoomType.RoomType_qinglv && room.IsOpen)
            {
                return room.RoomCount;
            }
        }
        return 0;
    }

    public long GetMoney()
    {
        return Game.GameDataManager.HotelMoney;
    }

    public void GetChengJiuList(out List<CellDataInfo> cells)
    {
        // The list is a copy, so callers can't reorder or drop achievements, but the ChengJiuInfo
        // objects are shared.
        cells = new List<CellDataInfo>(list);
    }

    /// <summary>
    /// Checks each unfinished achievement and returns those finished now.
    /// </summary>
    public List<ChengJiuInfo> CheckUpdate(int day)
    {
        List<ChengJiuInfo> finished = new List<ChengJiuInfo>();
        foreach (ChengJiuInfo info in list)
        {
            // Achievements already finished are not checked again, so each one appears in the
            // returned list at most on the call where it finishes.
            if (info.IsFinish == false && info.CheckUpdate(day))
            {
                finished.Add(info);
            }
        }
        return finished;
    }

    public string Save()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("<chengjiu_m pochan=\"{0}\" playads=\"{1}\" xiaozhao=\"{2}\" qinglv=\"{3}\" dajie=\"{4}\" feiqiu=\"{5}\" ouhuang=\"{6}\">",
                             poChanCount, playAdsCount, xiaoZhaoPeopleCount, qingLvRuZhuCount, daJieCount, feiQiuCount, ouHuangCount);
        foreach (ChengJiuInfo info in list)
        {
            string item = info.Save();
            // Entries whose Save returns an empty string are left out of the file, and Open then
            // leaves them as the constructor made them.
            if (item != string.Empty)
            {
                builder.Append("\n").Append(item);
            }
        }
        builder.Append("\n</chengjiu_m>");
        return builder.ToString();
    }

    public void Open(XmlElement elm)
    {
        // GetAttribute returns an empty string for a missing attribute, and int.Parse throws on
        // that, so each of these seven attributes must be present.
        poChanCount = int.Parse(elm.GetAttribute("pochan"));
        playAdsCount = int.Parse(elm.GetAttribute("playads"));
        xiaoZhaoPeopleCount = int.Parse(elm.GetAttribute("xiaozhao"));
        qingLvRuZhuCount = int.Parse(elm.GetAttribute("qinglv"));
        daJieCount = int.Parse(elm.GetAttribute("dajie"));
        feiQiuCount = int.Parse(elm.GetAttribute("feiqiu"));
        ouHuangCount = int.Parse(elm.GetAttribute("ouhuang"));
        foreach (XmlElement item in elm.ChildNodes)
        {
            // The type attribute is used directly as the index into list, matching the
            // constructor's enum order.
            list[int.Parse(item.GetAttribute("type"))].Open(item);
        }
    }
}
