using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with a fresh save folder, and drives it through the text
/// player.
/// </summary>
public class Play
{
    public readonly Player Player = new Player();

    public Play(int seed = 1)
    {
        if (Game.Instance != null)
        {
            Object.Destroy(Game.Instance.gameObject);
        }
        string dir = Path.Combine(Path.GetTempPath(), "hotel-tests-" + System.Guid.NewGuid().ToString("N"));
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        Random.InitState(seed);
        AdsManager.Instance.NextState = AdsState.AdsState_playOk;
        new GameObject("Game").AddComponent<Game>();
        Player.Frame(0);
    }

    public static GameDataManager Data { get { return Game.GameDataManager; } }

    /// <summary>
    /// Runs the commands, a frame after each, and returns what the last one said.
    /// </summary>
    public string Do(params string[] lines)
    {
        string said = null;
        foreach (string line in lines)
        {
            said = Player.Command(line, TextWriter.Null);
            Player.Frame(0);
        }
        return said;
    }

    public Play Begin(string name = "福满")
    {
        Do("call MainUI Begin", "type Game/InputUI/plane/inputNode/InputField " + name, "call InputUI BtnClickEvent 0");
        return this;
    }

    public string Screen()
    {
        StringWriter writer = new StringWriter();
        Player.Command("show", writer);
        return writer.ToString();
    }

    /// <summary>
    /// The content `show` prints for that path, or null where it is not shown.
    /// </summary>
    public string Text(string path)
    {
        foreach (string line in Screen().Split('\n'))
        {
            if (line.StartsWith("Game/" + path + ": "))
            {
                return line.Substring(path.Length + 7).TrimEnd('\r');
            }
        }
        return null;
    }

    public static bool Shown(string panel)
    {
        return Game.Instance.transform.Find(panel).gameObject.activeSelf;
    }

    public static PeopleInfo Hire(DepType type, float ability = 10, bool sex = false, int wages = 3000, int age = 30)
    {
        PeopleInfo p = new PeopleInfo();
        p.Name = "员工" + ability;
        p.Ability = ability;
        p.Sex = sex;
        p.Wages = wages;
        p.Age = age;
        p.BirthMonthValue = 6;
        p.JobNumber = Data.NextJobNumber();
        Data.GetDepInfo(type).AddPeople(p);
        return p;
    }

    /// <summary>
    /// Lets game days pass at speed 1 (a day a second).
    /// </summary>
    public void Days(int days)
    {
        Do("wait " + days);
    }
}
