namespace GameUI
{
    /// <summary>
    /// The settings panel: the scripts give it no content.
    /// </summary>
    public class SettUI : PanelUI
    {
    }
}
