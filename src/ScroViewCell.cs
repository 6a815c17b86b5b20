using UnityEngine;

/// <summary>
/// One row of a ScroViewList, holding the data it shows.
/// </summary>
public class ScroViewCell : MonoBehaviour
{
    public CellDataInfo CellData { get; set; }
}
