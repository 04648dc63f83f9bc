/// <summary>
/// Resources shown as props (gold, food/wine, ingot).
/// </summary>
public enum EmResPropType
{
    None = 0,
    Gold,
    Ingot,
    Food,
}
