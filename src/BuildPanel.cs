/// <summary>
/// Base for building popups: InitBuild sets BuildType, and so ID, before calling the OnInitBuild
/// hook; OnClose calls Gui.ShowMainUI before the base close.
/// </summary>
public abstract class BuildPanel : PopUIPanel
{
    protected EmBuildType BuildType { get; private set; }

    public int ID
    {
        get { return (int)BuildType; }
    }

    public void InitBuild(EmBuildType buildtype, bool isupgrade)
    {
        BuildType = buildtype;
        OnInitBuild(buildtype, isupgrade);
    }

    protected virtual void OnInitBuild(EmBuildType buildtype, bool isupgrade)
    {
    }

    protected override void OnClose()
    {
        Gui.ShowMainUI();
        base.OnClose();
    }
}
