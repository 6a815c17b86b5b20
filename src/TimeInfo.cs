/// <summary>
/// The game's date: a month has 30 days and a year 12 months; a game starts on year 1, month 1,
/// day 1, a Monday (weekDay 0).
/// </summary>
public class TimeInfo
{
    public int year = 1;
    public int month = 1;
    public int day = 1;
    public int totalDay = 1;
    public int weekDay = 0;

    /// <summary>
    /// Moves on one day, rolling over the month after day 30 and the year after month 12.
    /// </summary>
    public void NextDay()
    {
        totalDay++;
        weekDay = (weekDay + 1) % 7;
        day++;
        if (30 < day)
        {
            day = 1;
            month++;
            if (12 < month)
            {
                month = 1;
                year++;
            }
        }
    }
}
