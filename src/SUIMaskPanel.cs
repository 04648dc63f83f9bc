/// <summary>
/// A pop-up shown over the dark tip mask. UIManager is the manager that showed it (its TipMask
/// closes the top masked panel when clicked while enabled).
/// </summary>
public class SUIMaskPanel : PopUIPanel
{
    public SUIManager UIManager
    {
        get { return Manager; }
    }
}
