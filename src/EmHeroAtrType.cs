/// <summary>
/// Hero roles, column 11 of ModelData.
/// </summary>
public enum EmHeroAtrType
{
    Atk = 1,
    Def = 2,
    Aid = 3,
    balanced = 4,
}
