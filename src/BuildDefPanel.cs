/// <summary>防御塔升级面板界面</summary>

public class BuildDefPanel : PopUIPanel
{

}
