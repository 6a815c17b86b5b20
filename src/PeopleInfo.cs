/*
 * Holds one person's data and their pay for the month: DailySettlement adds a worked day,
 * MonthBeinInit clears the count at a month's start, and GetMonthWages pays for the days counted
 * so far. EntryEvent records the department and the day of entry, from which severance and the
 * entry date are worked out. Save writes one XML element and Open reads the same attributes back.
 */
using System.Globalization;
using System.Security;
using System.Xml;
using UnityEngine;

/// <summary>
/// A member of staff or a candidate. Wages accrue a 30th of the monthly wage a working day.
/// </summary>
public class PeopleInfo : CellDataInfo
{
    public string Name { get; set; }
    public bool Sex { get; set; }
    public int Age { get; set; }
    public float Ability { get; set; }
    public int XueLi { get; set; }
    public DepType DepType { get; set; }
    public int JobNumber { get; set; }
    public int Wages { get; set; }
    public int BirthMonthValue { get; set; }
    /// <summary>
    /// Days worked this month, and the totalDay of the date of entry.
    /// </summary>
    private int workDays = 0;
    private int entryDay = 1;

    public PeopleInfo()
    {
    }

    public override string GetName()
    {
        return Name;
    }

    public int GetWages()
    {
        return Wages;
    }

    public long GetMonthWages()
    {
        // The cast to long comes before the multiplication so the product cannot overflow an int;
        // e.g. wages 3000 and 20 worked days give 3000 * 20 / 30 = 2000.
        return (long)Wages * workDays / 30;
    }

    public override void DailySettlement()
    {
        workDays++;
    }

    public void MonthBeinInit()
    {
        workDays = 0;
    }

    public void EntryEvent(DepInfo dep)
    {
        DepType = dep.DepType;
        // Severance and the entry date are both counted from this totalDay.
        entryDay = Game.GameDataManager.GetTimeInfo().totalDay;
    }

    /// <summary>
    /// Training when the department rises a level.
    /// </summary>
    public void PeiXun(DepInfo dep)
    {
        Ability += 2;
        Wages += dep.GetUpgradeWages();
    }

    /// <summary>
    /// A chance of 5% per unit of rate.
    /// </summary>
    public bool LeaveJobEvent(float rate)
    {
        // A rate of 2 gives a 10% chance; a rate of 20 or more always succeeds.
        return Random.Range(0f, 1f) < rate * 0.05f;
    }

    /// <summary>
    /// Severance: the monthly wage times (full years of service + 1).
    /// </summary>
    public int FireWages(ref int years)
    {
        // Years are 360 days and round down; e.g. entry on day 1 and totalDay 721 gives 2 years,
        // so the severance is three monthly wages.
        years = (Game.GameDataManager.GetTimeInfo().totalDay - entryDay) / 360;
        return Wages * (years + 1);
    }

    public string FireWagesString()
    {
        int years = 0;
        return LgManager.GetMoneyStr(FireWages(ref years));
    }

    public string GetEntryYearStr()
    {
        // Counting from zero splits the day into year, month and day; e.g. entryDay 361 gives 360,
        // shown as year 2, month 1, day 1.
        int day = entryDay - 1;
        return string.Format(LgManager.GetLgById(320), day / 360 + 1, day % 360 / 30 + 1, day % 30 + 1);
    }

    public int BirthMonth()
    {
        return BirthMonthValue;
    }

    public string Save()
    {
        // The invariant culture keeps Ability's decimal point readable by Open's parse, and Name
        // is escaped so quotes or angle brackets cannot break the element.
        return string.Format(CultureInfo.InvariantCulture,
                             "<people name=\"{0}\" sex=\"{1}\" age=\"{2}\" ability=\"{3}\" xueli=\"{4}\" dep=\"{5}\" jobnumber=\"{6}\" wages=\"{7}\" workdays=\"{8}\" entryday=\"{9}\" birthmonth=\"{10}\" />",
                             SecurityElement.Escape(Name), Sex ? 1 : 0, Age, Ability, XueLi, (int)DepType, JobNumber, Wages, workDays, entryDay, BirthMonthValue);
    }

    public void Open(XmlElement elm)
    {
        Name = elm.GetAttribute("name");
        Sex = elm.GetAttribute("sex") == "1";
        // A missing attribute reads as an empty string, which int.Parse rejects with a
        // FormatException.
        Age = int.Parse(elm.GetAttribute("age"));
        Ability = float.Parse(elm.GetAttribute("ability"), CultureInfo.InvariantCulture);
        XueLi = int.Parse(elm.GetAttribute("xueli"));
        DepType = (DepType)int.Parse(elm.GetAttribute("dep"));
        JobNumber = int.Parse(elm.GetAttribute("jobnumber"));
        Wages = int.Parse(elm.GetAttribute("wages"));
        workDays = int.Parse(elm.GetAttribute("workdays"));
        entryDay = int.Parse(elm.GetAttribute("entryday"));
        BirthMonthValue = int.Parse(elm.GetAttribute("birthmonth"));
    }
}
