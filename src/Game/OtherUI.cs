namespace GameUI
{
    /// <summary>
    /// The other panel: the scripts give it no content.
    /// </summary>
    public class OtherUI : PanelUI
    {
    }
}
