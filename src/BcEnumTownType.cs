/// <summary>
/// States of a burning-battle town.
/// </summary>
public enum BcEnumTownType
{
    TownUnActive = 0,
    TownClose,
    TownOpen,
}
