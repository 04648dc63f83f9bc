/// <summary>
/// What a task's link opens.
/// </summary>
public enum EmTaskAction
{
    None = 0,
    OpenBuildingFactoryUI,
    OpenBuildingBarUI,
    OpenBuildingInfoUI,
    OpenZalrolixUI,
    OpenHeroUI,
    OpenBagUI,
    OpenStrenthUI,
    OpenMapAreaUI,
    OpenMapWorldUI,
}
