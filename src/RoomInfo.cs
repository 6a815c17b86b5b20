/*
 * Keeps one room type's state and its money for the month. Room count, price and opening cost come
 * from tables indexed by the type. Each day, an open room type fills rooms, adds their income to
 * the hotel's money at once, and adds its upkeep only to MonthPay. MonthBeinInit clears both
 * monthly totals.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// One room type: its rooms take guests each day while open.
/// </summary>
public class RoomInfo : CellDataInfo
{
    /// <summary>
    /// Indexed by (int)RoomType, so their order follows the enum: standard, king bed, couple,
    /// suite.
    /// </summary>
    private static readonly int[] counts = { 50, 30, 20, 10 };
    private static readonly int[] prices = { 300, 500, 800, 2000 };
    private static readonly int[] openCosts = { 0, 1000000, 2000000, 5000000 };

    public RoomType RoomType { get; private set; }
    public bool IsOpen { get; set; }
    public int Level { get; private set; }
    public int RoomCount { get; private set; }
    public int Price { get; private set; }
    public int MonthPay { get; private set; }
    public int MonthIncome { get; private set; }
    /// <summary>
    /// The -1 matches no day, so the first call always works out the number.
    /// </summary>
    private int useDay = -1;
    private int useNum = 0;

    public RoomInfo(RoomType type)
    {
        RoomType = type;
        Level = 1;
        RoomCount = counts[(int)type];
        Price = prices[(int)type];
    }

    public override string GetName()
    {
        return LgManager.GetLgById(330 + (int)RoomType);
    }

    public int GetOpenCost()
    {
        return openCosts[(int)RoomType];
    }

    /// <summary>
    /// A day's upkeep of the rooms: a fifth of each room's price, taken or not.
    /// </summary>
    public int GetDayPay()
    {
        // Standard rooms: 50 * 300 / 5 = 3000 a day.
        return RoomCount * Price / 5;
    }

    /// <summary>
    /// Rooms taken that day, worked out once for it: the occupancy falls as the price rises and
    /// grows with reputation and keliuAddRate.
    /// </summary>
    public int GetTodayRoomUseNum(int day)
    {
        if (day != useDay)
        {
            useDay = day;
            // Standard rooms at price 300 start at 0.8 - 0.6 * 0.1 = 0.74; each point of
            // reputation adds 0.02.
            float rate = GlobaleData.LinearFunc(0, 3000, 0.8f, 0.2f, Price) + Game.GameDataManager.HotelShengWang * 0.02f;
            rate = rate * Game.GameDataManager.KeliuAddRate + GlobaleData.NormalRand(0, 0.05f);
            useNum = (int)Mathf.Round(RoomCount * rate);
            // The noise can push the rate below 0 or above 1, so the count is held within 0 and
            // RoomCount.
            useNum = Mathf.Max(0, Mathf.Min(useNum, RoomCount));
        }
        return useNum;
    }

    public override void DailySettlement()
    {
        if (IsOpen == false)
        {
            return;
        }
        int num = GetTodayRoomUseNum(Game.GameDataManager.GetTimeInfo().day);
        int income = num * Price;
        Game.GameDataManager.AddMoney(income);
        MonthIncome += income;
        MonthPay += GetDayPay();
        if (RoomType == RoomType.RoomType_qinglv)
        {
            Game.GameDataManager.ChengJiuM.AddQingLvRuZhuCount(num);
        }
    }

    public void MonthBeinInit()
    {
        MonthPay = 0;
        MonthIncome = 0;
    }

    public string Save()
    {
        // Room count and price are not written: they come from the type passed to the constructor,
        // and Open does not read the type.
        return string.Format("<room type=\"{0}\" isopen=\"{1}\" level=\"{2}\" pay=\"{3}\" income=\"{4}\" />",
                             (int)RoomType, IsOpen ? 1 : 0, Level, MonthPay, MonthIncome);
    }

    public void Open(XmlElement elm)
    {
        IsOpen = elm.GetAttribute("isopen") == "1";
        Level = int.Parse(elm.GetAttribute("level"));
        MonthPay = int.Parse(elm.GetAttribute("pay"));
        MonthIncome = int.Parse(elm.GetAttribute("income"));
    }
}
