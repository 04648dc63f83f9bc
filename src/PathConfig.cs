/// <summary>
/// Resource paths the game builds from names.
/// </summary>
public static class PathConfig
{
    /// <summary>
    /// A town walker model; {0} is its name (TownHero._path).
    /// </summary>
    public const string TownModelPath = "Town/{0}";
}
