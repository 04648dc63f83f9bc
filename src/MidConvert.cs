/// <summary>
/// 中间数据类型转换 例如 MidNetworkPlayerData 转换至游戏机制相关数据格式
/// </summary>
public static class MidConvert
{

    /// <summary>
    /// Maps a task's link action to the main UI button function that opens it. OpenBuildingBarUI
    /// and OpenBuildingInfoUI both map to BuildBarUI. None, and any value not listed, falls back to
    /// MainUI, so every input returns one of the listed button types.
    /// </summary>
    public static EmMainUIBtnFuncType TaskActionToMainUIBtnFunc(EmTaskAction linkAction)
    {
        switch(linkAction)
        {
            case EmTaskAction.None:
                return EmMainUIBtnFuncType.MainUI; 
            case EmTaskAction.OpenBuildingFactoryUI:
                return EmMainUIBtnFuncType.BuildCampUI; 
            case EmTaskAction.OpenBuildingBarUI:
                return EmMainUIBtnFuncType.BuildBarUI; 
            case EmTaskAction.OpenBuildingInfoUI:
                return EmMainUIBtnFuncType.BuildBarUI; 
            case EmTaskAction.OpenZalrolixUI:
                return EmMainUIBtnFuncType.ZalrolixUI; 
            case EmTaskAction.OpenHeroUI:
                return EmMainUIBtnFuncType.HeroUI; 
            case EmTaskAction.OpenBagUI:
                return EmMainUIBtnFuncType.BagUI; 
            case EmTaskAction.OpenStrenthUI:
                return EmMainUIBtnFuncType.StrenthUI; 
            case EmTaskAction.OpenMapAreaUI:
                return EmMainUIBtnFuncType.ToMapScene; 
            case EmTaskAction.OpenMapWorldUI:
                return EmMainUIBtnFuncType.ToWorldScene;
           default:
                return EmMainUIBtnFuncType.MainUI;
        }
    }

}
