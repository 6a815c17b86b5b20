/*
 * Line-chart data: a title plus up to 30 points, of which the first count are used.
 */
using UnityEngine;
public class LineChatinfo : CellDataInfo
{
    public string title;
    public int count;
    public Vector2[] vec = new Vector2[30];
    public LineChatinfo()
    {
    }
    /// <summary>
    /// Copies out the used points. With count 0 it returns one zero point but still reports 0.
    /// </summary>
    public int GetDataArr(out Vector2[] vecArr)
    {
        if (count == 0) {
            vecArr = new Vector2[1];
            vecArr[0] = Vector2.zero;
        } else {
            vecArr = new Vector2[count];
            for (int i = 0; i < count; ++i) {
                vecArr[i] = vec[i];
            }
        }
        return count;
    }
}
