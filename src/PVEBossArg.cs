using System.Collections.Generic;
using GameData;

/// <summary>
/// The world boss fight: the player's heroes against the boss castle.
/// </summary>
public class PVEBossArg : DefenderBattleArg
{
    public PVEBossArg(List<RedHeroData> heros, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, string atkName, string atkLv, string defName, string defLv)
        : base(heros, home, castal, defItemsAhead, atkName, atkLv, defName, defLv)
    {
    }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.Boss; }
    }
}
