/// <summary>
/// Base of every row shown in a ScroViewList.
/// </summary>
public class CellDataInfo
{
    public virtual string GetName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Called once a game day by GameDataManager for rooms and departments.
    /// </summary>
    public virtual void DailySettlement()
    {
    }
}
