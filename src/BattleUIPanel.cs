/// <summary>
/// The battle screen of the ordinary fights (campaign, PvP, boss, treasure, legion, burning).
/// </summary>
public class BattleUIPanel : BattleInUIPanel
{
}
