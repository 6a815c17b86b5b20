/// <summary>
/// The game clock: a day per second of game time, times Speed.
/// </summary>
public class TurnBased
{
    public float Speed = 1f;
    public bool IsPause = true;
    private float dayTime = 0;

    /// <summary>
    /// Adds the frame's time and returns the whole days that passed.
    /// </summary>
    public int CountDays(float deltaTime)
    {
        dayTime += deltaTime * Speed;
        int days = (int)dayTime;
        dayTime -= days;
        return days;
    }

    /// <summary>
    /// Starts the day's count again, so a resumed game waits a whole day.
    /// </summary>
    public void ResetDay()
    {
        dayTime = 0;
    }
}
