/// <summary>
/// Achievement kinds sent with UpdateAchievement (1 = a hero got, as the other callers send).
/// </summary>
public enum EmAchievementType
{
    TujianSL = 1,
}
