/// <summary>
/// Popup panel for the event rules. Its Show does nothing.
/// </summary>
public class PreciousRule : PopUIPanel
{
    public void Show()
    {
        
    }
}
