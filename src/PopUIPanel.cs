/// <summary>
/// A screen that pops over the main screen. Shown on layer 100, or with FullScreen true, it
/// hides the game panels under it; ShowMainUI brings the main screen back when it closes.
/// </summary>
public class PopUIPanel : SUIPanel
{
    public virtual bool FullScreen
    {
        get { return false; }
    }

    protected void ShowMainUI()
    {
        GameUIManager gui = Gui;
        if (gui != null)
        {
            gui.ShowMainUI();
        }
    }
}
