/// <summary>
/// A row of three texts.
/// </summary>
public class StringInfo : CellDataInfo
{
    public string str1;
    public string str2;
    public string str3;
}
