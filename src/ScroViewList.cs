using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void ScroViewListDelegate(ScroViewCell cell, CellDataInfo data);

/// <summary>
/// A scrolling list: one cell per item under the ScrollRect's content, named by its row index.
/// </summary>
public class ScroViewList : MonoBehaviour
{
    public ScroViewListDelegate onUpdateDelegate = null;
    /// <summary>
    /// Row spacing, kept for the layout.
    /// </summary>
    public float SpaceRow { get; set; }
    private ScrollRect scrollRect = null;

    /// <summary>
    /// Leaves onUpdateDelegate as it is, since some panels set it before this call.
    /// </summary>
    public void InitInfo()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Makes or reuses a cell per item and hides the cells past the list; isReset scrolls back to
    /// the top.
    /// </summary>
    public void UpdateShow(List<CellDataInfo> list, bool isReset)
    {
        Transform content = scrollRect.content;
        for (int i = 0; i < list.Count; i++)
        {
            ScroViewCell cell;
            if (i < content.childCount)
            {
                cell = content.GetChild(i).GetComponent<ScroViewCell>();
            }
            else
            {
                GameObject go = new GameObject(i.ToString());
                go.transform.SetParent(content);
                cell = go.AddComponent<ScroViewCell>();
            }
            cell.CellData = list[i];
            cell.gameObject.SetActive(true);
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell, list[i]);
            }
        }
        for (int i = list.Count; i < content.childCount; i++)
        {
            content.GetChild(i).gameObject.SetActive(false);
        }
        if (isReset)
        {
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }
    }

    public void HideAllCell()
    {
        Transform content = scrollRect.content;
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).gameObject.SetActive(false);
        }
    }
}
