/// <summary>
/// Resource kinds; the name is the folder under Resources (IOHelp.GetResPathFromResource).
/// </summary>
public enum EmResType
{
    Config = 0,
    UI,
    UIEft,
    AI,
    Avatar,
    Battle,
    BattleSpecial,
    BuildingImage,
    GodTexture,
    Guide,
    Hero,
    Sound,
    Task,
    Wing,
}
