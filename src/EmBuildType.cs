/// <summary>
/// Town buildings. The value is the building id that the server and the BuildingData keys ("<id>_<level>") use.
/// </summary>
public enum EmBuildType
{
    Castle = 101001,
    Bar = 102001,
    Camp = 103001,
    Shop = 104001,
    GoldMaker = 105001,
    FoodMaker = 106001,
    Wall = 107001,
    Strenth = 109001,
    PvP = 110001,
    Mail = 111001,
    League = 112001,
    Huodong = 113001,
}
