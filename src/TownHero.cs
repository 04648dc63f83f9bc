/// <summary>
/// A town passer-by: one of the town models (_path, under PathConfig.TownModelPath) walking the
/// waypoints from WayData.
/// </summary>
public class TownHero : HeroSimpleAI
{
    /// <summary>
    /// The town walker models.
    /// </summary>
    public static string[] _path = { "townhero1", "townhero2", "townhero3" };

    public WaypointData WayData;

    internal void Start()
    {
        MoveStart(WayData);
    }
}
