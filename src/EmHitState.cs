/// <summary>
/// Result of one hit.
/// </summary>
public enum EmHitState
{
    NoHit = 0,
    Hit,
    Crit,
}
