/// <summary>
/// A panel: Init finds its nodes once, Show and Hide switch it on and off.
/// </summary>
public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
}
