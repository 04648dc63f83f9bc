/// <summary>
/// What a unit's animation is doing.
/// </summary>
public enum EmAnimationType
{
    Idle = 0,
    Running,
    Atking,
    Casting,
    Catching,
    Skilling,
    VictoryDancing,
}
