/// <summary>
/// Key groups of the game's stored values.
/// </summary>
public static class DataKey
{
    /// <summary>
    /// Keys of the league hall.
    /// </summary>
    public static class DataKeyHallConstants
    {
    }
}
