/// <summary>
/// What a battle reports to the server at its end (BattleConsume and the per-mode variants).
/// </summary>
public interface IBattleConsume
{
}
