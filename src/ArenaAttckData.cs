/// <summary>
/// Reply to an arena attack (AthleticAttack): the fight's result.
/// </summary>
public class ArenaAttckData : GameResponseBase
{
    public Jjc result;
}
