/// <summary>
/// Item kinds of rewards; Equip is PropType 1 of PropData.
/// </summary>
public enum EmPropItemType
{
    Equip = 1,
}
