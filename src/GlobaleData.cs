using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared figures and helpers of the game.
/// </summary>
public static class GlobaleData
{
    /// <summary>
    /// The line through (x1, y1) and (x2, y2) at x, not clamped: past x2 it goes on.
    /// </summary>
    public static float LinearFunc(float x1, float x2, float y1, float y2, float x)
    {
        return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
    }

    /// <summary>
    /// 1 at x1 falling in a line to y2 at x2, with x held within [x1, x2].
    /// </summary>
    public static float Fun_Line(float x1, float x2, float y2, float x)
    {
        x = Mathf.Max(x1, Mathf.Min(x, x2));
        return LinearFunc(x1, x2, 1f, y2, x);
    }

    /// <summary>
    /// A normal random number (Box-Muller), drawn with UnityEngine.Random.
    /// </summary>
    public static float NormalRand(float mean, float sigma)
    {
        float u1 = Mathf.Max(Random.Range(0f, 1f), 1e-6f);
        float u2 = Random.Range(0f, 1f);
        double z = System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Cos(2.0 * System.Math.PI * u2);
        return mean + sigma * (float)z;
    }

    /// <summary>
    /// From this age on nobody resigns; they retire.
    /// </summary>
    public static int GetTuiXiuAge()
    {
        return 60;
    }

    public static Color GetUIColor(UIColor color)
    {
        if (color == UIColor.hongse1)
        {
            return Color.red;
        }
        return Color.white;
    }

    /// <summary>
    /// While time is above 0 the label shows busyLgId with the time and the button is off.
    /// </summary>
    public static void UpdateBtnState(Button btn, int time, int lgId, int busyLgId, bool isDisable)
    {
        Text text = btn.transform.Find("Text").GetComponent<Text>();
        if (0 < time)
        {
            text.text = string.Format(LgManager.GetLgById(busyLgId), time);
        }
        else
        {
            text.text = LgManager.GetLgById(lgId);
        }
        btn.interactable = time <= 0 && !isDisable;
    }

    public static void SetBtnSelState(Button btn, bool isSel)
    {
        Text text = btn.transform.Find("Text").GetComponent<Text>();
        text.color = GetUIColor(isSel ? UIColor.hongse1 : UIColor.biaotibai);
    }

    /// <summary>
    /// The reputation that makes the next star: 2, 5, 10, 17 ... for levels 1, 2, 3, 4.
    /// </summary>
    public static int GetSWLvlLimit(int level)
    {
        return level * level + 1;
    }
}
