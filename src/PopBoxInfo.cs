/// <summary>
/// What PopBox shows: a button is shown only where its title is not empty.
/// </summary>
public class PopBoxInfo
{
    public string title;
    public string des = string.Empty;
    public string[] btnTitle = new string[3] { string.Empty, string.Empty, string.Empty };
    public bool isShowMoney = false;
    public bool isReport = false;
    public PopBoxDelegate onClickEvent = null;

    public PopBoxInfo(string title)
    {
        this.title = title;
    }
}
