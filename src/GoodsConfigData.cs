/// <summary>
/// Kinds of goods by their PropData PropType.
/// </summary>
public static class GoodsConfigData
{
    public enum GoodsType
    {
        Equip = 1,
    }
}
