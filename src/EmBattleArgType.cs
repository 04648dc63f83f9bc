/// <summary>
/// Kinds of battle that BattleManager starts.
/// </summary>
public enum EmBattleArgType
{
    PVENormal = 0,
    PVESpecial,
    PVEBurning,
    PVP,
    Boss,
    Legion,
    Precious,
    Tutorials,
}
