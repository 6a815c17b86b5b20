using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chart drawn in a cell; it keeps its points, the drawing is the engine's.
/// </summary>
public class LineChat : MonoBehaviour
{
    private List<Vector2> points = new List<Vector2>();

    public void Clear()
    {
        points.Clear();
    }

    public void AddDatas(Vector2[] datas)
    {
        points.AddRange(datas);
    }
}
