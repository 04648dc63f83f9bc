/// <summary>
/// Marks a battle that is really fought (not a replay), so its result goes to the server.
/// </summary>
public interface IRealBattleArg
{
}
